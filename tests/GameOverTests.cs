/*
 * Each test starts a run, ends it with play.Die, and checks the game-over screen and its buttons.
 * The tests cover the death picture, the scream chosen by hero, the leaderboard, the free gift and
 * its growing wait, the video reward, the 100-cross exorcism draw, and the buttons that change
 * scene. Prefs are kept in the file play.Prefs and survive Quit and Start, which several tests
 * check by restarting and reading back crosses and unlocks.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void AMonsterEndsTheRunWithItsDeathPicture()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            GameManager game = play.Game;
            // After Die the hero is dead and the game-over UI is up at once. The death picture
            // stays hidden until a second later.
            play.Die();
            Assert.False(game.m_Player.GetAlive());
            Assert.True(game.m_UIGameOver.activeSelf);
            Assert.Contains("WilhelmScream_female", play.Sounds());
            Assert.False(game.m_DieScr.gameObject.activeSelf);
            play.Do("wait 1\nshow\nclick GameManager ShowLeaderBoard");
            Assert.Contains("Image DieSCR: Sprite/DieSCR/Ghost_b", play.Output);
            // Only the Social stub's TopScore board holds a score, and it is 0 because nothing was
            // killed. The stub prints each board's scores largest first.
            Assert.Contains("leaderboard TopScore: 0", play.Output);
            // On a first death the free gift is due and the movie is offered. The gacha button is
            // off because 0 crosses is below the 100 a draw costs.
            Assert.True(game.m_RewardButton.gameObject.activeSelf);
            Assert.False(game.m_GachaButton.gameObject.activeSelf);
            Assert.True(game.m_MovieButton.gameObject.activeSelf);
            Assert.False(game.m_CountCheck.gameObject.activeSelf);
            // Quit and Start begin a fresh session, so the unlock of Ghost_b is read back from
            // saved prefs.
            play.Quit();
            play.Start("wait 0.1");
            Assert.True(DataManager.Instance.GetDieShowStatus("Ghost_b"));
        }
    }

    [Fact]
    public void AMaleHeroScreamsAnotherScream()
    {
        using (Play play = new Play())
        {
            // SetCharacter 1 is clicked before GameScene loads, so the run uses hero 1.
            play.Start("wait 0.1\nclick DataManager SetCharacter 1\nscene GameScene\nwait 0.5");
            play.Die();
            Assert.Contains("WilhelmScream", play.Sounds());
            // The male name is a prefix of the female one, so both a Contains and a DoesNotContain
            // check are needed.
            Assert.DoesNotContain("WilhelmScream_female", play.Sounds());
        }
    }

    [Fact]
    public void TheFreeGiftPaysAndThenWaits()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            GameManager game = play.Game;
            RewardManager reward = game.m_RewardManager;
            play.Die();
            play.Do("click GameManager RewardButton");
            int crosses = DataManager.Instance.GetCrossCount();
            // A free gift pays a random amount from 50 to 150.
            Assert.InRange(crosses, 50, 150);
            Assert.Equal(crosses.ToString(), game.m_UICross.text);
            // The prefs file stores an int entry as "i", the key, a tab and the value. The test at
            // 336 writes string entries with "s" in the same layout.
            Assert.Contains("i CROSS\t" + crosses, File.ReadAllText(play.Prefs));
            Assert.True(reward.m_Panel.activeSelf);
            // The text stays empty until the panel reveals it, about a second later.
            Assert.Equal(string.Empty, reward.m_Text.text);
            Assert.False(game.m_RewardButton.gameObject.activeSelf);
            Assert.Equal("Free gift in 2 min", game.m_UINextRewardTime.text);
            play.Do("wait 1.1");
            Assert.Equal(crosses + " crosses received!", reward.m_Text.text);
            // Exactly one of the two buttons shows. Gacha shows when the gift alone reaches 100,
            // enough for one draw; otherwise the back button shows.
            Assert.Equal(crosses >= 100, reward.m_GachaButton.gameObject.activeSelf);
            Assert.Equal(crosses < 100, reward.m_RewardBackButton.gameObject.activeSelf);
            play.Do("click RewardManager CloseReward");
            Assert.False(reward.m_Panel.activeSelf);
            // Two minutes less about 1.1 s leaves 1 min 58 s. It is expected as "1 min", so the
            // minutes are cut down, not rounded.
            Assert.Equal("Free gift in 1 min", game.m_UINextRewardTime.text);
            // A gift that is not due yet gives nothing.
            play.Do("click GameManager RewardButton");
            Assert.Equal(crosses, DataManager.Instance.GetCrossCount());
        }
    }

    [Fact]
    public void EachGiftWaitsLongerUpToSixHours()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1");
            // Each reset moves one step along this ladder of waits. Once the wait reaches 6 h, it
            // stays there.
            string[] waits = { " 2 min", " 5 min", " 10 min", " 30 min", " 1 h", " 2 h", " 4 h", " 6 h", " 6 h" };
            foreach (string wait in waits)
            {
                Assert.Equal("Free gift in" + wait, DataManager.Instance.RewardTimeReset());
                TimeSpan remain = DataManager.Instance.GetRemainRewardTime();
                int amount = int.Parse(wait.Split(' ')[1]);
                // The number is taken from the text and turned into minutes for hours. For " 1 h"
                // the remaining time must lie between 59.9 and 60 minutes.
                Assert.InRange(remain.TotalMinutes, (wait.EndsWith("h") ? 60 * amount : amount) - 0.1, wait.EndsWith("h") ? 60 * amount : amount);
            }
        }
    }

    [Fact]
    public void TheRemainingTimeShowsInHoursAndMinutes()
    {
        using (Play play = new Play())
        {
            foreach (int seconds in new[] { 30, 125 * 60 + 30 })
            {
                // Writes the prefs before Start, with the next gift due the given number of
                // seconds from now. DateTime's default ToString is used, so the game must parse it
                // in the same culture.
                File.WriteAllText(play.Prefs, "i CheckCount\t3\ns CheckTime\t" + DateTime.Now.AddSeconds(seconds) + "\n");
                play.Start("wait 0.5");
                play.Die();
                // 30 s left shows the "almost ready" text. 125.5 minutes shows hours and whole
                // minutes, "2 h 5 min".
                Assert.Equal(seconds == 30 ? "Your free gift is almost ready" : "Free gift in2 h 5 min", play.Game.m_UINextRewardTime.text);
                Assert.False(play.Game.m_RewardButton.gameObject.activeSelf);
            }
        }
    }

    [Fact]
    public void AVideoPaysTwentyAndHidesTheMovieButton()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Die();
            Assert.True(play.Game.m_MovieButton.gameObject.activeSelf);
            play.Do("click GameManager ShowAD");
            Assert.Equal(20, DataManager.Instance.GetCrossCount());
            Assert.Equal("20", play.Game.m_UICross.text);
            Assert.Equal("Video reward: 20", play.Game.m_ShowAD.text);
            Assert.True(play.Game.m_ShowAD.gameObject.activeSelf);
            Assert.False(play.Game.m_MovieButton.gameObject.activeSelf);
            // MovieTime is stored about five minutes ahead. Until then CheckMovieTime reports
            // false and the movie button stays hidden.
            Assert.False(DataManager.Instance.CheckMovieTime());
            Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("MovieTime")) - DateTime.Now).TotalMinutes, 4.9, 5);
        }
    }

    [Fact]
    public void TheExorcismSpendsAHundredAndUnlocks()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            GameManager game = play.Game;
            GachaProcess gacha = game.m_Gacha;
            play.Die();
            // With fewer than 100 crosses the draw does not open.
            play.Do("click GameManager GachaButton");
            Assert.False(gacha.gameObject.activeSelf);

            // 250 crosses covers a draw of 100 and leaves 150, still enough for the gacha button
            // later.
            DataManager.Instance.AddCross(250);
            play.Do("click GameManager GachaButton");
            Assert.True(gacha.gameObject.activeSelf);
            Assert.Equal("250", gacha.m_Cross.text);
            Assert.False(AudioManager.Instance.GetComponent<AudioSource>().isPlaying);
            play.Do("click GachaProcess ExorcismButton\nwait 7");
            Assert.Equal(250, DataManager.Instance.GetCrossCount());
            play.Do("wait 1");
            // The 100 crosses are taken between 7 s and 8 s after the exorcism starts, not when it
            // is clicked.
            Assert.Equal(150, DataManager.Instance.GetCrossCount());
            // The line printed for the draw holds one digit for the kind (0 for a hero, otherwise
            // a monster) and then the drawn index.
            Match drawn = Regex.Match(play.Output, "뽑기완료: (\\d) - (\\d+)");
            int index = int.Parse(drawn.Groups[2].Value);
            if (drawn.Groups[1].Value == "0")
                Assert.True(DataManager.Instance.GetPlayerData(index).m_bHave);
            else
                Assert.True(DataManager.Instance.GetMonsterData(index).m_bHave);
            play.Do("wait 2\nshow");
            Assert.Matches("Image ResultImage: Sprite/Portrait/\\w+", play.Output);
            Assert.Contains(gacha.m_Text.text, new[] { "A new hero joins you!", "A new monster is loose!" });
            Assert.True(gacha.m_BackButton.gameObject.activeSelf);
            play.Do("click GachaProcess BackButton");
            Assert.False(gacha.gameObject.activeSelf);
            Assert.Equal("150", game.m_UICross.text);
            Assert.True(game.m_GachaButton.gameObject.activeSelf);
            // After a restart, both the spent crosses and the unlock are read back from prefs.
            play.Quit();
            play.Start("wait 0.1");
            Assert.Equal(150, DataManager.Instance.GetCrossCount());
            Assert.True(drawn.Groups[1].Value == "0" ? DataManager.Instance.GetPlayerData(index).m_bHave : DataManager.Instance.GetMonsterData(index).m_bHave);
        }
    }

    [Fact]
    public void TheButtonsLeadToTheOtherScenes()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Die();
            play.Do("click GameManager ReGame");
            Assert.True(play.Game.m_UIMask.gameObject.activeSelf);
            play.Do("wait 0.5");
            // The first ReGame leads to StoryScene. Only after SetStoryView is clicked does ReGame
            // reload GameScene.
            Assert.EndsWith("scene: StoryScene", play.Output.Trim());
            play.Do("click DataManager SetStoryView\nscene GameScene\nwait 0.5");
            play.Die();
            play.Do("click GameManager ReGame\nwait 0.5");
            Assert.EndsWith("scene: GameScene", play.Output.Trim());
            play.Do("wait 0.5");
            Assert.True(play.Game.m_Player.GetAlive());
            play.Do("click GameManager CharacterSelect\nwait 0.1");
            Assert.EndsWith("scene: SelectScene", play.Output.Trim());
            play.Do("scene GameScene\nwait 0.1\nclick GameManager AlbumSceneLoad\nwait 0.1");
            Assert.EndsWith("scene: AlbumScene", play.Output.Trim());
            play.Do("click AlbumSceneManager GoTitle\nwait 0.1");
            Assert.EndsWith("scene: TitleScene", play.Output.Trim());
        }
    }

    [Fact]
    public void TheLeaderboardShowsThePostedScores()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            Play.Hit(play.Spawn<Ghost_b>(new Vector3(5, 0, 1)));
            play.Die();
            play.Do("click GameManager ReGame\nwait 0.5\nscene GameScene\nwait 0.5");
            play.Die();
            play.Do("click GameManager ShowLeaderBoard");
            // The first run scores 50 for one Ghost_b kill and the second scores 0. Both are
            // posted to TopScore and printed largest first.
            Assert.EndsWith("leaderboard TopScore: 50, 0", play.Output.Trim());
        }
    }
}
