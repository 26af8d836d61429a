/*
 * Drives whole game runs through a Play session and checks what each run leaves in the
 * GameManager, the object pool, the audio and the UI. Each test starts the game with a script of
 * waits and clicks. Any Do call after Start acts on the same running game. The tests cover the
 * opening state with a saved hero, how levels fill and pay a bonus, cross pickup and its saved
 * count, and kill scoring with its floating text. Every Play sits in a using block, so it is
 * disposed when the test ends.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    [Fact]
    public void ARunStartsWithTheSavedHero()
    {
        using (Play play = new Play())
        {
            // The first script saves hero index 6, and the run checked below must spawn that hero
            // as a Leo at (0, -9, 0).
            play.Start("wait 0.1\nclick DataManager SetCharacter 6");
            play.Start("wait 0.2");
            GameManager game = play.Game;
            Assert.IsType<Leo>(game.m_Player);
            Assert.Equal(new Vector3(0, -9, 0), game.m_Player.transform.position);
            Assert.True(ObjectPool.Instance.objectpools.ContainsKey("FootBall"));
            AudioSource bgm = AudioManager.Instance.GetComponent<AudioSource>();
            // The music and the background are each matched against a set of allowed names, so the
            // test passes whichever one the run picks.
            Assert.Contains(bgm.clip.name, new[] { "creepy", "Tales" });
            Assert.True(bgm.isPlaying && bgm.loop);
            Assert.Equal("Score: 0", game.m_UIScore.text);
            Assert.Equal("Best: 0", game.m_UITopScore.text);
            Assert.Equal("0", game.m_UICross.text);
            Assert.Contains(game.m_Background.sprite.name, new[] { "Sprite/background", "Sprite/Background2", "Sprite/Background3" });
            Assert.True(game.m_UIMask.gameObject.activeSelf);
            // The mask is still up at 0.2 s and gone after a further 1.5 s.
            play.Do("wait 1.5");
            Assert.False(game.m_UIMask.gameObject.activeSelf);
            Assert.Contains("MonsterRegen:", play.Output);
        }
    }

    [Fact]
    public void LevelsQueueMonstersAndPayABonus()
    {
        using (Play play = new Play())
        {
            play.Start("wait 1.5");
            GameManager game = play.Game;
            // Monsters pass through the hero during fever, so the waves run on.
            game.m_Player.m_bFever = true;
            Assert.Equal("Level 1", game.m_UILevelText.text);
            // Level 1 holds 10 monsters in all, counting both the queue still to spawn and those
            // on screen; level 2 raises the total to 12.
            Assert.Equal(10, game.m_MonsterRegenList.Count + game.m_MonsterList.Count);
            int most = 0;
            // Over 8 frames the on-screen count peaks between 1 and 4, so monsters leave the queue
            // a few at a time.
            Play.Frames(8, () => most = System.Math.Max(most, game.m_MonsterList.Count));
            Assert.InRange(most, 1, 4);
            Assert.False(game.m_TutorialPanel.activeSelf);

            int before = 0;
            // The kill step repeats up to 60 times. before keeps the score taken right after the
            // kills, so the check below isolates the bonus: 500 from kills must become 1500.
            Play.Until(() => game.m_iLevel == 2, 60, () =>
            {
                play.KillAll();
                before = game.m_Score;
            });
            Assert.Equal(2, game.m_iLevel);
            Assert.Equal(before + 1000, game.m_Score);
            Assert.Equal("Level clear! Bonus +1000", game.m_UILevelUP.text);
            Assert.Equal(12, game.m_MonsterRegenList.Count + game.m_MonsterList.Count);

            Play.Until(() => game.m_iLevel == 3, 90, play.KillAll);
            Assert.Equal(3, game.m_iLevel);
            Assert.Equal("Level 3", game.m_UILevelText.text);
            Assert.True(game.m_AngryText.gameObject.activeSelf);
            Assert.Equal("The ghosts are getting angry!", game.m_AngryText.text);
            Assert.Equal(0.5f, AudioManager.Instance.bgmVolume, 3);
            // It slides in over 2 s, stays 1 s and slides out over 2 s.
            play.Do("wait 5.1");
            // The 5.1 s wait covers 2 + 1 + 2 = 5 s with 0.1 s to spare, so the warning is gone
            // and the volume is back from 0.5 to 1.
            Assert.False(game.m_AngryText.gameObject.activeSelf);
            Assert.Equal(1f, AudioManager.Instance.bgmVolume, 3);
            Assert.False(game.m_UILevelUP.gameObject.activeSelf);
        }
    }

    [Fact]
    public void ACrossThatTouchesTheHeroIsCounted()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            GameObject caught = ObjectPool.Instance.GetGameObject<Cross>();
            // The cross at x 0 falls on the hero's start column; the one at x 10 misses it.
            caught.GetComponent<Cross>().Init(new Vector2(0, -4));
            GameObject missed = ObjectPool.Instance.GetGameObject<Cross>();
            missed.GetComponent<Cross>().Init(new Vector2(10, -4));
            play.Do("wait 3");
            Assert.Equal(1, DataManager.Instance.GetCrossCount());
            Assert.Equal("1", play.Game.m_UICross.text);
            Assert.Contains("Cross", play.Sounds());
            Assert.False(caught.activeSelf);
            // A cross that falls out of view goes back to its pool.
            Assert.False(missed.activeSelf);
            // The saved count appears in the prefs file as a tab-separated entry.
            Assert.Contains("i CROSS\t1", File.ReadAllText(play.Prefs));
        }
    }

    [Fact]
    public void AKillRaisesTheScoreWithAFloatingText()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            // One Ghost_b kill is worth 50, and with a best score of 0 the best rises to match.
            Play.Hit(play.Spawn<Ghost_b>(new Vector3(5, 0, 1)));
            Assert.Equal("Score: 50", play.Game.m_UIScore.text);
            Assert.Equal("Best: 50", play.Game.m_UITopScore.text);
            Text floating = GameObject.Find("DamageText(Clone)").GetComponent<Text>();
            Assert.Equal("+50", floating.text);
            Assert.Equal("ScoreScrollArea", floating.transform.parent.name);
            float y = floating.rectTransform.anchoredPosition.y;
            play.Do("wait 2");
            // Over 2 s the text rises more than 100 units and fades to alpha 0. By 3.1 s it is
            // destroyed, and Unity's overloaded == then reports it as null.
            Assert.True(floating.rectTransform.anchoredPosition.y > y + 100);
            Assert.Equal(0f, floating.color.a, 3);
            play.Do("wait 1.1");
            Assert.True(floating == null);
            Assert.Contains("i TOPSCORE\t50", File.ReadAllText(play.Prefs));
        }
    }
}
