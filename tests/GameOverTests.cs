using UnityEngine;
using Xunit;

public class GameOverTests
{
    [Fact]
    public void J9_AMonsterEndsTheRunWithItsDeathPicture()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            GameManager game = play.Game;
            play.Spawn<Ghost_b>(new Vector3(0, -9, 1));
            play.Do("wait 0.1");
            Assert.False(game.m_Player.GetAlive());
            Assert.True(game.m_UIGameOver.activeSelf);
            Assert.Contains("WilhelmScream_female", play.Sounds());
            Assert.False(game.m_DieScr.gameObject.activeSelf);
            play.Do("wait 1\nshow\nclick GameManager ShowLeaderBoard");
            Assert.Contains("Image DieSCR: Sprite/DieSCR/Ghost_b", play.Output);
            Assert.Contains("leaderboard TopScore: 0", play.Output);
            Assert.True(game.m_RewardButton.gameObject.activeSelf);
            Assert.False(game.m_GachaButton.gameObject.activeSelf);
            Assert.True(game.m_MovieButton.gameObject.activeSelf);
            Assert.False(game.m_CountCheck.gameObject.activeSelf);
            play.Quit();
            play.Start("wait 0.1");
            Assert.True(DataManager.Instance.GetDieShowStatus("Ghost_b"));
        }
    }
}
