/*
 * Covers pause and resume, the option volumes, the choice and keeping of the locale, and Chinese
 * word order in the gift texts. It also covers locale key coverage, store price and unlock
 * callbacks, debug buttons and the error panel. Most tests drive the game with Play scripts;
 * OnMachine wraps a run in a given machine culture so that locale detection can be checked. The
 * key-coverage test starts no game: it reads the source files and locale CSVs directly.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void PauseStopsTimeAndResumeCountsDown()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5\npause");
            GameManager game = play.Game;
            // While paused the time scale is 0, and Time.time does not advance over a 2 s wait.
            Assert.Equal(0f, Time.timeScale);
            float time = Time.time;
            play.Do("wait 2");
            Assert.Equal(time, Time.time);
            // Resume counts down 3, 2, 1, one step per second, and keeps time stopped meanwhile.
            // By 3.1 s after resume the panel is hidden and the scale is back to 1.
            play.Do("resume\nwait 0.5");
            Assert.True(game.m_UiResume.gameObject.activeSelf);
            Assert.Equal("3", ResumePanel.m_CountText.text);
            play.Do("wait 1");
            Assert.Equal("2", ResumePanel.m_CountText.text);
            play.Do("wait 1");
            Assert.Equal("1", ResumePanel.m_CountText.text);
            Assert.Equal(0f, Time.timeScale);
            play.Do("wait 0.6");
            Assert.False(game.m_UiResume.gameObject.activeSelf);
            Assert.Equal(1f, Time.timeScale);

            // After game over nothing happens.
            play.Die();
            play.Do("pause");
            // After Die, pause leaves the scale at 1 and resume shows no countdown.
            Assert.Equal(1f, Time.timeScale);
            play.Do("resume");
            Assert.False(game.m_UiResume.gameObject.activeSelf);
        }
    }

    [Fact]
    public void OptionsShowAndSetTheVolumes()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5\nclick Option SetActive True\nclick Option Init");
            Option option = GameObject.Find("Option").GetComponent<Option>();
            Assert.Equal(1f, option.BGMSlider.value);
            Assert.Equal(1f, option.SoundSlider.value);
            Assert.Equal("EN", option.m_NowLocale.text);
            option.BGMSlider.value = 0.3f;
            option.SoundSlider.value = 0.6f;
            // ChangeValue pushes the slider values to AudioManager, its music source, DataManager
            // and PlayerPrefs.
            play.Do("click Option ChangeValue");
            Assert.Equal(0.3f, AudioManager.Instance.bgmVolume);
            Assert.Equal(0.3f, AudioManager.Instance.GetComponent<AudioSource>().volume);
            Assert.Equal(0.6f, AudioManager.Instance.sfxVolume);
            Assert.Equal(0.6f, DataManager.Instance.sfxVolume);
            Assert.Equal(0.3f, PlayerPrefs.GetFloat("bgmVolume"));
            play.Do("click Option Hide");
            Assert.False(option.gameObject.activeSelf);
        }
    }

    [Fact]
    public void TheLocaleComesFromTheMachineAndAChangeIsKept()
    {
        Play.OnMachine("ko-KR", () =>
        {
            using (Play play = new Play())
            {
                play.Start("wait 0.1");
                // On a ko-KR machine the locale starts as kr with a Korean score label. Changing
                // it to in survives a restart and wins over the machine culture.
                Assert.Equal("kr", DataManager.Instance.GetLocale());
                Assert.Equal("점수: 0", play.Game.m_UIScore.text);
                play.Do("click DataManager ChangeLocale in");
                Assert.Equal("Skor", LocalizationManager.Instance.Localize("SCORE"));
                play.Quit();
                play.Start("wait 0.1");
                Assert.Equal("in", DataManager.Instance.GetLocale());
                Assert.Equal("Skor: 0", play.Game.m_UIScore.text);
            }
        });
    }

    [Fact]
    public void AChineseSystemGetsTheChineseWordOrder()
    {
        Play.OnMachine("zh-CN", () =>
        {
            using (Play play = new Play())
            {
                play.Start("wait 0.5");
                Assert.Equal("cn", DataManager.Instance.GetLocale());
                play.Die();
                play.Do("click GameManager RewardButton\nwait 1.1");
                RewardManager reward = play.Game.m_RewardManager;
                Assert.Equal("获得 " + reward.m_CrossAmount + " 个十字架！", reward.m_Text.text);
                // The next-gift text reads 2 minutes before the reward is closed and 1 minute
                // after.
                Assert.Equal("还有 2分钟 可领取免费礼物", play.Game.m_UINextRewardTime.text);
                play.Do("click RewardManager CloseReward");
                Assert.Equal("还有 1分钟 可领取免费礼物", play.Game.m_UINextRewardTime.text);
            }
        });
    }

    [Fact]
    public void EveryKeyTheScriptsLocalizeIsInEachLocaleFile()
    {
        // The source folder lies four levels above the test binary. Each Localize call with a
        // literal word key is collected, and there must be more than 20 so that a broken regex
        // cannot pass empty.
        string src = Path.Combine(System.AppContext.BaseDirectory, "../../../../src");
        string scripts = string.Join("\n", System.Array.ConvertAll(Directory.GetFiles(src, "*.cs"), File.ReadAllText));
        MatchCollection keys = Regex.Matches(scripts, "Localize\\(\"(\\w+)\"\\)");
        Assert.True(keys.Count > 20);
        foreach (string file in Directory.GetFiles(Path.Combine(src, "Resources/Localization")))
        {
            // Each locale CSV is loaded in turn; Get returning the key unchanged counts as a
            // missing entry.
            Localization.LoadCSV(File.ReadAllBytes(file), false);
            foreach (Match key in keys)
                Assert.True(Localization.Get(key.Groups[1].Value) != key.Groups[1].Value, key.Groups[1].Value + " missing in " + file);
        }
    }

    [Fact]
    public void StoreCallbacksPriceAndUnlock()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1");
            DataManager data = DataManager.Instance;
            // Monsters are matched first: "Bat" is in this name as well as "Sister".
            data.ProductPriceSet("Sister and Bat", "$0.99");
            // The same name prices monster 2 and leaves hero 0 unpriced; Kunoichi prices hero 9.
            Assert.Equal("$0.99", data.GetMonsterData(2).m_Price);
            Assert.Null(data.GetPlayerData(0).m_Price);
            data.ProductPriceSet("Kunoichi", "$1.99");
            Assert.Equal("$1.99", data.GetPlayerData(9).m_Price);
            play.Do("click DataManager ProductEntryAdd inapp_0105\nclick DataManager ProductEntryAdd inapp_0009\nclick DataManager ProductEntryAdd inapp_9999");
            // inapp_0105 unlocks monster 8 and inapp_0009 unlocks hero 9. The loops check that no
            // other monster from 4 to 19 or hero from 1 to 11 is owned, so inapp_9999 opened
            // nothing.
            Assert.True(data.GetMonsterData(8).m_bHave);
            Assert.True(data.GetPlayerData(9).m_bHave);
            for (int i = 4; i < 20; i++)
                Assert.Equal(i == 8, data.GetMonsterData(i).m_bHave);
            for (int i = 1; i < 12; i++)
                Assert.Equal(i == 9, data.GetPlayerData(i).m_bHave);
            play.Quit();
            play.Start("wait 0.1");
            Assert.True(DataManager.Instance.GetMonsterData(8).m_bHave);
            Assert.True(DataManager.Instance.GetPlayerData(9).m_bHave);
        }
    }

    [Fact]
    public void DebugButtonsResetTheGiftOpenAllAndToggleTheConsole()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Die();
            play.Do("click GameManager RewardButton\nclick RewardManager CloseReward");
            // Claiming and closing the gift hides its button, and RewardReset brings it back.
            Assert.False(play.Game.m_RewardButton.gameObject.activeSelf);
            play.Do("click GameManager RewardReset\nwait 0.1");
            Assert.True(play.Game.m_RewardButton.gameObject.activeSelf);

            play.Do("click GameManager AllUnitOpen");
            Assert.True(DataManager.Instance.GetMonsterData(19).m_bHave);
            Assert.True(DataManager.Instance.GetPlayerData(11).m_bHave);

            play.Quit();
            play.Start("wait 10");
            // AllUnitOpen opens the last monster and hero, but after a restart both are locked
            // again, so the change was not saved.
            Assert.False(DataManager.Instance.GetMonsterData(19).m_bHave);
            Assert.False(DataManager.Instance.GetPlayerData(11).m_bHave);

            // The console keeps the log from the game's first frame, and writes new lines while shown.
            play.Do("click GameManager ShowConsoleToggle");
            Assert.Contains("console: MonsterRegen:", play.Output);
            Debug.Log("logged while shown");
            Assert.Contains("console: logged while shown", play.Output);
            play.Do("click GameManager ShowConsoleToggle");
            Debug.Log("logged while hidden");
            Assert.DoesNotContain("console: logged while hidden", play.Output);
        }
    }

    [Fact]
    public void TheErrorPanelShowsItsTextAndHides()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5\nclick ErrorPanel ShowErrorPanel The store is not available\nshow");
            Assert.Contains("Text ErrorText: The store is not available", play.Output);
            play.Do("click ErrorPanel Hide");
            // GameObject.Find returns only active objects, so a false result means the panel is
            // inactive or destroyed.
            Assert.False(GameObject.Find("ErrorPanel"));
        }
    }
}
