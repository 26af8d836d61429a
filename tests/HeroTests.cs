/*
 * Starts runs with a chosen hero and checks what the player code does. It checks steering by keys
 * and by touching either screen half at 10 units a second, the screen edge at 17.5, and idle
 * shooting. Per hero it checks the weapon sound and the facing while attacking. It also checks
 * hero-specific states: hero 2's skeleton, hero 8's throw and tiredness, hero 9's smoke, hero 11's
 * area, and hero 4's saber. The helpers start a run with one hero, count sounds heard, and assert
 * the fever cooldown and whether the run goes on or has ended.
 */
using UnityEngine;
using Xunit;

public class HeroTests
{
    [Fact]
    public void TheHeroMovesWithinTheEdgesAndShootsWhenIdle()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            Player hero = play.Game.m_Player;
            play.Do("key RightArrow 1");
            // One second right at 10 units a second from x 0 gives x 10. Facing right is expected
            // as a negative localScale.x.
            Assert.Equal(10f, hero.transform.position.x, 0);
            Assert.True(hero.transform.localScale.x < 0);
            play.Do("key RightArrow 2");
            // Two more seconds would reach x 30, but the hero stops at the edge at 17.5.
            Assert.Equal(17.5f, hero.transform.position.x, 3);
            play.Do("key LeftArrow 0.5");
            // Half a second left from 17.5 gives 12.5. Facing left turns the scale positive again.
            Assert.Equal(12.5f, hero.transform.position.x, 0);
            Assert.True(hero.transform.localScale.x > 0);
            // A target right above the hero dies to idle shots within 2 s and gives 50 points.
            Ghost_b target = play.Spawn<Ghost_b>(new Vector3(12.5f, 0, 1));
            play.Do("wait 2");
            Assert.False(target.m_Alive);
            Assert.Equal(50, play.Game.m_Score);
            Assert.Contains("Sister", play.Sounds());
        }
    }

    [Fact]
    public void AFingerOnEitherHalfOfTheScreenSteersTheHero()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            Player hero = play.Game.m_Player;
            // A finger at x 1100, on the right half, held for 1 s moves the hero 10 units. A
            // finger at x 100, on the left half, brings it back.
            play.Do("touch 1100 360 1");
            Assert.Equal(10f, hero.transform.position.x, 3);
            Assert.Equal(Direction.RIGHT, hero.m_Direction);
            play.Do("touch 100 360 1");
            Assert.Equal(0f, hero.transform.position.x, 3);
            // A tap steps in the frame the finger is down and in the frame it is lifted.
            play.Do("tap 1000 360");
            // Two frames of 1/60 s at 10 units a second give 2 × 10 / 60 ≈ 0.333.
            Assert.Equal(2 * 10f / 60, hero.transform.position.x, 3);
            play.Do("tap 200 360");
            Assert.Equal(0f, hero.transform.position.x, 3);
            Assert.Equal(Direction.LEFT, hero.m_Direction);
        }
    }

    /// <summary>
    /// A run with hero Index, alone.
    /// </summary>
    static Player StartHero(Play Play, int Index)
    {
        // The character is set before the scene command, so GameScene starts with that hero. Quiet
        // keeps waves from adding monsters.
        Play.Start("wait 0.1\nclick DataManager SetCharacter " + Index + "\nscene GameScene\nwait 0.5");
        Play.Quiet();
        return Play.Game.m_Player;
    }

    static int Heard(Play Play, string Sound)
    {
        // Counts every play of a sound, so a test can tell how many attacks were made.
        return Play.Sounds().FindAll(s => s == Sound).Count;
    }

    /// <summary>
    /// Fever sets a 0.5 cooldown at once, and its end sets After at once.
    /// </summary>
    static void AssertFeverCooldown(Player Hero, float After)
    {
        // Both the default and the running cooldown are set at once, not only at the next attack.
        Hero.OnFeverStart();
        Assert.Equal(0.5f, Hero.m_DefaultReaminFire);
        Assert.Equal(0.5f, Hero.m_RemainFire);
        Hero.OnFeverEnd();
        Assert.Equal(After, Hero.m_DefaultReaminFire);
        Assert.Equal(After, Hero.m_RemainFire);
    }

    static void AssertRunGoesOn(Play Play)
    {
        Assert.True(Play.Game.m_Player.GetAlive());
        Assert.False(Play.Game.m_UIGameOver.activeSelf);
    }

    static void AssertRunEnded(Play Play)
    {
        Assert.False(Play.Game.m_Player.GetAlive());
        Assert.True(Play.Game.m_UIGameOver.activeSelf);
    }

    // Side-facing heroes (x < 0) keep facing LEFT; the others face CENTER when they attack.
    [Theory]
    [InlineData(1, 0f, -3f, "shotgun_Harry")]
    [InlineData(2, 0f, 0f, "Oldman")]
    [InlineData(3, 0f, 0f, "Laser_Blasts")]
    [InlineData(4, 0f, -5.5f, "Lightsaber")]
    [InlineData(5, -4f, -3.2f, "Basketballer")]
    [InlineData(6, -5f, -5.8f, "bazooka")]
    [InlineData(7, -3.5f, -9f, "499")]
    [InlineData(8, 0f, 0f, "MissKim")]
    [InlineData(9, 0f, 0f, "Kunoichi")]
    [InlineData(10, -8f, -7.5f, "Mr_Lee")]
    [InlineData(11, -3f, -6f, "FemaleRocker")]
    public void EachHeroLeftIdleKillsATargetWithItsOwnWeapon(int Index, float X, float Y, string Sound)
    {
        using (Play play = new Play())
        {
            // Each row's target sits where that hero's weapon reaches while idle. A negative X
            // marks a side-facing hero.
            Player hero = StartHero(play, Index);
            Ghost_b target = play.Spawn<Ghost_b>(new Vector3(X, Y, 1));
            Play.Until(() => !target.m_Alive, 3, () => { });
            Assert.False(target.m_Alive);
            Assert.Equal(50, play.Game.m_Score);
            Assert.Contains(Sound, play.Sounds());
            Assert.Equal(X < 0 ? Direction.LEFT : Direction.CENTER, hero.m_Direction);
            // The hero never moves and stays at its start, (0, -9, 0).
            Assert.Equal(new Vector3(0, -9, 0), hero.transform.position);
            AssertRunGoesOn(play);
        }
    }

    [Theory]
    [InlineData(5, 4f, -3.2f)]
    [InlineData(6, 5f, -5.8f)]
    [InlineData(7, 3.5f, -9f)]
    [InlineData(10, 8f, -7.5f)]
    public void ASideFacingHeroThatSteppedRightAttacksToTheRight(int Index, float X, float Y)
    {
        using (Play play = new Play())
        {
            Player hero = StartHero(play, Index);
            // A tenth of a second right turns the hero to face RIGHT. The target is then placed
            // the mirror distance to the right of its new position.
            play.Do("key RightArrow 0.1");
            Assert.Equal(Direction.RIGHT, hero.m_Direction);
            Ghost_b target = play.Spawn<Ghost_b>(new Vector3(hero.transform.position.x + X, Y, 1));
            Play.Until(() => !target.m_Alive, 3, () => { });
            Assert.False(target.m_Alive);
            Assert.Equal(Direction.RIGHT, hero.m_Direction);
        }
    }

    [Fact]
    public void ArtherBecomesASkeletonAtTheFirstHitAndIgnoresHitsWhileInvincible()
    {
        using (Play play = new Play())
        {
            // Hero 2's first hit does not end the run. It slows the hero to 4, sets a 0.8 cooldown
            // and restarts the running cooldown.
            Player hero = StartHero(play, 2);
            play.Die();
            AssertRunGoesOn(play);
            Assert.Equal(4f, hero.m_speed);
            Assert.Equal(0.8f, hero.m_DefaultReaminFire);
            Assert.InRange(hero.m_RemainFire, 0.7f, 0.8f);
            // A second hit at once is ignored.
            play.Die();
            AssertRunGoesOn(play);
            play.Do("key LeftArrow 0.25");
            Assert.Equal(-2f, hero.transform.position.x, 3);
            Assert.Equal("skleton_walk", hero.animator.currentState);
            play.Do("wait 0.4");
            // This hit comes 0.65 s after the first and is still ignored. The one 0.4 s later ends
            // the run, so the protection ends between 0.65 s and 1.05 s.
            play.Die();
            AssertRunGoesOn(play);
            play.Do("wait 0.4");
            play.Die();
            AssertRunEnded(play);
        }
    }

    [Fact]
    public void HJThrowsAtDoAttackRestartsTheCooldownAtAttackEndAndMovingCancels()
    {
        using (Play play = new Play())
        {
            Player hero = StartHero(play, 8);
            // True only in the first tenth of a second of an attack swing, used to line the test
            // up with the start of a swing.
            System.Func<bool> swingStarts = () => hero.animator.currentState == "attack" && hero.animator.currentTime < 0.1f;
            Play.Until(swingStarts, 2, () => { });
            play.Do("wait 0.2");
            Assert.Empty(Object.FindObjectsOfType(typeof(HJAttack)));
            Assert.Equal(0, Heard(play, "MissKim"));
            play.Do("wait 0.15");
            // The throw happens between 0.2 s and 0.35 s into the swing. One HJAttack and one
            // sound appear together.
            Assert.Single(Object.FindObjectsOfType(typeof(HJAttack)));
            Assert.Equal(1, Heard(play, "MissKim"));
            Assert.True(hero.m_RemainFire <= 0);
            play.Do("wait 0.3");
            // At the end of the attack the 1.5 s cooldown is restarted. So 0.3 s later it reads
            // between 1.4 and 1.5.
            Assert.InRange(hero.m_RemainFire, 1.4f, 1.5f);

            Play.Until(swingStarts, 2, () => { });
            play.Do("key LeftArrow 0.1");
            Assert.Equal("normal_walk", hero.animator.currentState);
            play.Do("wait 0.5");
            Assert.Equal(1, Heard(play, "MissKim"));
            // Moving cuts the swing with no throw. The cooldown counts from then: 1.5 − 0.6 s ≈
            // 0.9, in the range 0.8 to 1.
            Assert.InRange(hero.m_RemainFire, 0.8f, 1f);
        }
    }

    [Fact]
    public void HJTiresAtTheFirstHitDiesAtALaterOneAndFeverCooldownFollowsTheStage()
    {
        using (Play play = new Play())
        {
            Player hero = StartHero(play, 8);
            AssertFeverCooldown(hero, 1.5f);

            // The first hit tires hero 8: speed 2, a 3 s cooldown restarted, and a tired walk.
            play.Die();
            AssertRunGoesOn(play);
            Assert.Equal(2f, hero.m_speed);
            Assert.Equal(3f, hero.m_DefaultReaminFire);
            Assert.InRange(hero.m_RemainFire, 2.8f, 3f);
            Assert.Equal("tired_walk", hero.animator.currentState);
            play.Die();
            AssertRunGoesOn(play);
            // Tired, the end of fever restores the tired stage's 3 rather than 1.5.
            AssertFeverCooldown(hero, 3f);

            // Once the protection after the first hit has passed, a hit kills.
            play.Do("wait 1.2");
            play.Die();
            AssertRunEnded(play);
        }
    }

    [Fact]
    public void KunoichSmokesAfterTenAttacksWhichLocksMovingAndThenAbsorbsOneHit()
    {
        using (Play play = new Play())
        {
            Player hero = StartHero(play, 9);
            // Ten attacks lead to smoke, and each one played a Kunoichi sound. The 20 s limit
            // covers ten cooldowns.
            Play.Until(() => hero.animator.currentState == "smoke_start", 20, () => { });
            Assert.Equal("smoke_start", hero.animator.currentState);
            Assert.Equal(10, Heard(play, "Kunoichi"));
            // The tenth attack has ended: its cooldown is restarted.
            Assert.InRange(hero.m_RemainFire, 0.9f, 1f);
            Assert.True(hero.m_bMoveLock);
            play.Do("key LeftArrow 0.3");
            // Moving is locked at the start of the smoke, so 0.3 s of input leaves x at 0.
            Assert.Equal(0f, hero.transform.position.x);
            play.Do("wait 0.3");
            play.Do("key LeftArrow 0.2");
            // Once the lock is off, 0.2 s of input moves the hero 2.8 units left, walking in
            // smoke.
            Assert.Equal(-2.8f, hero.transform.position.x, 3);
            Assert.Equal("smoke_walk", hero.animator.currentState);

            // The smoke takes the hit: the run goes on and the walk loses its smoke.
            play.Die();
            AssertRunGoesOn(play);
            Assert.Equal("walk", hero.animator.currentState);
            play.Do("wait 0.6");
            // A hit 0.6 s later is still ignored. The one 0.4 s after that ends the run.
            play.Die();
            AssertRunGoesOn(play);
            play.Do("wait 0.4");
            play.Die();
            AssertRunEnded(play);
        }
    }

    [Fact]
    public void RockerAreaStaysOnWhileIdleAndMovingTurnsItOffForTheCooldown()
    {
        using (Play play = new Play())
        {
            Rocker hero = (Rocker)StartHero(play, 11);
            play.Do("wait 0.3");
            // The attack area is on 0.3 s into an idle run and stays on. After 2.3 s only one
            // sound has played.
            Assert.True(hero.m_Attack.activeSelf);
            play.Do("wait 2");
            Assert.True(hero.m_Attack.activeSelf);
            Assert.Equal(1, Heard(play, "FemaleRocker"));
            Ghost_b first = play.Spawn<Ghost_b>(new Vector3(3, -5, 1));
            play.Do("wait 0.1");
            Assert.False(first.m_Alive);

            // A step turns the area off. It stays off for 1.2 s and leaves the second ghost alive,
            // and is back by 1.6 s.
            play.Do("key RightArrow 0.1");
            Assert.False(hero.m_Attack.activeSelf);
            Ghost_b second = play.Spawn<Ghost_b>(new Vector3(3, -5, 1));
            play.Do("wait 1.2");
            Assert.False(hero.m_Attack.activeSelf);
            Assert.True(second.m_Alive);
            play.Do("wait 0.4");
            Assert.True(hero.m_Attack.activeSelf);
            Assert.False(second.m_Alive);
            Assert.Equal(2, Heard(play, "FemaleRocker"));
        }
    }

    [Fact]
    public void DarthVaderSaberIsOutOnlyForTheHalfSecondSwingAndFeverShortensTheCooldown()
    {
        using (Play play = new Play())
        {
            DarthVader hero = (DarthVader)StartHero(play, 4);
            GameObject saber = hero.m_Saber.gameObject;
            // Waits for the saber to go off and then come back, so timing starts at the beginning
            // of a swing.
            Play.Until(() => !saber.activeSelf, 1, () => { });
            Play.Until(() => saber.activeSelf, 1, () => { });
            play.Do("wait 0.4");
            Assert.True(saber.activeSelf);
            play.Do("wait 0.2");
            // The saber is out at 0.4 s and gone at 0.6 s, about a half-second swing. It is still
            // off at 0.9 s and out again by 1.1 s.
            Assert.False(saber.activeSelf);
            play.Do("wait 0.3");
            Assert.False(saber.activeSelf);
            play.Do("wait 0.2");
            Assert.True(saber.activeSelf);

            AssertFeverCooldown(hero, 1f);
        }
    }
}
