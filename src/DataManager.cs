/*
 * Loads persisted game state from PlayerPrefs when the object awakes and then serves it to the
 * rest of the game while writing each change back. That state includes top score, cross count,
 * chosen character, story flag, locale, volumes, reward and movie timers, and which characters,
 * monsters and death screens are unlocked. Awake fills the player, monster and death-screen
 * dictionaries from hard-coded tables first, then overlays the saved ownership flags. The tables
 * must exist before those flags are read. Reward timing escalates with each claim through
 * RewardTimeReset. Each new reward time is saved and a local notification is scheduled for it
 * through SaveCheckTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.UI;

public class DataManager : MonoSingleton<DataManager> {

  /// <summary>
  /// Best score kept in memory and under "TOPSCORE"; only SetTopScore raises it.
  /// </summary>
  private int m_TopScore;
    
  /// <summary>
  /// Index of the chosen character, mirrored under "SELECTCHARACTER"; nothing here checks it
  /// against the player table.
  /// </summary>
  private int m_SelectedCharacter;

  /// <summary>
  /// Count of crosses, saved under "CROSS"; AddCross and SubCross are the only writers after Awake.
  /// </summary>
  private int m_Cross;
    /// <summary>
    /// 0 until SetStoryView runs, then 1 in memory and under "StoryView".
    /// </summary>
    private int m_StoryView;

  /// <summary>
  /// Keyed by m_index, which runs 0..11 without gaps, so loops over 0..Count-1 can use the indexer
  /// directly.
  /// </summary>
  Dictionary<int, PlayerData> dic_Player = new Dictionary<int, PlayerData>();
  /// <summary>
  /// Keyed by m_index 0..19 without gaps; entries 0 to 3 start owned and are never loaded from
  /// PlayerPrefs.
  /// </summary>
  Dictionary<int, MonsterData> dic_Monster = new Dictionary<int, MonsterData>();
  /// <summary>
  /// Keyed by a counter 0..17 in the order LoadDieSCRData adds them; lookups by name scan that
  /// range.
  /// </summary>
  Dictionary<int, DieScrData> dic_DieScr = new Dictionary<int, DieScrData>();

  /// <summary>
  /// Static backing field, so every DataManager instance shares the value.
  /// </summary>
  static private float sfxVolume_;
  public float sfxVolume
  {
    set
    {
      sfxVolume_ = value;
      // Stores the value in PlayerPrefs but does not call Save and does not pass it to
      // AudioManager; only Awake does that.
      PlayerPrefs.SetFloat("sfxVolume", value);
    }

    get
    {
      return sfxVolume_;
    }
  }
  static private float bgmVolume_;
  public float bgmVolume
  {
    set
    {
      bgmVolume_ = value;
      // Like sfxVolume, this writes PlayerPrefs without Save and leaves AudioManager unchanged
      // until the next Awake.
      PlayerPrefs.SetFloat("bgmVolume", value);
    }

    get
    {
      return bgmVolume_;
    }
  }
  /// <summary>
  /// Moment after which a free reward can be claimed; CheckRewardTime compares it with the current
  /// time.
  /// </summary>
  DateTime m_NextCheckTime;
  /// <summary>
  /// How many times RewardTimeReset has run since the last RewardReset; it picks the next wait and
  /// is saved by SaveCheckTime.
  /// </summary>
  int m_CheckCount = 0;
  /// <summary>
  /// Moment after which CheckMovieTime returns true; ResetMovieTime pushes it five minutes ahead.
  /// </summary>
  DateTime m_MovieTime;

  public LocalizationManager m_LocaleManager = null;
  private string m_Locale = string.Empty; /* 로케일 관련 */

  // Use this for initialization 초기화 작업
  void Awake ()
  {
    // PlayerPrefs.GetInt returns 0 for a missing key, so a first launch starts with score, crosses
    // and count at 0.
    m_TopScore = PlayerPrefs.GetInt("TOPSCORE");
    m_Cross = PlayerPrefs.GetInt("CROSS");
    m_CheckCount   = PlayerPrefs.GetInt("CheckCount");
        m_StoryView = PlayerPrefs.GetInt("StoryView");

    m_Locale = PlayerPrefs.GetString("Locale");

    sfxVolume_ = PlayerPrefs.GetFloat("sfxVolume");
    bgmVolume_ = PlayerPrefs.GetFloat("bgmVolume");

    // GetFloat also returns 0 for a missing key, so a stored 0 and an absent value look the same
    // and both become full volume 1.
    if( sfxVolume_ == 0 )
      sfxVolume_ = 1;
      
    if( bgmVolume_ == 0 )
      bgmVolume_ = 1;

    /*	로케일 시스템 기본 : EN */
    if (m_Locale.Equals (string.Empty)) 
    {
      // Only Korean, Japanese, Chinese and Indonesian get their own code; any other system
      // language falls to "en". The choice is not written back, so it is made again on every
      // launch until ChangeLocale stores a value.
      if (Application.systemLanguage == SystemLanguage.Korean) 
      {
        m_Locale = "kr";
      } 
      else if (Application.systemLanguage == SystemLanguage.Japanese) 
      {
        m_Locale = "jp";
      } 
      else if (Application.systemLanguage == SystemLanguage.Chinese) 
      {
        m_Locale = "cn";
      } 
      else if (Application.systemLanguage == SystemLanguage.Indonesian) 
      {
        m_Locale = "in";
      } 
      else // 기본적으로 영어로 셋팅
      {
        m_Locale = "en";
      }
    }

    // The localization manager must be assigned here, before SaveCheckTime can run below, because
    // SaveCheckTime localizes the notification text through m_LocaleManager.
    m_LocaleManager = MonoSingleton<LocalizationManager>.Instance;
    m_LocaleManager.LanguageLoad (MonoSingleton<DataManager>.Instance.GetLocale ());

    MonoSingleton<AudioManager>.Instance.sfxVolume = sfxVolume_;
    MonoSingleton<AudioManager>.Instance.bgmVolume = bgmVolume_;

    // A count of 0 means no reward has been claimed since the last reset. On first launch that
    // makes the reward available at once, and SaveCheckTime stores the time and schedules a
    // notification.
    if (m_CheckCount == 0) 
    {
      SaveCheckTime (DateTime.Now);
      
    } 
    else 
    {
      // The string was written with DateTime.ToString under the invariant culture, and Parse reads
      // it back the same way, so a change of the device's region or date format keeps it readable.
      m_NextCheckTime = DateTime.Parse (PlayerPrefs.GetString ("CheckTime"), CultureInfo.InvariantCulture);
    }

    string moviestr = PlayerPrefs.GetString("MovieTime");
    // An empty string means the key was never written; the movie time then becomes now and is
    // saved, so CheckMovieTime returns true from then on.
    if (moviestr == string.Empty) 
    {
      m_MovieTime = System.DateTime.Now;
      SaveMovieTime();
    }
    else
    {
      m_MovieTime = DateTime.Parse(moviestr, CultureInfo.InvariantCulture);
    }
    // The selected character is restored as stored; there is no range check against dic_Player.
    m_SelectedCharacter = PlayerPrefs.GetInt("SELECTCHARACTER");

    // Order matters: the two Init calls create the entries that LoadPlayerData and LoadEnemyData
    // index. Reversing them throws KeyNotFoundException. Each table uses Dictionary.Add, so
    // running an Init or LoadDieSCRData twice throws on the duplicate key.
    InitPlayerData();
    InitMonsterData();
    LoadPlayerData();
    LoadEnemyData();
    LoadDieSCRData();

    // Keeps this object, and so the loaded state, alive across scene loads.
    GameObject.DontDestroyOnLoad(this.gameObject);

    
  }
 

  /// <summary>
  /// Persists the code and reloads the language at once; the string is passed to LanguageLoad
  /// unchecked.
  /// </summary>
  public void ChangeLocale (string Locale) 
  {
    m_Locale = Locale;

    // SetString alone does not flush to disk; the value is written when PlayerPrefs next saves.
    PlayerPrefs.SetString ("Locale", m_Locale);

    MonoSingleton<LocalizationManager>.Instance.LanguageLoad (MonoSingleton<DataManager>.Instance.GetLocale ());
  }

  public string GetLocale() 
  {
    return m_Locale;
  }

  public int GetStoryView()
  {
    return m_StoryView;
  }
  /// <summary>
  /// Saves at once, so the story flag survives even if the app is killed right after.
  /// </summary>
  public void SetStoryView()
  {
    PlayerPrefs.SetInt("StoryView", 1);
    m_StoryView = 1;
    PlayerPrefs.Save();
  }

  /// <summary>
  /// Builds 18 death-screen entries, indices 0 to 17, in a fixed order. Each one's shown flag is
  /// read from "ShowDieSCR" plus its name, where 1 means true and any other value, including a
  /// missing key, means false. The names are the keys DieShow and GetDieShowStatus match exactly,
  /// case included.
  /// </summary>
  public void LoadDieSCRData()
  {
    int cnt = 0;

    DieScrData tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "ArmorFox";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Bat";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Bat_b";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Dokebi";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Gangsi";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Ghost";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Ghost_b";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Jack";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Jack_b";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Jigsaw";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "KabotBat";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Mimic";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false; 
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Mummy";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Sadako";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Scream";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Slimer";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "VirgineGhost";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
    tempFile = new DieScrData();
    tempFile.m_index    = cnt;
    tempFile.m_Name     = "Werewolf";
    if (PlayerPrefs.GetInt(("ShowDieSCR" + tempFile.m_Name)) == 1)  tempFile.m_bShow = true;
    else tempFile.m_bShow = false;  
    dic_DieScr.Add(tempFile.m_index, tempFile);    cnt++;
  }

  /// <summary>
  /// Marks the first entry whose name equals FileName as shown, both in memory and in PlayerPrefs,
  /// without calling Save. An unknown name changes nothing.
  /// </summary>
  public void DieShow(string FileName)
  {
    for(int i=0; i<dic_DieScr.Count; i++)
    {
      if(dic_DieScr[i].m_Name.Equals(FileName))
      {
        dic_DieScr[i].m_bShow = true;
        PlayerPrefs.SetInt(("ShowDieSCR" + dic_DieScr[i].m_Name), 1);

        return ;
      }
    }
  }

  /// <summary>
  /// Returns the stored flag for an exact name match and false for an unknown name, so unknown and
  /// not yet shown look the same to callers.
  /// </summary>
  public bool GetDieShowStatus(string FileName)
  {
    for(int i=0; i<dic_DieScr.Count; i++)
    {
      if(dic_DieScr[i].m_Name.Equals(FileName))
      {
        return dic_DieScr[i].m_bShow;
      }
    }

    return false;
  }

  /// <summary>
  /// Index 0 is skipped, so the starting character stays owned whatever is saved; 1 to 11 take
  /// their flag from "PlayerHave" plus the index.
  /// </summary>
  public void LoadPlayerData()
  {
    for( int i=1; i<12; i++ )
    {
      if( PlayerPrefs.GetInt( "PlayerHave" + i.ToString() ) == 1 )
      {
        dic_Player[i].m_bHave =true;
      }
      else
      {
        dic_Player[i].m_bHave =false;
      }
    }
  }

  public void LoadEnemyData()
  {
    // Starts at 4 because monsters 0 to 3 are owned from the start; 4 to 19 read "MonsterHave"
    // plus the index, with 1 meaning owned.
    for( int i=4; i<20; i++ )
    {
      if( PlayerPrefs.GetInt( "MonsterHave" + i.ToString() ) == 1 )
      {
        dic_Monster[i].m_bHave =true;
      }
      else
      {
        dic_Monster[i].m_bHave =false;
      }
    }
  }

  public void ResetMovieTime()
  {
    // Sets the next movie time five minutes ahead and saves it; for example, calling at 12:00
    // makes CheckMovieTime false until just after 12:05.
    m_MovieTime = System.DateTime.Now.AddMinutes(5);
    SaveMovieTime();
  }

  public void SaveMovieTime()
  {
    // Written in the invariant culture so Awake's invariant Parse reads it back whatever the
    // device region.
    PlayerPrefs.SetString("MovieTime", m_MovieTime.ToString(CultureInfo.InvariantCulture));
    PlayerPrefs.Save();
  }

  /// <summary>
  /// True once the stored movie time has passed, which is always the case right after a first
  /// launch.
  /// </summary>
  public bool CheckMovieTime()
  {
    if(m_MovieTime < System.DateTime.Now)
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// True once the next reward time is in the past; a strict comparison, so at the exact instant it
  /// is still false.
  /// </summary>
  public bool CheckRewardTime () 
  {
    if (m_NextCheckTime < System.DateTime.Now) 
    {
      return true;
    } 


    return false;
  }

  /// <summary>
  /// Positive while waiting and negative once the reward time has passed; callers showing a
  /// countdown get a negative span after expiry.
  /// </summary>
  public TimeSpan GetRemainRewardTime()
  {
    return m_NextCheckTime.Subtract(System.DateTime.Now);
  }

  /// <summary>
  /// Restarts the escalation: the count goes to 0 and the reward becomes available now, so the next
  /// RewardTimeReset waits 2 minutes again.
  /// </summary>
  public void RewardReset()
  {
    m_CheckCount = 0;
    SaveCheckTime(DateTime.Now);
  }
  /// <summary>
  /// Private writer for the reward time. It saves the time and the current m_CheckCount together
  /// and flushes them, then schedules a notification for that same moment. It needs m_LocaleManager
  /// to be set.
  /// </summary>
  void SaveCheckTime (DateTime Time) 
  {
    m_NextCheckTime = Time;

    PlayerPrefs.SetString ("CheckTime", m_NextCheckTime.ToString(CultureInfo.InvariantCulture));
    PlayerPrefs.SetInt ("CheckCount", m_CheckCount);
    PlayerPrefs.Save();


    /* 다음 보상 시간에 맞춰 푸시 알림 설정 */
    int random = UnityEngine.Random.Range(0,3);
    // Random.Range with int arguments excludes the upper bound, so random is 0, 1 or 2 and exactly
    // one case runs, choosing one of three localized messages.
    switch(random)
    {
      case 0:
        MonoSingleton<LocalPushManager>.Instance.ScheduleNotificationForiOSWithMessage(m_LocaleManager.Localize("LOCALMSG1"), m_NextCheckTime);
        break;
      case 1:
        MonoSingleton<LocalPushManager>.Instance.ScheduleNotificationForiOSWithMessage(m_LocaleManager.Localize("LOCALMSG2"), m_NextCheckTime);
        break;
      case 2:
        MonoSingleton<LocalPushManager>.Instance.ScheduleNotificationForiOSWithMessage(m_LocaleManager.Localize("LOCALMSG3"), m_NextCheckTime);
        break;
    }
  }

  /// <summary>
  /// Called when a reward is claimed. It increments the count and sets the next reward time with an
  /// escalating wait: 2, 5, 10 and 30 minutes, then 1, 2, 4 and 6 hours, and 6 hours for every
  /// later claim. It returns the matching localized wait text. For example, the third claim gives
  /// count 3, a 10-minute wait, and a text built from "FREEGIFTREMAIN", " 10" and "MIN". The
  /// increment comes first so SaveCheckTime stores the new count.
  /// </summary>
  public string RewardTimeReset ( ) 
  {
    m_CheckCount++;
    string rewardtime = string.Empty;

    // 다음 비디오 쇼에서 보여줄 남은 시간을 Language에 따라 가져온다.

    // 중국만 #remain# 시간구문 형식이 다름.
    if (MonoSingleton<DataManager>.Instance.GetLocale().Equals("cn")) 
    {
      // The "cn" text puts the number and unit between two localized parts, FREEGIFTREMAIN1 before
      // and FREEGIFTREMAIN2 after, with a space on each side of the unit.
      switch (m_CheckCount) 
      {
      case 1: 
        SaveCheckTime(DateTime.Now.AddMinutes(2)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 2" + m_LocaleManager.Localize("MIN") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 2: 
        SaveCheckTime(DateTime.Now.AddMinutes(5)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 5" + m_LocaleManager.Localize("MIN") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 3: 
        SaveCheckTime(DateTime.Now.AddMinutes(10)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 10" + m_LocaleManager.Localize("MIN") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 4: 
        SaveCheckTime(DateTime.Now.AddMinutes(30)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 30" + m_LocaleManager.Localize("MIN") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 5: 
        SaveCheckTime(DateTime.Now.AddHours(1)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 1" + m_LocaleManager.Localize("HOUR") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 6: 
        SaveCheckTime(DateTime.Now.AddHours(2)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 2" + m_LocaleManager.Localize("HOUR") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 7: 
        SaveCheckTime(DateTime.Now.AddHours(4)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 4" + m_LocaleManager.Localize("HOUR") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      case 8: 
        SaveCheckTime(DateTime.Now.AddHours(6)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 6" + m_LocaleManager.Localize("HOUR") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;

      // Any count of 9 or more keeps the 6-hour wait until RewardReset sets the count back to 0.
      default: 
        SaveCheckTime(System.DateTime.Now.AddHours(6)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN1") + " 6" + m_LocaleManager.Localize("HOUR") + " " + m_LocaleManager.Localize("FREEGIFTREMAIN2"); 
        break;
      }
    } // 그 이외 국가는 동일
    else 
    {
      // Every other locale puts one localized prefix before the number, and the unit follows with
      // no space.
      switch (m_CheckCount) 
      {
      case 1: 
        SaveCheckTime(DateTime.Now.AddMinutes(2)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 2" + m_LocaleManager.Localize("MIN"); 
        break;

      case 2: 
        SaveCheckTime(DateTime.Now.AddMinutes(5)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 5" + m_LocaleManager.Localize("MIN"); 
        break;

      case 3: 
        SaveCheckTime(DateTime.Now.AddMinutes(10)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 10" + m_LocaleManager.Localize("MIN"); 
        break;

      case 4: 
        SaveCheckTime(DateTime.Now.AddMinutes(30)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 30" + m_LocaleManager.Localize("MIN"); 
        break;

      case 5: 
        SaveCheckTime(DateTime.Now.AddHours(1)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 1" + m_LocaleManager.Localize("HOUR"); 
        break;

      case 6: 
        SaveCheckTime(DateTime.Now.AddHours(2)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 2" + m_LocaleManager.Localize("HOUR"); 
        break;

      case 7: 
        SaveCheckTime(DateTime.Now.AddHours(4)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 4" + m_LocaleManager.Localize("HOUR"); 
        break;

      case 8: 
        SaveCheckTime(DateTime.Now.AddHours(6)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 6" + m_LocaleManager.Localize("HOUR"); 
        break;

      default: 
        SaveCheckTime(System.DateTime.Now.AddHours(6)); rewardtime = m_LocaleManager.Localize("FREEGIFTREMAIN") + " 6" + m_LocaleManager.Localize("HOUR"); 
        break;
      }
    }

    return rewardtime;
  }

  /// <summary>
  /// Counts are fixed after Awake: 12 players and 20 monsters, since the tables only grow in the
  /// Init methods.
  /// </summary>
  public int PlayerCount() { return dic_Player.Count; }
  public int MonsterCount() { return dic_Monster.Count; }

  /// <summary>
  /// Valid indices are 0..MonsterCount()-1; any other index throws from the dictionary indexer
  /// before the null test is reached.
  /// </summary>
  public MonsterData GetMonsterData( int Index )
  {
    if(dic_Monster[Index] != null)
      return dic_Monster[Index];

    return null;
  }

  /// <summary>
  /// Valid indices are 0..PlayerCount()-1; any other index throws KeyNotFoundException from the
  /// indexer.
  /// </summary>
  public PlayerData GetPlayerData( int Index )
  {
    if(dic_Player[Index] != null)
      return dic_Player[Index];

    return null;
  }
  /// <summary>
  /// Builds the fixed player table. Index 0 is owned from the start and has no product ID. Indices
  /// 1 to 11 are locked and each carries the product ID that ProductEntryAdd matches.
  /// </summary>
  void InitPlayerData()
  {
    PlayerData player = new PlayerData();
    player.m_index = 0;
    player.m_bHave = true;
    player.m_Name = "Sister";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 1;
    player.m_bHave = false;
    player.m_Name = "Gentleman";
    player.m_productID = "inapp_0001";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 2;
    player.m_bHave = false;
    player.m_Name = "Oldman";
    player.m_productID = "inapp_0002";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 3;
    player.m_bHave = false;
    player.m_Name = "Cosplayer";
    player.m_productID = "inapp_0003";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 4;
    player.m_bHave = false;
    player.m_Name = "Father of the Cosplayer";
    player.m_productID = "inapp_0004";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 5;
    player.m_bHave = false;
    player.m_Name = "Air";
    player.m_productID = "inapp_0005";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 6;
    player.m_bHave = false;
    player.m_Name = "Leo";
    player.m_productID = "inapp_0006";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 7;
    player.m_bHave = false;
    player.m_Name = ".499";
    player.m_productID = "inapp_0007";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 8;
    player.m_bHave = false;
    player.m_Name = "Our designer";
    player.m_productID = "inapp_0008";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 9;
    player.m_bHave = false;
    player.m_Name = "Kunoichi";
    player.m_productID = "inapp_0009";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 10;
    player.m_bHave = false;
    player.m_Name = "Mr.Lee";
    player.m_productID = "inapp_0010";
    dic_Player.Add(player.m_index, player);

    player = new PlayerData();
    player.m_index = 11;
    player.m_bHave = false;
    player.m_Name = "Female Rocker";
    player.m_productID = "inapp_0011";
    dic_Player.Add(player.m_index, player);
  }

  /// <summary>
  /// Picks one owned monster index uniformly. The list holds every index with m_bHave set, and
  /// Range(0, Count) excludes Count. For example, with 0 to 3 and 6 owned the list is [0,1,2,3,6]
  /// and each has a one-in-five chance. Monsters 0 to 3 start owned and nothing shown clears them,
  /// so the list is not empty.
  /// </summary>
  public int HaveMonsterRandom()
  {
    List<int> IndexList = new List<int>();
    for(int i=0; i<dic_Monster.Count; i++)
    {
      if(dic_Monster[i].m_bHave)
      {
        IndexList.Add(i);
      }
    }

    return IndexList[UnityEngine.Random.Range(0,IndexList.Count)];
  }

  /// <summary>
  /// Builds the fixed monster table of 20 entries. Indices 0 to 3 are owned with no product ID; 4
  /// to 19 are locked and tied to product IDs used by ProductEntryAdd.
  /// </summary>
  void InitMonsterData()
  {
    MonsterData monster = new MonsterData();
    monster.m_index = 0;
    monster.m_bHave = true;
    monster.m_Name = "Ameba ghost";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 1;
    monster.m_bHave = true;
    monster.m_Name = "Witch";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 2;
    monster.m_bHave = true;
    monster.m_Name = "Bat";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 3;
    monster.m_bHave = true;
    monster.m_Name = "Jack";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 4;
    monster.m_bHave = false;
    monster.m_Name = "Mummy";
    monster.m_productID = "inapp_0101";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 5;
    monster.m_bHave = false;
    monster.m_Name = "Gargoyle";
    monster.m_productID = "inapp_0102";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 6;
    monster.m_bHave = false;
    monster.m_Name = "Slime";
    monster.m_productID = "inapp_0103";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 7;
    monster.m_bHave = false;
    monster.m_Name = "Jiangshi";
    monster.m_productID = "inapp_0104";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 8;
    monster.m_bHave = false;
    monster.m_Name = "Mist";
    monster.m_productID = "inapp_0105";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 9;
    monster.m_bHave = false;
    monster.m_Name = "SantaGhost";
    monster.m_productID = "inapp_0106";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 10;
    monster.m_bHave = false;
    monster.m_Name = "Coffin";
    monster.m_productID = "inapp_01071";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 11;
    monster.m_bHave = false;
    monster.m_Name = "Sadako";
    monster.m_productID = "inapp_0108";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 12;
    monster.m_bHave = false;
    monster.m_Name = "VirgineGhost";
    monster.m_productID = "inapp_0109";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 13;
    monster.m_bHave = false;
    monster.m_Name = "Toothfairy";
    monster.m_productID = "inapp_0110";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 14;
    monster.m_bHave = false;
    monster.m_Name = "Slimer";
    monster.m_productID = "inapp_0111";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 15;
    monster.m_bHave = false;
    monster.m_Name = "Dokebi";
    monster.m_productID = "inapp_0112";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 16;
    monster.m_bHave = false;
    monster.m_Name = "Armored fox";
    monster.m_productID = "inapp_0113";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 17;
    monster.m_bHave = false;
    monster.m_Name = "Jigsaw";
    monster.m_productID = "inapp_0114";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 18;
    monster.m_bHave = false;
    monster.m_Name = "Bombardier Ghost";
    monster.m_productID = "inapp_0115";
    dic_Monster.Add(monster.m_index, monster);

    monster = new MonsterData();
    monster.m_index = 19;
    monster.m_bHave = false;
    monster.m_Name = "Werewolf";
    monster.m_productID = "inapp_0116";
    dic_Monster.Add(monster.m_index, monster);
  }

  /// <summary>
  /// Stores a price on the first entry whose m_Name appears anywhere inside name, trying monsters
  /// in index order before players. It then refreshes the matching list on the CharSelectManager if
  /// one is found in the scene. For example, a product title containing "Werewolf" sets monster
  /// 19's price and returns before the players are searched.
  /// </summary>
  public void ProductPriceSet(string name, string Price)
  {
      // GameObject.Find returns null when no active object has this name, so the screen refresh is
      // skipped outside the character-select scene.
      GameObject csmObject = GameObject.Find("CharSelectManager");
      CharSelectManager CSM = csmObject != null ? csmObject.GetComponent<CharSelectManager>() : null;

    for(int i=0; i<dic_Monster.Count; i++)
    {
      if(name.IndexOf(dic_Monster[i].m_Name) != -1)
      {
        dic_Monster[i].m_Price = Price;

        if(CSM != null)
        CSM.SpaceEnemy();

        return;
      }
    }

    for(int i=0; i<dic_Player.Count; i++)
    {
      if(name.IndexOf(dic_Player[i].m_Name) != -1)
      {
        dic_Player[i].m_Price = Price;

        if(CSM != null)
        CSM.SpaceCharacters();

        return;
      } 
    }
  }
  /// <summary>
  /// Unlocks the entry whose product ID equals id exactly, checking monsters before players. It
  /// persists the unlock under "MonsterHave" or "PlayerHave" plus the index without calling Save.
  /// An unmatched id changes nothing.
  /// </summary>
  public void ProductEntryAdd(string id)
  {
      GameObject csmObject = GameObject.Find("CharSelectManager");
      CharSelectManager CSM = csmObject != null ? csmObject.GetComponent<CharSelectManager>() : null;

    for(int i=0; i<dic_Monster.Count; i++)
    {
      if(dic_Monster[i].m_productID == id)
      {
        dic_Monster[i].m_bHave = true;
        PlayerPrefs.SetInt("MonsterHave" + i.ToString(),1);

        if(CSM != null)
          CSM.SpaceEnemy();
        return;
      }
    }

    for(int i=0; i<dic_Player.Count; i++)
    {
      if(dic_Player[i].m_productID == id)
      {
        dic_Player[i].m_bHave = true;
        PlayerPrefs.SetInt("PlayerHave" + i.ToString(),1);
                
        if(CSM != null)
          CSM.SpaceCharacters();
        return;
      }
    }
  }

  /// <summary>
  /// Unlocks a player by index and records it without Save; an index outside 0..11 throws from the
  /// dictionary indexer.
  /// </summary>
  public void PlayerEntryAdd(int index)
  {
    dic_Player[index].m_bHave = true;
    PlayerPrefs.SetInt("PlayerHave" + index.ToString() , 1);
  }

  /// <summary>
  /// Same as PlayerEntryAdd for monsters; indices 0..19 are valid and nothing is flushed to disk
  /// here.
  /// </summary>
  public void MonsterEntryAdd(int index)
  {
    dic_Monster[index].m_bHave = true;
    PlayerPrefs.SetInt("MonsterHave" + index.ToString(),1);
  }

  /// <summary>
  /// Unlocks every unit in memory only; no PlayerPrefs keys are written, so the next Awake restores
  /// the saved ownership.
  /// </summary>
  public void AllUnitOpen()
  {
        for(int i=0; i<dic_Monster.Count; i++)
        {
            dic_Monster[i].m_bHave = true;
        }

        for(int i=0; i<dic_Player.Count; i++)
        {
            dic_Player[i].m_bHave = true;
        }
  }

  public int GetCrossCount() 
  {
    return m_Cross;
  }
  /// <summary>
  /// Adds with no upper check and saves at once; a negative iCross lowers the count without the
  /// guard SubCross has.
  /// </summary>
  public void AddCross(int iCross)
  {
    m_Cross += iCross;
    PlayerPrefs.SetInt("CROSS", m_Cross);
    PlayerPrefs.Save();
  }
  /// <summary>
  /// Deducts only when enough crosses are held and returns whether it did. For example, holding 3
  /// and asking for 5 returns false and leaves 3 unchanged.
  /// </summary>
  public bool SubCross(int iCross)
  {
    if(m_Cross >= iCross )
    {
      m_Cross -= iCross;
      PlayerPrefs.SetInt("CROSS", m_Cross);
      PlayerPrefs.Save();

      return true;
    }
    return false;
  }

  public void SetTopScore(int iScore)
  {
    // Uses <=, so an equal score also rewrites and saves; a lower score is ignored.
    if(m_TopScore <= iScore)
    {
      m_TopScore = iScore;
      PlayerPrefs.SetInt("TOPSCORE", m_TopScore);
      PlayerPrefs.Save();
    }
  }
  public int GetTopScore()
  {
    return m_TopScore;
  }

  /// <summary>
  /// Saves the choice at once; the index is not checked against the player table or ownership.
  /// </summary>
  public void SetCharacter(int Index)
  {
    m_SelectedCharacter = Index;
    PlayerPrefs.SetInt("SELECTCHARACTER",m_SelectedCharacter);
    PlayerPrefs.Save();
  }

  public int GetCharacter()
  {
    return m_SelectedCharacter;
  }

	// Update is called once per frame
	void Update () {
	}
}
