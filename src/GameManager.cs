/*
 * Runs one play session from scene start to game over. Start resets score and fever, picks random
 * music and a random background, spawns the hero prefab for the character index stored in
 * DataManager, then fades out a mask; when the fade ends, GameStart launches the CreateEnemy
 * coroutine. That coroutine works in one-second steps. It refills m_MonsterRegenList through
 * LevelSetting whenever both the queue and m_MonsterList are empty, and otherwise dequeues one
 * spawn while few enough monsters are alive. ScorePlus and FeverUP are the entry points for
 * scoring and the fever gauge. GameEndProcess sets m_bGameEnd, which stops the spawn loop and the
 * pause handling, and CheckButtons lays out the reward, gacha and movie buttons on the game-over
 * screen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

/// <summary>
/// A single scene-wide instance, reached by other code through GameManager.Instance, as
/// ScrollScoreText does.
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    #region UI_Variable
    public GameObject m_UIGameOver;
    public DieSCR m_DieScr;    
    public ResumePanel m_UiResume;
    public Text m_UIScore;
    public Text m_UITopScore;
    public Text m_UICross;
    public Text m_UILevelText;
    public Text m_UILevelUP;
    public UIReload m_UIReload;
    public SpriteRenderer m_Background;
    public Button m_RewardButton;
    public Button m_GachaButton;
    public Button m_MovieButton;
    public RewardManager m_RewardManager;
    public Text m_UINextRewardTime;
    public Text m_UIGachaCount;
    public Text m_CountCheck;
    public Text m_ShowAD;
    public Text m_DeadText;
    public Text m_ToGet;
    public FeverUI m_FeverUI;
    /// <summary>
    /// Fever gauge in points, where 100 fills the bar because FeverUI receives m_Fever / 100f; it
    /// can pass 100, for example 90 + 25 gives 115 and a bar value of 1.15.
    /// </summary>
    public int m_Fever;
    /// <summary>
    /// True from FeverStart until FeverEnd; while it is set, FeverUP ignores every call.
    /// </summary>
    public bool m_bFever;
    
    public Text m_AngryText;
    public GachaProcess m_Gacha;
    #endregion
    /// <summary>
    /// Monster type indexes waiting to spawn. LevelSetting fills it once per level and CreateEnemy
    /// dequeues at most one per loop step.
    /// </summary>
    public Queue<int> m_MonsterRegenList = new Queue<int>();
    /// <summary>
    /// Live monsters, which CreateEnemy uses only for their count. This class never adds to or
    /// removes from the list, so a level ends only when other code empties it.
    /// </summary>
    public List<GameObject> m_MonsterList = new List<GameObject>();

    public int m_Score;
    public int m_TopScore;
    public int m_SelectedCharacter;
    /// <summary>
    /// Set by GameEndProcess; it ends the CreateEnemy loop and turns OnApplicationPause into a
    /// no-op.
    /// </summary>
    public bool m_bGameEnd;
    public RectTransform m_UIMask;
    /// <summary>
    /// Set at the end of Start, before the fade-in has finished; OnApplicationPause shows the
    /// resume panel on return only when this is true.
    /// </summary>
    public bool m_bGamePlaying;
    public Player m_Player;
    /// <summary>
    /// Current level; CreateEnemy sets it to 0 and its first pass raises it to 1.
    /// </summary>
    public int m_iLevel;
    public float m_iMonsterRegenTime;
    /// <summary>
    /// Written by LevelSetting as 4.0 - 0.5 * level and clamped to at least 1.0: level 1 gives 3.5,
    /// level 4 gives 2.0, and level 6 and above give 1.0.
    /// </summary>
    public float m_iMonsterRegenTimeDefault;
    public Camera m_Camera;
    public GameObject m_AppleIcon;
    public GameObject m_GoogleIcon;

    /// <summary>
    /// Returns the camera that Start looked up by name, so before Start runs it returns whatever
    /// was assigned in the inspector.
    /// </summary>
    public Camera GetMainCamera()
    {
        return m_Camera;
    }
    /// <summary>
    /// Fills the warning and death message texts from the localization table for the current
    /// locale; Start calls it once, after the hero and background are set.
    /// </summary>
    void ChangeLocale()
    {
        m_AngryText.text = LocalizationManager.Instance.Localize("WARNINGMSG");
        m_DeadText.text = LocalizationManager.Instance.Localize("DEADMSG");
    }
    void Start()
    {
        
        // Caps the frame rate at 60, which takes effect here because vSync is turned off on the
        // next line.
        Application.targetFrameRate = 60;
        //not having vsync might help on certain graphics cards
        QualitySettings.vSyncCount = 0; 
        DataManager dataManager = DataManager.Instance;
        Time.timeScale = 1;
        // NeverSleep keeps the screen on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // The int overload of Random.Range excludes the upper bound, so idx is 0 or 1 and each
        // looping track has an even chance.
        int idx = UnityEngine.Random.Range(0, 2);
        switch (idx)
        {
            case 0:
                {
                    AudioManager.Instance.PlayBGM("creepy", true);
                }
                break;
            case 1:
                {
                    AudioManager.Instance.PlayBGM("Tales", true);
                }
                break;
        }
        // Score and fever start from zero for each scene load; the gauge UI is cleared to match.
        m_Score = 0;
        m_Fever = 0;
        m_bFever = false;
        m_FeverUI.SetValue(0);

        // The score label always begins at 0, while the top score comes from DataManager's stored
        // value.
        m_UIScore.text = LocalizationManager.Instance.Localize("SCORE")+": 0";
        m_UITopScore.text = LocalizationManager.Instance.Localize("TOPSCORE")+": " + DataManager.Instance.GetTopScore().ToString();
        m_UICross.text = DataManager.Instance.GetCrossCount().ToString();

        // GameObject.Find returns null when no object is named "Main Camera", and the GetComponent
        // call on it would then throw.
        m_Camera = GameObject.Find("Main Camera").GetComponent<Camera>();
        m_SelectedCharacter = DataManager.Instance.GetCharacter();

        ObjectPool.Instance.InitObjectPool();
        GameCenter GC = GameCenter.Instance;
        LocalPushManager LPM = LocalPushManager.Instance;
        // The icon visibility is fixed regardless of platform: the Apple icon is hidden and the
        // Google icon is shown.
        m_AppleIcon.SetActive(false);
        m_GoogleIcon.SetActive(true);
        // Every case follows the same steps for its own prefab under "Prefebs/": spawn it at (0,
        // -9, 0), make the reload gauge follow it 11 units lower, and keep its Player component.
        // An index outside 0 to 11 matches no case, so no hero is spawned and m_Player keeps
        // whatever value it already had.
        switch (m_SelectedCharacter)
        {
            case 0:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Sister"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();
                }
                break;
            case 1:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Harry"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 2:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Arther"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();
                }
                break;
            case 3:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/StormTrooper"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();
                }
                break;
            case 4:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/DarthVader"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 5:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Air"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();


                }
                break;
            case 6:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Leo"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 7:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/BaseBall499"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 8:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/HJ"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 9:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Kunoich"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 10:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/BruseLee"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
            case 11:
                {
                    GameObject hero = (GameObject)Instantiate(Resources.Load("Prefebs/Rocker"));
                    hero.transform.position = new Vector3(0, -9, 0);
                    m_UIReload.gameObject.GetComponent<FollowScript>().TrackObject = hero;
                    m_UIReload.gameObject.GetComponent<FollowScript>().Offset = new Vector3(0, -11, 0);
                    m_Player = hero.GetComponent<Player>();

                }
                break;
        }

        // A second random pick; with three cases and an exclusive bound of 3, BackgroundSpriteName
        // is always set before it is used.
        string BackgroundSpriteName = null;

        // Random.Range with int arguments excludes 3, so one of the three cases always matches.
        switch (UnityEngine.Random.Range(0, 3))
        {
            case 0:
                {
                    BackgroundSpriteName = "Sprite/background";
                }
                break;
            case 1:
                {
                    BackgroundSpriteName = "Sprite/Background2";
                }
                break;
            case 2:
                {
                    BackgroundSpriteName = "Sprite/Background3";
                }
                break;
        }
        // The "as" cast gives null when the loaded asset is missing or is not a Texture2D.
        Texture2D tex = Resources.Load(BackgroundSpriteName) as Texture2D;
        //new sprite and set it with the newly created texture
        Sprite oldsprite = m_Background.sprite;
        Bounds bounds = oldsprite.bounds;
        // Turns the old sprite's bounds center into a normalized pivot so the new sprite sits
        // where the old one did. A center at 0 gives 0.5; a center.x equal to extents.x, with the
        // sprite spanning 0 to 2 extents, gives -1 / 2 + 0.5 = 0, the left edge.
        float pivotX = (-bounds.center.x / bounds.extents.x) / 2 + 0.5f;
        float pivotY = (-bounds.center.y / bounds.extents.y) / 2 + 0.5f;
        // Reusing the old sprite's rect cuts the same region from the new texture, and together
        // with the computed pivot this keeps the background's size and placement.
        Sprite newsprite = Sprite.Create(tex, oldsprite.rect, new Vector2(pivotX, pivotY));
        m_Background.sprite = newsprite;
        ChangeLocale();
        // The mask is shown opaque and faded to alpha 0 over 0.3 seconds. Monsters start only in
        // the completion callback, GameStart, which also hides the mask.
        m_UIMask.gameObject.SetActive(true);
        LeanTween.alpha(m_UIMask, 0f, 0.3f).setOnComplete(GameStart);
        m_bGamePlaying = true;
    }
    /// <summary>
    /// Makes a new GameObject under the manager and hands the value to a ScrollTextObj placed 0.5
    /// units above the given point; TargetPos is a struct, so the caller's vector is not changed.
    /// </summary>
    public void ScrollScoreText(int Value, Vector3 TargetPos)
    {
        GameObject ScrollText = new GameObject();
        ScrollText.name = "ScrollText";
        ScrollText.transform.parent = GameManager.Instance.transform;
        TargetPos.y += 0.5f;
        ScrollTextObj comp = ScrollText.AddComponent<ScrollTextObj>();
        comp.Initialize(Value, TargetPos);
    }
    public GameObject m_ScrollScorePos;
    /// <summary>
    /// Example: calls with 60 and then 40 reach 100 and start the fever. Any points that arrive
    /// during the fever are dropped, not banked, because FeverEnd clears the gauge to 0.
    /// </summary>
    public void FeverUP(int value)
    {
        // The gauge fills only while no fever is on; at 100 the fever starts.
        if (m_bFever)
            return;
        m_Fever += value;
        m_FeverUI.SetValue(m_Fever / 100f);
        if (m_Fever >= 100)
            FeverStart();
    }
    void FeverStart()
    {
        // The flag is set first so that FeverUP calls made during the boss's start-up are already
        // ignored.
        m_bFever = true;
        m_Player.OnFeverStart();
        // Random.Range(0, 2) gives 0 or 1, which is cast to Direction to choose the boss's entry
        // side; the boss comes from the object pool rather than a new instantiate.
        int dir = UnityEngine.Random.Range(0, 2);
        GameObject newGhost = ObjectPool.Instance.GetGameObject<Ghost_Boss>();
        newGhost.GetComponent<Ghost_Boss>().Init((Direction)dir);
        

    }
    // Ghost_Boss calls this when it leaves play.
    public void FeverEnd()
    {
        // Clears the gauge and the flag so FeverUP starts counting from zero again, then tells the
        // player the fever is over.
        m_Fever = 0;
        m_FeverUI.SetValue(0);
        m_bFever = false;
        m_Player.OnFeverEnd();
    }
    /// <summary>
    /// Toggles the on-screen console; it does not touch game state.
    /// </summary>
    public void ShowConsoleToggle()
    {
        Console.Instance.ConsoleToggle();
    }

    /// <summary>
    /// Adds 8 + 2 * level monster indexes to the queue, for example 10 at level 1 and 14 at level
    /// 3, each drawn from DataManager.HaveMonsterRandom. CreateEnemy calls it only when the queue
    /// is empty. The regen default is recomputed on every iteration with the same result.
    /// </summary>
    void LevelSetting(int iLevel)
    {
        int monsterCount = 8 + (iLevel * 2);
        for (int i = 0; i < monsterCount; ++i)
        {
            int monsterIndex = DataManager.Instance.HaveMonsterRandom();
            m_MonsterRegenList.Enqueue(monsterIndex);
            m_iMonsterRegenTimeDefault = 4.0f - 0.5f * iLevel;
            if (m_iMonsterRegenTimeDefault <= 1.0f)
            {
                m_iMonsterRegenTimeDefault = 1.0f;
            }
        }
    }
    void GameStart()
    {
        // Hides the mask left from the fade-in and starts the spawn loop; it runs only as the
        // fade's completion callback.
        m_UIMask.gameObject.SetActive(false);
        StartCoroutine(CreateEnemy());
    }

    /// <summary>
    /// Reached only through ReGame's fade-to-opaque. It reloads the story scene while DataManager's
    /// story-view flag is 0, and reloads the game scene otherwise.
    /// </summary>
    void GameRestart()
    {
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        AudioManager.Instance.StopBGM();
        // Forces a garbage collection before the scene switch, as CharacterSelect also does.
        System.GC.Collect();
        if (DataManager.Instance.GetStoryView() == 0)
        {
            Application.LoadLevel("StoryScene");
        }
        else
        {
            Application.LoadLevel("GameScene");
        }

    }
    public void AlbumSceneLoad()
    {
        // Loads the album scene straight away, with no click sound and no music stop, unlike
        // CharacterSelect.
        Application.LoadLevel("AlbumScene");
    }
    public void CharacterSelect()
    {
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        AudioManager.Instance.StopBGM();
        System.GC.Collect();
        Application.LoadLevel("SelectScene");
    }
    /// <summary>
    /// Each level-up starts its own copy of this coroutine. If two overlap, the earlier one can
    /// hide the newer message before its own four seconds are up.
    /// </summary>
    IEnumerator LevelUPTextHIDE()
    {
        yield return new WaitForSeconds(4.0f);
        m_UILevelUP.gameObject.SetActive(false);

    }
    public GameObject m_TutorialPanel;
    /// <summary>
    /// Second step of the level-3 warning: after the text has slid to x = 0, this waits one second
    /// before AngryMoveWait slides it off.
    /// </summary>
    void AngryMoveOut()
    {
        StartCoroutine(AngryMoveWait());
    }
    IEnumerator AngryMoveWait()
    {
        yield return new WaitForSeconds(1.0f);

        // Slides the warning to x = -1100 over two seconds; AngryMoveEnd then hides it.
        LeanTween.moveX(m_AngryText.rectTransform, -1100, 2.0f).setEase(LeanTweenType.easeInOutQuint).setOnComplete(AngryMoveEnd);
    }
    void AngryMoveEnd()
    {
        m_AngryText.gameObject.SetActive(false);
        // Gives back the 0.5 of music volume that was taken away when the warning appeared at
        // level 3.
        AudioManager.Instance.bgmVolume = AudioManager.Instance.bgmVolume + 0.5f;
    }
    IEnumerator TutorialPanelHideWait()
    {
        // Started once, when level 1 begins, so the tutorial panel stays up for five seconds of
        // play.
        yield return new WaitForSeconds(5.0f);
        m_TutorialPanel.SetActive(false);
    }
    IEnumerator CreateEnemy()
    {
        // Runs once per session; the first pass finds both collections empty and moves from level
        // 0 to level 1 without a bonus.
        m_iLevel = 0;
        while (!m_bGameEnd)
        {
            // A level is over only when nothing is queued and nothing is alive, so the last
            // monster of a level must be gone before the next level is queued.
            if (m_MonsterRegenList.Count == 0 && m_MonsterList.Count == 0)
            {
                if (m_iLevel != 0)
                {
                    // The bonus is for the level just cleared: finishing level 2 adds 2 * 1000 =
                    // 2000 through ScorePlus, which also updates the top score.
                    int BounusScore = m_iLevel * 1000;
                    ScorePlus(BounusScore);
                    m_UILevelUP.text = LocalizationManager.Instance.Localize("LEVELUPMSG") + BounusScore;
                    m_UILevelUP.gameObject.SetActive(true);
                    StartCoroutine(LevelUPTextHIDE());
                }
                m_iLevel += 1;
                LevelSetting(m_iLevel);
                m_UILevelText.text = LocalizationManager.Instance.Localize("LEVELTEXT") + " " + m_iLevel.ToString();
                if (m_iLevel == 1)
                {
                    StartCoroutine(TutorialPanelHideWait());
                }
                // Only the switch into level 3 plays the warning: the music is lowered by 0.5 and
                // the text slides to x = 0 over two seconds, then AngryMoveOut continues the
                // sequence.
                if (m_iLevel == 3)
                {
                    m_AngryText.gameObject.SetActive(true);
                    AudioManager.Instance.bgmVolume = AudioManager.Instance.bgmVolume - 0.5f;
                    AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Warning"));
                    LeanTween.moveX(m_AngryText.rectTransform, 0f, 2.0f).setEase(LeanTweenType.easeInOutQuint).setOnComplete(AngryMoveOut);
                }
                // Gives a one-second pause between levels before the first monster of the new
                // level can spawn.
                yield return new WaitForSeconds(1.0f);
            }
            // The cap grows with level: at level 1 a spawn happens while 3 or fewer are alive, so
            // up to 4 can be on screen at once.
            if ((m_MonsterList.Count <= 2 + m_iLevel) && m_MonsterRegenList.Count != 0)
            {
                int MonsterIndex = m_MonsterRegenList.Dequeue();

                Debug.Log("MonsterRegen:" + MonsterIndex + " Remain Count:" + m_MonsterRegenList.Count);
                // 0 or 1, cast to Direction to choose the side the monster enters from.
                int dir = UnityEngine.Random.Range(0, 2);
                // Indexes 0 to 3 use the "_b" pooled types up to level 2 and their full types from
                // level 3. Indexes 4 to 19 always map to one type. Any other index is still
                // dequeued but spawns nothing.
                switch (MonsterIndex)
                {
                    case 0://고스트
                        {
                            if (m_iLevel <= 2)
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Ghost_b>();
                                newMonster.GetComponent<Ghost_b>().Init((Direction)dir);
                            }
                            else
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Ghost>();
                                newMonster.GetComponent<Ghost>().Init((Direction)dir);
                            }
                        }
                        break;

                    case 1://위치
                        {
                            if (m_iLevel <= 2)
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Witch_b>();
                                newMonster.GetComponent<Witch_b>().Init((Direction)dir);
                            }
                            else
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Witch>();
                                newMonster.GetComponent<Witch>().Init((Direction)dir);
                            }
                        }
                        break;

                    case 2://박쥐
                        {
                            if (m_iLevel <= 2)
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Bat_b>();
                                newMonster.GetComponent<Bat_b>().Init((Direction)dir);
                            }
                            else
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Bat>();
                                newMonster.GetComponent<Bat>().Init((Direction)dir);
                            }
                        }
                        break;

                    case 3://허수아비
                        {
                            if (m_iLevel <= 2)
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Jack_b>();
                                newMonster.GetComponent<Jack_b>().Init((Direction)dir);
                            }
                            else
                            {
                                GameObject newMonster = ObjectPool.Instance.GetGameObject<Jack>();
                                newMonster.GetComponent<Jack>().Init((Direction)dir);
                            }
                        }
                        break;

                    case 4://미라
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Mummy>();
                            newMonster.GetComponent<Mummy>().Init((Direction)dir);
                        }
                        break;

                    case 5://가고일
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Gargoyle>();
                            newMonster.GetComponent<Gargoyle>().Init((Direction)dir);
                        }
                        break;

                    case 6://슬라임
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Slime>();
                            newMonster.GetComponent<Slime>().Init((Direction)dir);
                        }
                        break;

                    case 7://강시
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Gangsi>();
                            newMonster.GetComponent<Gangsi>().Init((Direction)dir);
                        }
                        break;

                    case 8://미스트
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Mist>();
                            newMonster.GetComponent<Mist>().Init((Direction)dir);
                        }
                        break;

                    case 9://산타고스트
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<SantaGhost>();
                            newMonster.GetComponent<SantaGhost>().Init((Direction)dir);
                        }
                        break;

                    case 10://코핀
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Coffin>();
                            newMonster.GetComponent<Coffin>().Init((Direction)dir);
                        }
                        break;
                    case 11://링TV
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<RingTV>();
                            newMonster.GetComponent<RingTV>().Init((Direction)dir);
                        }
                        break;
                    case 12://버진고스트
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<VirgineGhost>();
                            newMonster.GetComponent<VirgineGhost>().Init((Direction)dir);
                        }
                        break;
                    case 13://카봇
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<kabotBat>();
                            newMonster.GetComponent<kabotBat>().Init((Direction)dir);
                        }
                        break;
                    case 14://슬라이머
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Slimer>();
                            newMonster.GetComponent<Slimer>().Init((Direction)dir);
                        }
                        break;
                    case 15://도깨비
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Dokebi>();
                            newMonster.GetComponent<Dokebi>().Init((Direction)dir);
                        }
                        break;
                    case 16://방패여우
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<ArmorFox>();
                            newMonster.GetComponent<ArmorFox>().Init((Direction)dir);
                        }
                        break;
                    case 17://직쏘
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Jigsaw>();
                            newMonster.GetComponent<Jigsaw>().Init((Direction)dir);
                        }
                        break;

                    case 18://scream
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Scream>();
                            newMonster.GetComponent<Scream>().Init((Direction)dir);
                        }
                        break;
                    case 19://furball
                        {
                            GameObject newMonster = ObjectPool.Instance.GetGameObject<Werewolf>();
                            newMonster.GetComponent<Werewolf>().Init((Direction)dir);
                        }
                        break;
                }

                // Spawning and waiting each take one second per step, so at most one monster
                // appears per second.
                yield return new WaitForSeconds(1.0f);
            }
            else
            {
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    /// <summary>
    /// Chooses the female scream for character indexes 0, 8, 9 and 11, read again from DataManager
    /// rather than from m_SelectedCharacter.
    /// </summary>
    public void GameEndProcess(string ScrFileName)
    {
        if (DataManager.Instance.GetCharacter() == 0 || DataManager.Instance.GetCharacter() == 8 || DataManager.Instance.GetCharacter() == 9 || DataManager.Instance.GetCharacter() == 11)
        {
            AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("WilhelmScream_female"));
        }
        else
        {
            AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("WilhelmScream"));
        }
        // The reward-time text is cleared first, and CheckButtons at the end of this method
        // rewrites it when the reward is not ready.
        m_UINextRewardTime.text = string.Empty;
        m_UIGameOver.gameObject.SetActive(true);
        DataManager.Instance.DieShow(ScrFileName);
        // DataManager is told which death screen was shown right away, while the image itself
        // loads one second later.
        StartCoroutine(DieScrWait(ScrFileName));
        // CreateEnemy sees this flag at its next loop check, after its current one-second wait, so
        // one more spawn can happen in the same step.
        m_bGameEnd = true;
        GameCenter.Instance.PostGameScore(m_Score);
        CheckButtons();
    }
    /// <summary>
    /// Count tallies which of the reward, gacha and movie buttons are visible. The movie button is
    /// offered only when fewer than two of the others are showing and DataManager's movie timer
    /// allows it. A nonzero ADShowAdd means an ad was just rewarded: the movie button is hidden and
    /// a message with that amount is shown.
    /// </summary>
    public void CheckButtons(int ADShowAdd = 0)
    {
        int Count = 0;
        if (DataManager.Instance.CheckRewardTime())
        {
            m_RewardButton.gameObject.SetActive(true);
            m_UINextRewardTime.text = string.Empty;
            Count += 1;
        }
        else
        {
            // The remaining time is truncated to whole minutes, so 135.7 minutes becomes 135,
            // which is 2 hours and 15 minutes. Anything under a minute gives 0 and 0 and shows the
            // less-than-a-minute text.
            int RemainMinute = (int)(DataManager.Instance.GetRemainRewardTime().TotalMinutes);
            int Hour = RemainMinute / 60;
            int Minute = RemainMinute - (Hour * 60);
            if (Minute == 0 && Hour == 0)
            {
                m_UINextRewardTime.text = LocalizationManager.Instance.Localize("LESS1MIN");
            }
            else
            {
                // For the "cn" locale the time sits between two localized strings; other locales
                // append the time after a single prefix. In both layouts, when there are hours, no
                // space is added between the prefix and the hour number.
                if (DataManager.Instance.GetLocale().Equals("cn"))
                {
                    if (Hour == 0)
                    {
                        m_UINextRewardTime.text = LocalizationManager.Instance.Localize("FREEGIFTREMAIN1") + " " + Minute.ToString() + LocalizationManager.Instance.Localize("MIN") + " " + LocalizationManager.Instance.Localize("FREEGIFTREMAIN2");
                    }
                    else
                    {
                        m_UINextRewardTime.text = LocalizationManager.Instance.Localize("FREEGIFTREMAIN1") + Hour.ToString() + LocalizationManager.Instance.Localize("HOUR") + " " + Minute.ToString() + LocalizationManager.Instance.Localize("MIN") + " " + LocalizationManager.Instance.Localize("FREEGIFTREMAIN2");
                    }
                }
                else
                {
                    if (Hour == 0)
                    {
                        m_UINextRewardTime.text = LocalizationManager.Instance.Localize("FREEGIFTREMAIN") + " " + Minute.ToString() + LocalizationManager.Instance.Localize("MIN");
                    }
                    else
                    {
                        m_UINextRewardTime.text = LocalizationManager.Instance.Localize("FREEGIFTREMAIN") + Hour.ToString() + LocalizationManager.Instance.Localize("HOUR") + " " + Minute.ToString() + LocalizationManager.Instance.Localize("MIN");
                    }
                }
            }
            m_RewardButton.gameObject.SetActive(false);
        }
        // One gacha pull costs 100 crosses. The label shows the number of pulls by integer
        // division, so 250 shows "x2", while 100 to 199 give 1 and leave the label blank.
        if (DataManager.Instance.GetCrossCount() >= 100)
        {
            m_GachaButton.gameObject.SetActive(true);
            Count += 1;

            if (DataManager.Instance.GetCrossCount() / 100 != 1)
            {
                m_UIGachaCount.text = "x" + DataManager.Instance.GetCrossCount() / 100;
            }
            else
            {
                m_UIGachaCount.text = string.Empty;
            }
        }
        else
        {
            m_GachaButton.gameObject.SetActive(false);
            m_UIGachaCount.text = string.Empty;
        }
        if (ADShowAdd == 0)
        {
            m_ShowAD.gameObject.SetActive(false);
            if (Count < 2)
            {
                if (DataManager.Instance.CheckMovieTime())
                {
                    m_MovieButton.gameObject.SetActive(true);
                    Count += 1;
                }
                else
                {
                    m_MovieButton.gameObject.SetActive(false);
                }

            }
            else
            {
                m_MovieButton.gameObject.SetActive(false);
            }
            // With no button visible the crosses are below 100, so this shows how many are still
            // needed: 37 crosses shows 63.
            if (Count == 0)
            {
                m_CountCheck.gameObject.SetActive(true);
                m_CountCheck.text = (100 - DataManager.Instance.GetCrossCount()).ToString();
                m_ToGet.text = LocalizationManager.Instance.Localize("TOGET");
            }

            else
            {

                m_CountCheck.gameObject.SetActive(false);
            }

        }
        else
        {
            m_MovieButton.gameObject.SetActive(false);
            m_ShowAD.gameObject.SetActive(true);
            m_ShowAD.text = LocalizationManager.Instance.Localize("IADMSG") + " " + ADShowAdd;
        }
    }
    /// <summary>
    /// The one-second delay lets the scream and game-over panel come first; the image path is built
    /// from the given name under "Sprite/DieSCR/".
    /// </summary>
    IEnumerator DieScrWait(string ScrFileName)
    {
        yield return new WaitForSeconds(1.0f);
        m_DieScr.Init("Sprite/DieSCR/" + ScrFileName);
    }
    public void ShowLeaderBoard()
    {
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        // Plays the click and opens the platform leaderboard through GameCenter.
        GameCenter.Instance.ShowLeaderBoardUI();
    }
    /// <summary>
    /// Checks the reward time again so a stale button grants nothing. The int bound 151 is
    /// exclusive, so the amount is 50 to 150 crosses. The timer text becomes the string returned by
    /// RewardTimeReset.
    /// </summary>
    public void RewardButton()
    {
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        if (DataManager.Instance.CheckRewardTime())
        {
            int crossAmount = UnityEngine.Random.Range(50, 151);
            DataManager.Instance.AddCross(crossAmount);
            m_RewardManager.Init(crossAmount);
            m_UICross.text = DataManager.Instance.GetCrossCount().ToString();
            m_RewardButton.gameObject.SetActive(false);
            m_UINextRewardTime.text = DataManager.Instance.RewardTimeReset();
        }
    }
    public void ShowAD()
    {
        // Grants a fixed 20 crosses and restarts the movie timer. Passing 20 to CheckButtons hides
        // the movie button and shows the ad message with that amount.
        DataManager.Instance.AddCross(20);
        m_UICross.text = DataManager.Instance.GetCrossCount().ToString();
        DataManager.Instance.ResetMovieTime();
        CheckButtons(20);
    }
    public void RewardReset()
    {
        // After DataManager resets the reward state, the buttons are recomputed so the reward
        // button can reappear at once.
        DataManager.Instance.RewardReset();
        CheckButtons();
    }
    public void AllUnitOpen()
    {
        // Hands the request to DataManager; this class changes no state of its own here.
        DataManager.Instance.AllUnitOpen();
    }
    public void ReGame()
    {
        // The reverse of the Start fade: the mask fades to opaque over 0.3 seconds, and only then
        // does GameRestart load the next scene.
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        m_UIMask.gameObject.SetActive(true);
        LeanTween.alpha(m_UIMask, 1f, 0.3f).setOnComplete(GameRestart);
    }

    /// <summary>
    /// Every gain is passed to SetTopScore, and the top-score label is reread from DataManager, so
    /// whether the top score rises is decided there.
    /// </summary>
    public void ScorePlus(int Score)
    {
        m_Score += Score;
        m_UIScore.text = LocalizationManager.Instance.Localize("SCORE") + ": " + m_Score.ToString();
        DataManager.Instance.SetTopScore(m_Score);
        m_UITopScore.text = LocalizationManager.Instance.Localize("TOPSCORE") + ": " + DataManager.Instance.GetTopScore().ToString();
    }
    /// <summary>
    /// Same update as the other overload, plus a floating score text at the given world position.
    /// </summary>
    public void ScorePlus(int Score, Vector3 targetPos)
    {
        ScrollScoreText(Score, targetPos);
        m_Score += Score;
        m_UIScore.text = LocalizationManager.Instance.Localize("SCORE") + ": " + m_Score.ToString();
        DataManager.Instance.SetTopScore(m_Score);
        m_UITopScore.text = LocalizationManager.Instance.Localize("TOPSCORE") + ": " + DataManager.Instance.GetTopScore().ToString();
    }
    #region PauseProcess
    /// <summary>
    /// Unity calls this with true when the app goes to the background: time freezes and the resume
    /// panel is hidden. On return, the panel is shown only if play has started, and time stays at 0
    /// until GameResume sets it back to 1. After game over, both directions do nothing.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if(!m_bGameEnd)
        {
        if (pauseStatus == true)
        {
            Time.timeScale = 0;
                m_UiResume.gameObject.SetActive(false);
        }
        else
        {
                if(m_bGamePlaying)
                {
                    m_UiResume.gameObject.SetActive(true);
                    m_UiResume.Init();
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Runs every frame, alive or not, feeding the reload gauge the ratio of the player's remaining
    /// fire to its default; for example, 3 left of 6 gives 0.5 when both values are floats.
    /// </summary>
    void Update()
    {

        //UIReload
        
        if (m_Player.GetAlive())
        {
        }
        m_UIReload.SetValue(m_Player.m_RemainFire / m_Player.m_DefaultReaminFire);

    }
    public void GachaButton()
    {
        // The reward popup is closed and the music stopped before the gacha sequence starts.
        AudioManager.Instance.PlaySFX(AudioClipCache.Instance.GetAudioClip("Menu_click"));
        m_RewardManager.CloseReward();
        AudioManager.Instance.StopBGM();
        m_Gacha.Init();
    }
    /// <summary>
    /// The only place in this class that restores time scale after a pause, called from the resume
    /// panel's flow.
    /// </summary>
    public void GameResume()
    {
        Time.timeScale = 1f;
        m_UiResume.gameObject.SetActive(false);
    }
}
