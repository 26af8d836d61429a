using UnityEngine;
using Xunit;

public class HeroTests
{
    [Fact]
    public void J3_TheHeroMovesWithinTheEdgesAndShootsWhenIdle()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            Player hero = play.Game.m_Player;
            play.Do("key RightArrow 1");
            Assert.Equal(10f, hero.transform.position.x, 0);
            Assert.True(hero.transform.localScale.x < 0);
            play.Do("key RightArrow 2");
            Assert.Equal(17.5f, hero.transform.position.x, 3);
            play.Do("key LeftArrow 0.5");
            Assert.Equal(12.5f, hero.transform.position.x, 0);
            Assert.True(hero.transform.localScale.x > 0);
            Ghost_b target = play.Spawn<Ghost_b>(new Vector3(12.5f, 0, 1));
            play.Do("wait 2");
            Assert.False(target.m_Alive);
            Assert.Equal(50, play.Game.m_Score);
            Assert.Contains("Sister", play.Sounds());
        }
    }
}
