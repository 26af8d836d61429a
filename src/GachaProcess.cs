/*
 * Runs a paid draw screen. Init opens it only when the DataManager cross count is at least 100,
 * resetting its buttons, texts and animations. ExorcismButton starts a single draw, and BackButton
 * closes the screen and refreshes the main cross text. The draw is a chain of coroutines:
 * ExorcismAniWait plays the player animation, shakes the screen and house, spends 100 crosses and
 * picks success or failure; ShowExoEnd loads and shows the result portrait; ShowEffectEnd animates
 * its fade-in. m_bResult is the flag that blocks a second draw until Init clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GachaProcess : MonoBehaviour
{
    public Image m_PlayerImage;
    public Text m_Text;
    public Button m_ExorcismButton;
    public Button m_BackButton;
    public bool m_bResult;
    public Animator m_ExorcismAni;
    public Text m_Cross;
    public Button m_TopBackButton;
    public Animator m_LightAnimation;
    public GameObject m_House;
    public Image m_ResultImage;
    /// <summary>
    /// Its _Offset is driven from 0 to 1 by ShowEffectEnd to reveal the result image.
    /// </summary>
    public _2dxFX_CircleFade m_Effect;
    public Animator m_SuccessAni;
    public Text m_MainCross;

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
	    	// Below 100 crosses nothing happens and the screen stays closed, matching the 100 that
	    	// ExorcismAniWait later subtracts.
	    	if (MonoSingleton<DataManager>.Instance.GetCrossCount() >= 100) {
		        this.gameObject.SetActive(true);
		        m_ExorcismAni.Stop();
		        m_bResult = false;
		        m_Text.text = string.Empty;
		        m_ExorcismButton.gameObject.SetActive(true);
		        m_BackButton.gameObject.SetActive(false);
		        m_Cross.text = MonoSingleton<DataManager>.Instance.GetCrossCount().ToString();
		        m_TopBackButton.gameObject.SetActive(true);
		        m_LightAnimation.Stop();
		        m_LightAnimation.gameObject.SetActive(false);
		        m_ResultImage.gameObject.SetActive(false);

		        // Rebind returns the animator to its default state, so a pose left from a previous
		        // draw does not carry over before PlayerDefault plays.
		        m_ExorcismAni.Rebind();
		        m_ExorcismAni.Play("PlayerDefault");
		        m_SuccessAni.gameObject.SetActive(false);
		}
    }

    public void CleanUp()
    {

    }

    public void BackButton()
    {
    		m_MainCross.text = MonoSingleton<DataManager>.Instance.GetCrossCount().ToString();
        this.gameObject.SetActive(false);
        GameManager.Instance.CheckButtons(0);
    }

    public void ExorcismButton()
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Menu_click"));

        // Repeated clicks during the animation start only one coroutine; m_bResult stays true
        // after the draw and is cleared only by Init, and hiding the top back button keeps the
        // player from leaving mid-draw.
        if (!m_bResult)
        {
            m_TopBackButton.gameObject.SetActive(false);
            m_ExorcismButton.gameObject.SetActive(false);
            m_bResult = true;

            StartCoroutine(ExorcismAniWait());
        }
    }

    IEnumerator ExorcismAniWait()
    {
        m_ExorcismAni.Rebind();
        m_ExorcismAni.Play("PlayerAni");

        // The draw runs on a fixed timeline: 3.5 s of player animation, 4 s of light and shaking,
        // then 2 s in ShowExoEnd before the portrait appears.
        yield return new WaitForSeconds(3.5f);

        m_LightAnimation.gameObject.SetActive(true);
        m_LightAnimation.Rebind();
        m_LightAnimation.Play("HouseAni");

        // Each tween uses a 0.1 s punch ease repeated 20 times, so the screen and the house shake
        // for about 2 s of the 4 s wait below, by different amounts.
        LeanTween.moveY(this.gameObject, -3.0f, 0.1f).setEase(LeanTweenType.punch).setRepeat(20);
        LeanTween.moveY(m_House, 10.0f, 0.1f).setEase(LeanTweenType.punch).setRepeat(20);

        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("House_Shaking"));

        yield return new WaitForSeconds(4.0f);

        m_LightAnimation.gameObject.SetActive(false);

        // The cost is taken only at this point; if SubCross reports failure, the screen closes
        // through BackButton with nothing drawn.
        if (MonoSingleton<DataManager>.Instance.SubCross(100))
        {
            m_Cross.text = MonoSingleton<DataManager>.Instance.GetCrossCount().ToString();

            int Type = 0;

            // Integer Random.Range excludes the upper bound, so iRandom runs from 0 to 100; 31 of
            // those 101 values give Type 0, success (about 31%), and the rest give Type 1,
            // failure.
            int iRandom = UnityEngine.Random.Range(0, 101);

            //주술사가 실패하는거보다.. 성공하는게 더 어려운듯....


            if( iRandom <= 30  )        Type  = 0;
            else                        Type  = 1 ;

            int iValue = 0;

            string ImgSrc = "Sprite/Portrait/Dokebi";

            if (Type == 1)
            {
                m_ExorcismAni.Rebind();
                m_ExorcismAni.Play("Failure");

                // iValue runs from 4 to 19, and each value has a case in the switch below.
                iValue = Random.Range(4, 20);

                m_Text.text = MonoSingleton<LocalizationManager>.Instance.Localize("EXORFAILURE");


		        	// A monster that is already owned is only shown again; a new one is added to
		        	// the collection.
		        	if( MonoSingleton<DataManager>.Instance.GetMonsterData(iValue).m_bHave  ) {

		        	}
		        	else 	MonoSingleton<DataManager>.Instance.MonsterEntryAdd(iValue);


                switch (iValue)
                {

                    case 4: ImgSrc = "Sprite/Portrait/Dokebi"; break;
                    case 5: ImgSrc = "Sprite/Portrait/Gargoyle"; break;
                    case 6: ImgSrc = "Sprite/Portrait/Slime"; break;
                    case 7: ImgSrc = "Sprite/Portrait/Gangsi"; break;
                    case 8: ImgSrc = "Sprite/Portrait/Mist"; break;
                    case 9: ImgSrc = "Sprite/Portrait/SantaGhost"; break;
                    case 10: ImgSrc = "Sprite/Portrait/Coffin"; break;
                    case 11: ImgSrc = "Sprite/Portrait/Sadako"; break;
                    case 12: ImgSrc = "Sprite/Portrait/VirgineGhost"; break;
		        		case 13: ImgSrc = "Sprite/Portrait/kabotBat"; break;
		        		case 14: ImgSrc = "Sprite/Portrait/Slimer"; break;
		        		case 15: ImgSrc = "Sprite/Portrait/Dokebi"; break;
		        		case 16: ImgSrc = "Sprite/Portrait/ArmorFox"; break;
		        		case 17: ImgSrc = "Sprite/Portrait/Jigsaw"; break;
		        		case 18: ImgSrc = "Sprite/Portrait/Scream"; break;
		        		case 19: ImgSrc = "Sprite/Portrait/Werewolf"; break;
                }
            }
            else
            {
                // The integer range gives a value from 1 to 11.
                iValue = Random.Range(1, 12);

                m_SuccessAni.gameObject.SetActive(true);
                m_SuccessAni.Play("Success");

                m_Text.text = MonoSingleton<LocalizationManager>.Instance.Localize("EXORSUCCESS");

		        	// As with monsters, only a character that is not yet owned is added.
		        	if( MonoSingleton<DataManager>.Instance.GetPlayerData(iValue).m_bHave  ) {

		        	}
		        	else 	MonoSingleton<DataManager>.Instance.PlayerEntryAdd(iValue);


                switch (iValue)
                {
                    case 0: ImgSrc = "Sprite/Portrait/Sister"; break;
                    case 1: ImgSrc = "Sprite/Portrait/Harry"; break;
                    case 2: ImgSrc = "Sprite/Portrait/Arther"; break;
                    case 3: ImgSrc = "Sprite/Portrait/StormTrooper"; break;
                    case 4: ImgSrc = "Sprite/Portrait/DarthVader"; break;
                    case 5: ImgSrc = "Sprite/Portrait/BasketBall"; break;
                    case 6: ImgSrc = "Sprite/Portrait/Leo"; break;
                    case 7: ImgSrc = "Sprite/Portrait/BaseBall"; break;
                    case 8: ImgSrc = "Sprite/Portrait/HJ"; break;
                    case 9: ImgSrc = "Sprite/Portrait/Kunoich"; break;
                    case 10: ImgSrc = "Sprite/Portrait/Lee"; break;
                    case 11: ImgSrc = "Sprite/Portrait/Rocker"; break;
                }
            }

            Debug.Log("뽑기완료: " + Type + " - " + iValue);

            // Type and the chosen path go on to ShowExoEnd; ImgSrc keeps its default when no case
            // matches.
            StartCoroutine(ShowExoEnd(Type, ImgSrc));
        }
        else
        {
            BackButton();
        }
    }

    IEnumerator ShowExoEnd(int iType, string ImgSrc)
    {
        yield return new WaitForSeconds(2.0f);

        Texture2D tex = Resources.Load(ImgSrc) as Texture2D;

        // The pivot is taken from the sprite currently on m_ResultImage, so the new portrait is
        // anchored the same way. Dividing the bounds center by the extents maps it to 0..1: a
        // centered sprite (center 0) gives 0.5, and center.x equal to -extents.x gives a pivotX of
        // 1.0.
        Sprite sprite = m_ResultImage.sprite;
        Bounds bounds = sprite.bounds;
        float pivotX = (-bounds.center.x / bounds.extents.x) /2.0f + 0.5f;
        float pivotY = (-bounds.center.y / bounds.extents.y) / 2.0f + 0.5f;

        Sprite sameSprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(pivotX, pivotY));

        // The image is sized to the texture's pixel size.
        m_ResultImage.rectTransform.sizeDelta = new Vector2( tex.width, tex.height);

        gameObject.SetActive(true);

        m_ResultImage.sprite = sameSprite;
        // Resetting _Offset to 0 before the image is shown makes the fade in ShowEffectEnd start
        // from the beginning.
        m_Effect._Offset = 0.0f;
        m_ResultImage.gameObject.SetActive(true);
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Exorcism"));
        StartCoroutine(ShowEffectEnd());

        m_BackButton.gameObject.SetActive(true);

        // iType 0 is the success branch chosen in ExorcismAniWait.
        if (iType == 0)
            m_Text.text = MonoSingleton<LocalizationManager>.Instance.Localize("EXORSUCCESSTXT");
        else
            m_Text.text = MonoSingleton<LocalizationManager>.Instance.Localize("EXORFAILURETXT");
    }

    IEnumerator ShowEffectEnd()
    {
        m_Effect.enabled = true;

        float fValue = 0.0f;

        while (fValue < 1.0f)
        {
            // At 0.5 per second the offset reaches 1 after about 2 s; the clamp stops the last
            // step from overshooting.
            fValue += 0.5f * Time.deltaTime;

            if (fValue > 1.0f)
            {
                fValue = 1.0f;
            }

            m_Effect._Offset = fValue;

            yield return null;
        }

        yield return null;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
