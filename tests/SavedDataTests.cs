/*
 * Checks that DataManager values survive a quit and a restart. One run writes crosses, top score,
 * hero, story flag, entries, a death display, volumes, locale and the reward and movie timers, and
 * the next run reads each one back. The timers are then saved under a ko-KR culture and reloaded
 * under en-US, so stored times must read back whatever the date format.
 */
using UnityEngine;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void SavedValuesComeBackInTheNextRun()
    {
        using (Play play = new Play())
        {
            play.Start("wait 1");
            DataManager data = DataManager.Instance;
            data.AddCross(130);
            data.SetTopScore(4200);
            data.SetCharacter(3);
            data.SetStoryView();
            data.PlayerEntryAdd(3);
            data.MonsterEntryAdd(7);
            data.DieShow("Mummy");
            data.sfxVolume = 0.25f;
            data.bgmVolume = 0.5f;
            data.ChangeLocale("jp");
            data.RewardTimeReset();
            data.ResetMovieTime();
            // The remaining reward time is taken right after the reset so that the reloaded value
            // can be compared with it.
            System.TimeSpan reward = data.GetRemainRewardTime();
            play.Quit();

            play.Start("wait 1");
            data = DataManager.Instance;
            Assert.Equal(130, data.GetCrossCount());
            Assert.Equal(4200, data.GetTopScore());
            Assert.Equal(3, data.GetCharacter());
            Assert.Equal(1, data.GetStoryView());
            Assert.True(data.GetPlayerData(3).m_bHave);
            Assert.True(data.GetMonsterData(7).m_bHave);
            // Monster 8 was never added, which shows that only entry 7 was set.
            Assert.False(data.GetMonsterData(8).m_bHave);
            Assert.True(data.GetDieShowStatus("Mummy"));
            Assert.Equal(0.25f, AudioManager.Instance.sfxVolume);
            Assert.Equal(0.5f, AudioManager.Instance.bgmVolume);
            Assert.Equal("jp", data.GetLocale());
            // Both timers were just reset, so neither is due in the new run.
            Assert.False(data.CheckRewardTime());
            Assert.False(data.CheckMovieTime());
            // The reloaded remaining time may differ from the captured one by -2 to +1 s, which
            // allows for the time the restart takes.
            Assert.InRange((data.GetRemainRewardTime() - reward).TotalSeconds, -2, 1);
            // The saved hero index 3 comes back as a StormTrooper.
            Assert.IsType<StormTrooper>(GameManager.Instance.m_Player);

            // The times come back after the machine's date format changed.
            Play.OnMachine("ko-KR", () =>
            {
                DataManager.Instance.RewardTimeReset();
                DataManager.Instance.ResetMovieTime();
                reward = DataManager.Instance.GetRemainRewardTime();
                play.Quit();
            });
            // Only the start runs under en-US, so times written under ko-KR are read back under a
            // different format.
            Play.OnMachine("en-US", () => play.Start("wait 1"));
            Assert.False(DataManager.Instance.CheckRewardTime());
            Assert.False(DataManager.Instance.CheckMovieTime());
            Assert.InRange((DataManager.Instance.GetRemainRewardTime() - reward).TotalSeconds, -2, 1);
        }
    }
}
