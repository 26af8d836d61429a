/*
 * Checks each monster kind in a run that owns every monster, with the waves stopped. Monsters are
 * taken from ObjectPool and Init'ed as the waves do, then watched as they move, attack, take hits,
 * score and go back to their pools. Calm makes the hero harmless to them, so movement can be timed
 * without deaths. Launch places a monster, sets its velocity and gravity and waits for a turn in
 * velocity, and the tests compare the result with bounce rules. Drops and Spaced time repeated
 * drops by watching a reload timer start over. Expected speeds use the floor at y -9.75 and G in
 * sqrt(2 G h), the speed that carries a body up to height h.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MonsterTests
{
    /// <summary>
    /// The size of Unity's default 2D gravity. It is used in launch-speed checks such as sqrt(2 ×
    /// 9.81 × 17.75) ≈ 18.66.
    /// </summary>
    const float G = 9.81f;

    /// <summary>
    /// The 25 kinds the first test cycles through. Each must be an Enemy that ObjectPool can hand
    /// out.
    /// </summary>
    static readonly System.Type[] Kinds = { typeof(Ghost_b), typeof(Witch_b), typeof(Bat_b), typeof(Jack_b), typeof(Ghost), typeof(Witch), typeof(Bat), typeof(Jack), typeof(Mummy), typeof(Gargoyle), typeof(Slime), typeof(Gangsi), typeof(Mist), typeof(SantaGhost), typeof(Coffin), typeof(RingTV), typeof(VirgineGhost), typeof(kabotBat), typeof(Slimer), typeof(Dokebi), typeof(ArmorFox), typeof(Jigsaw), typeof(Scream), typeof(Werewolf), typeof(Ghost_Boss) };

    // A run that owns every monster, with the waves stopped.
    static Player Own(Play play)
    {
        play.Start("wait 0.1\nclick GameManager AllUnitOpen\nscene GameScene\nwait 0.5");
        play.Quiet();
        return play.Game.m_Player;
    }

    // From its pool, spawned as the waves do and left to its own movement.
    static T Take<T>(Direction Dir = Direction.LEFT) where T : Enemy
    {
        // The default direction is LEFT. The Dokebi and Jigsaw test passes RIGHT to start a Jigsaw
        // on the other side.
        T enemy = ObjectPool.Instance.GetGameObject<T>().GetComponent<T>();
        enemy.Init(Dir);
        return enemy;
    }

    // The hero neither dies on touch nor shoots.
    static Player Calm(Player Hero)
    {
        Hero.m_bFever = true;
        Hero.m_bMoveLock = true;
        return Hero;
    }

    static List<T> All<T>() where T : Object
    {
        // The FindObjectsOfType result is cast to T[] and copied into a list, so FindAll and Count
        // can be used on it.
        return new List<T>((T[])Object.FindObjectsOfType(typeof(T)));
    }

    static void Until(System.Func<bool> Done, float Seconds)
    {
        Play.Until(Done, Seconds, () => { });
    }

    // The distance on the screen, z aside.
    static float Apart(Component A, Component B)
    {
        // The cast to Vector2 drops z, which differs between the monsters at z 1 and what they
        // leave behind.
        return ((Vector2)(A.transform.position - B.transform.position)).magnitude;
    }

    static void Pictured(Play play, string Name)
    {
        play.Do("wait 1.1\nshow");
        Assert.Contains("Image DieSCR: Sprite/DieSCR/" + Name, play.Output);
    }

    // Each frame, notes when the reload timer starts over: a drop.
    static System.Action Drops(System.Func<float> Reload, List<float> Times)
    {
        // The first reading is taken when the callback is built. A rise in the timer after that
        // counts as a drop, and its time is recorded.
        float last = Reload();
        return () =>
        {
            if (Reload() > last)
                Times.Add(Time.time);
            last = Reload();
        };
    }

    // A second on: back in its pool, off the monster list, the score as given.
    static void Gone(Play play, Enemy Enemy, int Score)
    {
        // 1.1 s is allowed for the death to finish before the pool and list are checked.
        play.Do("wait 1.1");
        Assert.False(Enemy.gameObject.activeSelf);
        Assert.DoesNotContain(Enemy.gameObject, play.Game.m_MonsterList);
        Assert.Equal(Score, play.Game.m_Score);
    }

    // A weapon's shot, on the target.
    static Bullet Shoot(Component Target)
    {
        Bullet bullet = ObjectPool.Instance.GetGameObject<Bullet>().GetComponent<Bullet>();
        // The bullet starts 4 units under the target, so within the tests' short wait it has
        // reached and passed the target.
        bullet.Init(Target.transform.position - new Vector3(0, 4), 10);
        return bullet;
    }

    // The times come one gap apart, give or take a frame or two.
    static void Spaced(List<float> Times, float Gap)
    {
        for (int i = 1; i < Times.Count; i++)
            Assert.InRange(Times[i] - Times[i - 1], Gap - 0.02f, Gap + 0.05f);
    }

    static Vector2 Launch(Enemy Enemy, float X, float Y, Vector2 Velocity, float Gravity, System.Func<Vector2, bool> Done)
    {
        // Hold places the monster. Gravity 1 lets it fall and 0 keeps it straight. The velocity is
        // read in the frame Done first holds, within 2 s.
        Play.Hold(Enemy, new Vector3(X, Y, 1));
        Enemy._rigidbody2D.gravityScale = Gravity;
        Enemy._rigidbody2D.velocity = Velocity;
        Until(() => Done(Enemy._rigidbody2D.velocity), 2);
        return Enemy._rigidbody2D.velocity;
    }

    [Fact]
    public void EveryKindSpawnsDiesToHitsAndLeavesPlay()
    {
        using (Play play = new Play())
        {
            Own(play);
            GameManager game = play.Game;
            foreach (System.Type kind in Kinds)
            {
                // The kind is only known at run time, so the generic GetGameObject is built for it
                // by reflection.
                GameObject monster = (GameObject)typeof(ObjectPool).GetMethod("GetGameObject").MakeGenericMethod(kind).Invoke(ObjectPool.Instance, null);
                Enemy enemy = (Enemy)monster.GetComponent(kind);
                enemy.Init(Direction.LEFT);
                Assert.Contains(monster, game.m_MonsterList);
                Assert.False(monster.GetComponent<_2dxFX_DestroyedFX>().enabled, kind.Name);
                int score = game.m_Score;
                // Fever is set again each frame and the monster is hit while alive, until it
                // leaves the monster list. The 20 s covers kinds that take several hits and kinds
                // that end themselves.
                Play.Until(() => !game.m_MonsterList.Contains(monster), 20, () =>
                {
                    game.m_Player.m_bFever = true;
                    if (enemy.m_Alive)
                        Play.Hit(enemy);
                });
                Assert.False(monster.activeSelf, kind.Name);
                Assert.DoesNotContain(monster, game.m_MonsterList);
                // These give no score for a kill; RingTV can't be hit at all.
                bool scores = System.Array.IndexOf(new[] { typeof(Slime), typeof(Coffin), typeof(RingTV), typeof(Dokebi), typeof(Jigsaw) }, kind) < 0;
                Assert.True(scores == game.m_Score > score, kind.Name);
            }
            Assert.True(game.m_Player.GetAlive());
            // Back from its pool, the killed Jigsaw shows no dissolve.
            Assert.False(Take<Jigsaw>().m_DeadEffect.enabled);
        }
    }

    [Fact]
    public void ApplesCurseSlimesSlowAndCoffinsStun()
    {
        using (Play play = new Play())
        {
            Player hero = Own(play);
            Assert.False(hero.m_curseEffect.enabled);
            GameObject apple = ObjectPool.Instance.GetGameObject<Apple>();
            // The apple starts at (0, -5), above the hero at (0, -9), and falls onto it.
            apple.GetComponent<Apple>().Init(new Vector2(0, -5));
            play.Do("wait 0.5");
            Assert.True(hero.m_bCurse && hero.m_curseEffect.enabled);
            Assert.Equal(new Color(0, 1, 0), hero.GetComponent<SpriteRenderer>().color);
            Assert.Contains("Poisoned_apple", play.Sounds());
            Assert.False(apple.activeSelf);
            // Cursed, the steering is reversed for 3 s of input.
            play.Do("key RightArrow 1");
            // Cursed, one second of RightArrow moves the hero to x -10.
            Assert.Equal(-10f, hero.transform.position.x, 0);
            // 2.1 s more of input takes the total past 3 s, so the curse and its green tint are
            // gone.
            play.Do("key RightArrow 2.1");
            Assert.False(hero.m_bCurse || hero.m_curseEffect.enabled);
            Assert.Equal(new Color(1, 1, 1), hero.GetComponent<SpriteRenderer>().color);

            float x = hero.transform.position.x;
            play.Spawn<Slime>(hero.transform.position + new Vector3(0.5f, 0, 1));
            play.Do("wait 0.1");
            Assert.True(hero.m_bSlow && hero.m_SlimeEffect.gameObject.activeSelf);
            Assert.Contains("Slime", play.Sounds());
            play.Do("key RightArrow 1");
            // Slowed, one second of input moves 6 units instead of 10.
            Assert.Equal(x + 6, hero.transform.position.x, 0);
            play.Do("key RightArrow 2.1\nwait 1.1");
            Assert.False(hero.m_bSlow || hero.m_SlimeEffect.gameObject.activeSelf);

            Coffin coffin = play.Spawn<Coffin>(hero.transform.position + new Vector3(4, 0, 1));
            // m_Dir is set to LEFT so the coffin, 4 units to the right, charges the hero.
            coffin.m_Dir = Direction.LEFT;
            Play.Until(() => hero.m_bStun, 4, () => { });
            Assert.False(coffin.m_Alive);
            Assert.True(hero.GetAlive());
            Assert.True(hero.m_StunEffect.gameObject.activeSelf);
            Assert.Equal(hero.transform.position.y + 4, hero.m_StunEffect.transform.position.y);
            x = hero.transform.position.x;
            play.Do("key RightArrow 0.5");
            // Stunned, 0.5 s of input does not move the hero.
            Assert.Equal(x, hero.transform.position.x);
            play.Do("wait 0.6\nkey RightArrow 0.5");
            Assert.False(hero.m_bStun || hero.m_StunEffect.gameObject.activeSelf);
            // Under 1.1 s after the check the stun has ended. Half a second of input then moves it
            // more than 4 units.
            Assert.True(hero.transform.position.x > x + 4);

            // Slowed again after the effect faded out, it shows in full.
            play.Spawn<Slime>(hero.transform.position + new Vector3(0.5f, 0, 1));
            play.Do("wait 0.1");
            Assert.Equal(1f, hero.m_SlimeEffect.GetComponent<SpriteRenderer>().color.a);
        }
    }

    [Fact]
    public void BouncersAimAtTheirStartHeightAndTurnAtWallsAndCeiling()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Jack jack = Take<Jack>();
            Jack_b jackB = Take<Jack_b>();
            Enemy[] bouncers = { Take<Ghost_b>(), Take<Ghost>(), jack, jackB };
            // Ghost_b and Ghost aim at height 8, and the Jacks at their own startY.
            float[] heights = { 8, 8, jack.startY, jackB.startY };
            for (int i = 0; i < bouncers.Length; i++)
            {
                Enemy e = bouncers[i];
                // The floor (at y -9.75) sends it up at sqrt(2 g drop), to reach startY.
                Vector2 v = Launch(e, -8, -8, new Vector2(-3, -5), 1, u => u.y > 0);
                Assert.Equal(-5f, v.x, 3);
                // For height 8 this is sqrt(2 × 9.81 × 17.75) ≈ 18.66. Two decimals are checked.
                Assert.Equal(Mathf.Sqrt(2 * G * (heights[i] + 9.75f)), v.y, 2);
                // A wall sends it back at velX 5; the ceiling sends it down at 1 or more.
                Assert.Equal(new Vector2(-5, 2), Launch(e, 16.5f, 0, new Vector2(8, 2), 0, u => u.x < 0));
                Assert.Equal(new Vector2(5, -2), Launch(e, -16.5f, 0, new Vector2(-8, -2), 0, u => u.x > 0));
                // The ceiling turns y from 6 to -6, and x becomes -5 along its travel.
                Assert.Equal(new Vector2(-5, -6), Launch(e, 8, 8.5f, new Vector2(-3, 6), 0, u => u.y < 0));
                // A rise of 0.5 comes down at 1, not 0.5.
                Assert.Equal(new Vector2(5, -1), Launch(e, 8, 9.2f, new Vector2(3, 0.5f), 0, u => u.y < 0));
            }
        }
    }

    [Fact]
    public void AGhostSplitsInTwoDownToTheSmallest()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            // The children are checked at sizes MID and then SMALL. Each time, the first child
            // becomes the next parent.
            Ghost parent = play.Spawn<Ghost>(new Vector3(8, 2, 1));
            foreach (TypeSize size in new[] { TypeSize.MID, TypeSize.SMALL })
            {
                Play.Hit(parent);
                List<Ghost> children = All<Ghost>().FindAll(g => g.m_Alive && g.GetTypeSize() == size);
                Assert.Equal(2, children.Count);
                float scale = size == TypeSize.MID ? 0.75f : 0.5f;
                foreach (Ghost child in children)
                {
                    Assert.Equal(new Vector3(scale, scale, 1), child.transform.localScale);
                    // Both children start where the parent was hit, scaled 0.75 and then 0.5.
                    Assert.Equal(parent.transform.position, child.transform.position);
                }
                // Opposite ways.
                Assert.True(children[0]._rigidbody2D.velocity.x * children[1]._rigidbody2D.velocity.x < 0);
                parent = children[0];
            }
            int ghosts = All<Ghost>().Count;
            Play.Hit(parent);
            // Hitting a SMALL ghost brings no new ghost, so the count stays the same.
            Assert.Equal(ghosts, All<Ghost>().Count);
        }
    }

    [Fact]
    public void AJackLeavesAFallingFireThatBurnsTheHero()
    {
        using (Play play = new Play())
        {
            Player hero = Own(play);
            // 0.6 s right puts the hero at about x 6. The Jack is spawned straight above it, at y
            // 0.
            play.Do("key RightArrow 0.6");
            Jack jack = play.Spawn<Jack>(new Vector3(hero.transform.position.x, 0, 1));
            Play.Hit(jack);
            Fire fire = Object.FindObjectOfType<Fire>();
            Assert.Equal((Vector2)jack.transform.position, (Vector2)fire.transform.position);
            play.Do("wait 0.5");
            // Half a second after the death the fire is near y -3, to one decimal.
            Assert.Equal(-3f, fire.transform.position.y, 1);
            // Its bottom meets the hero's top (-7.5) 7/6 s after the death.
            play.Do("wait 0.6");
            // At 1.1 s the fire has not reached the hero; at 1.2 s, past 7/6 ≈ 1.167 s, it has.
            Assert.True(hero.GetAlive());
            play.Do("wait 0.1");
            Assert.False(hero.GetAlive());
            Pictured(play, "Jack");
        }
    }

    [Fact]
    public void AGangsiStandsTwoSecondsAfterEachLanding()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Gangsi gangsi = Take<Gangsi>();
            Rigidbody2D body = gangsi._rigidbody2D;
            gangsi.transform.position = new Vector3(-8, -8, 1);
            body.velocity = new Vector2(-3, -2);
            for (int landing = 0; landing < 2; landing++)
            {
                float side = 0;
                // The sign of the x velocity is stored every frame until the Gangsi lands, so side
                // holds the way it came.
                Play.Until(() => gangsi.m_Status == GansiStatus.WAIT, 5, () => side = System.Math.Sign(body.velocity.x));
                Assert.Equal("wait", gangsi.m_animator.currentState);
                Vector3 landed = gangsi.transform.position;
                float at = Time.time;
                play.Do("wait 2");
                Assert.Equal(landed, gangsi.transform.position);
                // 0.15 s later it jumps on the way it came, aiming at startY 2.
                Until(() => body.velocity.y > 0, 0.3f);
                // It stands 2 s and jumps about 0.15 s later, so between 2.14 s and 2.17 s after
                // landing.
                Assert.InRange(Time.time - at, 2.14f, 2.17f);
                Assert.Equal(5 * side, body.velocity.x, 3);
                // From the floor to startY 2 is 11.75 units: sqrt(2 × 9.81 × 11.75) ≈ 15.18.
                Assert.Equal(Mathf.Sqrt(2 * G * 11.75f), body.velocity.y, 3);
            }
            // Dropped back onto the floor while it stands, it jumps on the spot.
            Until(() => gangsi.m_Status == GansiStatus.WAIT, 5);
            // Lifted half a unit while standing, it falls back onto the floor and jumps straight
            // up, with x 0.
            gangsi.transform.position += new Vector3(0, 0.5f);
            Until(() => body.velocity.y > 0, 3);
            Assert.Equal(0f, body.velocity.x);
            // Killed while it stands, it is not launched again.
            Until(() => gangsi.m_Status == GansiStatus.WAIT, 5);
            // Killed at 1.5 s of standing, before the jump at about 2.15 s. 0.9 s later it is
            // still in "wait" with no velocity.
            play.Do("wait 1.5");
            Play.Hit(gangsi);
            play.Do("wait 0.9");
            Assert.Equal("wait", gangsi.m_animator.currentState);
            Assert.Equal(Vector2.zero, body.velocity);
        }
    }

    [Fact]
    public void ASlimerGainsLifeOnBouncesAndLosesItToHits()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Slimer slimer = Take<Slimer>();
            Rigidbody2D body = slimer._rigidbody2D;
            // Each floor bounce adds 1 HP up to 3: 2, then 3, then 3 again.
            foreach (int hp in new[] { 2, 3, 3 })
            {
                slimer.transform.position = new Vector3(-8, -8, 1);
                body.velocity = new Vector2(-3, -2);
                Until(() => body.velocity.y > 0, 1);
                Assert.Equal(hp, slimer.m_HP);
            }
            // A hit that leaves it alive turns it back, upwards.
            foreach (int hp in new[] { 2, 1 })
            {
                body.velocity = new Vector2(4, -3);
                Play.Hit(slimer);
                Assert.True(slimer.m_Alive);
                Assert.Equal(hp, slimer.m_HP);
                // The whole velocity is reversed, so (4, -3) becomes (-4, 3).
                Assert.Equal(new Vector2(-4, 3), body.velocity);
            }
            Assert.Equal(0, play.Game.m_Score);
            Play.Hit(slimer);
            Assert.False(slimer.m_Alive);
            // Only the killing hit scores, 100.
            Gone(play, slimer, 100);
        }
    }

    [Fact]
    public void BatsArePushedOnceGrowInAndReflectOffWhatTheyHit()
    {
        using (Play play = new Play())
        {
            Player hero = Calm(Own(play));
            Enemy[] bats = { Take<Bat>(), Take<Bat_b>(), Take<kabotBat>() };
            // The expected size of each bat's first push: 8, 8 and 10.
            float[] pushes = { 8, 8, 10 };
            Vector3[] from = new Vector3[3];
            for (int i = 0; i < 3; i++)
                from[i] = bats[i].transform.position;
            // The push is made within 0.1 s of the spawn. The velocity is read in the first frame
            // it is nonzero.
            Until(() => bats[0]._rigidbody2D.velocity != Vector2.zero, 0.1f);
            for (int i = 0; i < 3; i++)
            {
                // Less a step of gravity: at the hero, or (Bat_b) at a point of y -10.
                Vector2 push = bats[i]._rigidbody2D.velocity - Physics2D.gravity * 0.02f;
                if (i == 1)
                    Assert.InRange(from[1].x + push.x / push.y * (-10 - from[1].y), -15.01f, 15.01f);
                Vector2 aim = i == 1 ? push.normalized : (Vector2)(hero.transform.position - from[i]).normalized;
                // The push must match the aim times its size to 0.001. Bats other than Bat_b aim
                // at the hero.
                Assert.InRange((aim * pushes[i] - push).magnitude, 0, 0.001f);
            }
            // Scale y starts at 0.1, reads 0 after 0.15 s, 0.5 half a second later, then 0.9 and
            // stays 0.9.
            foreach (float scale in new[] { 0.1f, 0f, 0.5f, 0.9f, 0.9f })
            {
                foreach (Enemy bat in bats)
                    Assert.Equal(scale, bat.transform.localScale.y, 3);
                play.Do(scale == 0.1f ? "wait 0.15" : scale == 0 ? "wait 0.5" : "wait 0.4");
            }
            foreach (Enemy bat in bats)
            {
                // A contact (a speed turns round whole) mirrors the velocity it had.
                Rigidbody2D body = bat._rigidbody2D;
                Vector2 last = body.velocity;
                // A component counts as turned when it has nearly the opposite value of the frame
                // before and had a size over 1.
                System.Func<float, float, bool> turns = (now, was) => Mathf.Abs(now + was) < 0.5f && Mathf.Abs(was) > 1;
                System.Func<bool> turned = () => turns(body.velocity.x, last.x) || turns(body.velocity.y, last.y);
                Play.Until(turned, 3, () => last = body.velocity);
                Assert.True(turned());
                // Vel_in is read by its field name through reflection.
                Vector2 vin = (Vector2)bat.GetType().GetField("Vel_in").GetValue(bat);
                // Beyond y ±9 the contact was the floor or ceiling, so the normal is up. Otherwise
                // it was a wall, with normal right.
                Vector2 normal = Mathf.Abs(bat.transform.position.y) > 9 ? Vector2.up : Vector2.right;
                Assert.Equal((Vector2)Vector3.Reflect(vin, normal), body.velocity);
            }
        }
    }

    [Fact]
    public void FlyersCrossTheirLaneDroppingApplesAndLeaveWithoutScore()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Witch witch = Take<Witch>();
            Witch_b witchB = Take<Witch_b>();
            Enemy[] flyers = { witch, witchB, Take<ArmorFox>(), Take<SantaGhost>(), Take<Scream>(), Take<Gargoyle>() };
            float[] speeds = { 10, 5, 10, 5, 10, 10 };
            float[] gone = new float[6];
            foreach (Enemy flyer in flyers)
            {
                Assert.Equal(16f, flyer.transform.position.x);
                // Flyers enter at x 16 in one of three lanes. ArmorFox always enters at y -3.
                Assert.Contains(flyer.transform.position.y, flyer is ArmorFox ? new[] { -3f } : new[] { 7f, 3f, -2f });
            }
            float start = Time.time;
            // Each list starts with the start time, so Spaced also checks the gap to the first
            // drop.
            List<float> apples = new List<float> { start }, applesB = new List<float> { start };
            System.Action drop = Drops(() => witch.m_fReloadTime, apples), dropB = Drops(() => witchB.m_fReloadTime, applesB);
            Play.Frames(7, () =>
            {
                drop();
                dropB();
                for (int i = 0; i < 6; i++)
                    gone[i] = gone[i] == 0 && !flyers[i].gameObject.activeSelf ? Time.time : gone[i];
                // In the frame of the first drop, an Apple must sit at the witch, within 0.01.
                if (apples.Count == 2 && apples[1] == Time.time)
                    Assert.Contains(All<Apple>(), a => Apart(a, witch) < 0.01f);
                if (applesB.Count == 2 && applesB[1] == Time.time)
                    Assert.Contains(All<Apple_b>(), a => Apart(a, witchB) < 0.01f);
            });
            // 32 units at their speed, then out of the list with no score.
            for (int i = 0; i < 6; i++)
                Assert.InRange(gone[i] - start, 32 / speeds[i], 32 / speeds[i] + 0.05f);
            Assert.Empty(play.Game.m_MonsterList);
            Assert.Equal(0, play.Game.m_Score);
            // An Apple every 0.7 s, an Apple_b every 3 s.
            Assert.Equal(5, apples.Count);
            Assert.Equal(3, applesB.Count);
            Spaced(apples, 0.7f);
            Spaced(applesB, 3);
        }
    }

    [Fact]
    public void AGargoyleBlocksTheFirstHitAndFallsToTheFourth()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Gargoyle gargoyle = Take<Gargoyle>();
            play.Do("wait 0.5");
            Play.Hit(gargoyle);
            Assert.Equal(ChaseStatus.BLOCK, gargoyle.m_Status);
            Vector3 blocked = gargoyle.transform.position;
            play.Do("wait 0.4");
            // Blocking, it holds still.
            Assert.Equal(blocked, gargoyle.transform.position);
            // Shrunk in 0.5 s, it flies on.
            play.Do("wait 0.2");
            Assert.Equal(new Vector3(0.7f, 0.7f, 1), gargoyle.m_Model.transform.localScale);
            Assert.Equal(ChaseStatus.CHASING, gargoyle.m_Status);
            Assert.True(gargoyle.transform.position.x < blocked.x);
            Play.Hit(gargoyle);
            Play.Hit(gargoyle);
            // The second and third hits leave it alive and give no score.
            Assert.True(gargoyle.m_Alive);
            Assert.Equal(0, play.Game.m_Score);
            Play.Hit(gargoyle);
            Assert.False(gargoyle.m_Alive);
            Gone(play, gargoyle, 100);
        }
    }

    [Fact]
    public void ASantaGhostLeavesAMimicThatChargesAndExpires()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            SantaGhost santa = Take<SantaGhost>();
            play.Do("wait 0.3");
            Play.Hit(santa);
            Mimic mimic = Object.FindObjectOfType<Mimic>();
            // The Mimic starts where the SantaGhost died.
            Assert.Equal((Vector2)santa.transform.position, (Vector2)mimic.transform.position);
            Until(() => mimic.m_Status == ChaseStatus.CHASING, 3);
            float landed = Time.time;
            // Towards the hero's side (left of it), 0.5 s after landing.
            Until(() => mimic._rigidbody2D.velocity.x != 0, 1);
            Assert.InRange(Time.time - landed, 0.5f, 0.55f);
            // The Mimic charges at 8 towards the hero, who is to the left of it.
            Assert.Equal(-8f, mimic._rigidbody2D.velocity.x, 3);
            Until(() => !mimic.m_Alive, 2);
            // It expires 2 s after landing and scores 50.
            Assert.InRange(Time.time - landed, 1.98f, 2.02f);
            Gone(play, mimic, 50);
        }
    }

    [Fact]
    public void AScreamDropsBombsWhoseBlastKillsTheHero()
    {
        using (Play play = new Play())
        {
            Player hero = Own(play);
            hero.m_bMoveLock = true;
            Scream scream = Take<Scream>();
            List<float> drops = new List<float>();
            float start = Time.time;
            System.Action drop = Drops(() => scream.m_fReloadTime, drops);
            Play.Until(() => drops.Count > 0, 2, drop);
            Bomb bomb = Object.FindObjectOfType<Bomb>();
            Assert.InRange(Apart(bomb, scream), 0, 0.01f);
            // The hero stands within reach of where it lands and lights its fuse.
            hero.transform.position = new Vector3(bomb.transform.position.x + 2, -9, 0);
            Play.Until(() => bomb.Animator.currentState == "bomb_fire", 3, drop);
            float lit = Time.time;
            play.Do("wait 0.25");
            Assert.Equal(EnemyAmmoType.FIRE, bomb.GetAmmoType());
            // A quarter second after being lit, the bomb is of type FIRE and its collider is still
            // off.
            Assert.False(bomb.colider.enabled);
            Play.Until(() => !hero.GetAlive(), 2, drop);
            // The blast kills the hero 1.78 s to 1.83 s after the bomb was lit, with the collider
            // back on.
            Assert.InRange(Time.time - lit, 1.78f, 1.83f);
            Assert.True(bomb.colider.enabled);
            Pictured(play, "Scream");
            // The first after 0.5 to 1.5 s, then one every 1.5 s.
            Assert.InRange(drops[0] - start, 0.5f, 1.52f);
            Spaced(drops, 1.5f);
        }
    }

    [Fact]
    public void AMistWavesAcrossAndLeavesAPassingMist()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Mist mist = Take<Mist>();
            float start = Time.time;
            play.Do("wait 0.1");
            // Over two frames, y follows 2 + 7 sin(time) within 0.15.
            Play.Frames(2, () => Assert.Equal(2 + 7 * Mathf.Sin(Time.time), mist.transform.position.y, 0.15));
            // x falls from 16 at 3 units a second.
            Assert.Equal(16 - 3 * (Time.time - start), mist.transform.position.x, 0.1);
            Play.Hit(mist);
            MistObject cloud = Object.FindObjectOfType<MistObject>();
            SpriteRenderer sprite = cloud.GetComponent<SpriteRenderer>();
            Assert.Equal((Vector2)mist.transform.position, (Vector2)cloud.transform.position);
            // It fades in over 0.5 s; 2 s after it came it fades out over 0.5 s, then goes back
            // to its pool.
            play.Do("wait 0.25");
            // A quarter second in, half through its 0.5 s fade-in, alpha is about 0.5.
            Assert.Equal(0.5f, sprite.color.a, 1);
            play.Do("wait 1.65");
            Assert.Equal(1f, sprite.color.a);
            play.Do("wait 0.35");
            // At 2.25 s it is half through its fade-out, and by 2.5 s it is back in its pool.
            Assert.Equal(0.5f, sprite.color.a, 1);
            play.Do("wait 0.25");
            Assert.False(cloud.gameObject.activeSelf);
        }
    }

    [Fact]
    public void GroundMonstersRiseAndEndThemselvesWithoutScore()
    {
        using (Play play = new Play())
        {
            Calm(Own(play));
            Mummy mummy = Take<Mummy>();
            Coffin coffin = Take<Coffin>();
            float start = Time.time;
            Assert.Equal(-9.5f, mummy.transform.position.y);
            // The coffin charges the hero's side, from afar.
            int side = coffin.m_Dir == Direction.LEFT ? -1 : 1;
            // side is -1 for LEFT, so a LEFT coffin starts at x 15 and heads left towards the
            // hero.
            coffin.transform.position = new Vector3(-15 * side, -9, 1);
            play.Do("wait 1.5");
            Assert.Equal("stand", coffin.m_animator.currentState);
            // At 1.5 s it still stands, with its collider off.
            Assert.False(coffin.m_colider.enabled);
            Until(() => coffin.m_Status == ChaseStatus.CHASING, 1);
            float charge = Time.time;
            Assert.Equal("attack", coffin.m_animator.currentState);
            Assert.True(coffin.m_colider.enabled);
            play.Do("wait 0.1");
            // The charge is at 8 towards its side, with the collider on.
            Assert.Equal(8f * side, coffin._rigidbody2D.velocity.x, 3);
            Until(() => !coffin.m_Alive, 2);
            // It ends itself about 1.5 s after the charge begins.
            Assert.InRange(Time.time - charge, 1.48f, 1.53f);
            // The mummy dissolves over 1 s from 3 s on.
            Assert.Equal(Time.time - start - 3, mummy.m_DeadEffect.Destroyed, 0.05);
            // Both leave with the score still at 0.
            Gone(play, mummy, 0);
            Gone(play, coffin, 0);
        }
    }

    [Fact]
    public void ASlimeSlidesAtTheHeroAndIsNoTargetForWeapons()
    {
        using (Play play = new Play())
        {
            Own(play).m_bMoveLock = true;
            Slime slime = Take<Slime>();
            int side = slime.m_Dir == Direction.LEFT ? -1 : 1;
            // Placed 10 units out, on the side opposite to where it heads, at y 5, so it falls
            // before sliding.
            slime.transform.position = new Vector3(-10 * side, 5, 1);
            // A bullet passes through it.
            Bullet bullet = Shoot(slime);
            play.Do("wait 0.1");
            Assert.True(slime.m_Alive && bullet.gameObject.activeSelf);
            Until(() => slime.m_Status == ChaseStatus.CHASING, 3);
            float landed = Time.time;
            Until(() => slime._rigidbody2D.velocity.x != 0, 1);
            // It slides 0.79 s to 0.83 s after landing.
            Assert.InRange(Time.time - landed, 0.79f, 0.83f);
            Assert.Equal(6f * side, slime._rigidbody2D.velocity.x, 3);
            Until(() => !slime.m_Alive, 2);
            // The slime ends itself 2 s after landing.
            Assert.InRange(Time.time - landed, 1.98f, 2.02f);
            Gone(play, slime, 0);

            // Killed with under a second to live, it dissolves once.
            slime = Take<Slime>();
            slime.transform.position = new Vector3(-10 * side, 5, 1);
            Until(() => slime.m_Status == ChaseStatus.CHASING, 3);
            // Killed 1.5 s after landing, with 0.5 s of its life left.
            play.Do("wait 1.5");
            Play.Hit(slime);
            float dissolved = 0;
            Play.Frames(0.9f, () =>
            {
                // Over 0.9 s the dissolve value only grows and never starts over.
                Assert.True(slime.m_DeadEffect.Destroyed >= dissolved);
                dissolved = slime.m_DeadEffect.Destroyed;
            });
        }
    }

    [Fact]
    public void AWerewolfZigZagsDownThenChasesTheHero()
    {
        using (Play play = new Play())
        {
            Player hero = Calm(Own(play));
            Werewolf wolf = Take<Werewolf>();
            // Its first target is the far wall at y 4.
            Assert.Equal(new Vector3(wolf.transform.position.x > 0 ? -16 : 16, 4, 0), wolf.m_NextTargetPos);
            // At a side wall above y 0 it heads for the other side, 4 lower.
            int turns = 0;
            Vector3 target = wolf.m_NextTargetPos;
            Play.Until(() => wolf.m_Status == ChaseStatus.CHASING, 8, () =>
            {
                Vector3 at = wolf.transform.position;
                if (wolf.m_NextTargetPos != target)
                {
                    turns++;
                    // Each new target is the other wall, 4 lower than where it turned.
                    Assert.Equal(new Vector3(at.x > 0 ? -16 : 16, at.y - 4, 0), wolf.m_NextTargetPos);
                }
                target = wolf.m_NextTargetPos;
            });
            // Only one turn happens above y 0 before it becomes a chaser.
            Assert.Equal(1, turns);
            // At the next one, below y 0, it turns into a chaser.
            Assert.InRange(wolf.transform.position.y, -4, 0);
            Assert.Equal("transform", wolf.m_animator.currentState);
            Assert.Equal(hero.transform.position, wolf.m_NextTargetPos);
            Until(() => wolf.m_Status == ChaseStatus.CHASEEND, 3);
            Assert.Equal("attack", wolf.m_animator.currentState);
            // Its charge ends 7.5 to 8 units from the hero.
            Assert.InRange(Vector3.Distance(wolf.transform.position, hero.transform.position), 7.5f, 8);
            // Its next collision (the floor) kills it, without score.
            Until(() => !wolf.m_Alive, 3);
            // It dies at the floor, y -9.75.
            Assert.Equal(-9.75f, wolf.transform.position.y, 2);
            Gone(play, wolf, 0);
        }
    }

    [Fact]
    public void DokebiAndJigsawThrowAtTheHeroFromASide()
    {
        // Each direction runs its own Play: LEFT takes a Dokebi and RIGHT a Jigsaw.
        foreach (Direction dir in new[] { Direction.LEFT, Direction.RIGHT })
        {
            using (Play play = new Play())
            {
                Player hero = Own(play);
                bool dokebi = dir == Direction.LEFT;
                Enemy thrower = dokebi ? (Enemy)Take<Dokebi>(dir) : Take<Jigsaw>(dir);
                float x = dokebi ? -16.1f : 16.1f;
                Assert.Equal(new Vector3(x, 6, 1), thrower.transform.position);
                play.Do("wait 1.9");
                // At 1.9 s nothing has been thrown yet.
                Assert.Empty(All<EnemyAmmo>());
                // Its attack ends at 2 s: it throws at the hero, backs out 2 and leaves.
                play.Do("wait 0.2");
                Assert.False(thrower.m_Alive);
                Vector2 v = All<EnemyAmmo>()[0].GetComponent<Rigidbody2D>().velocity;
                Vector2 aim = ((Vector2)(hero.transform.position - new Vector3(x, 6))).normalized;
                // The throw points from the start point to the hero, within 0.001.
                Assert.InRange((v.normalized - aim).magnitude, 0, 0.001f);
                // A Dokebi throws at 8. A Jigsaw throws at 8 or 12.
                Assert.Contains(System.Math.Round(v.magnitude, 2), dokebi ? new[] { 8.0 } : new[] { 8.0, 12.0 });
                play.Do("wait 0.5");
                // Half a second after the throw it has moved 2 units further out.
                Assert.Equal(x + (dokebi ? -2 : 2), thrower.transform.position.x, 2);
                Gone(play, thrower, 0);
                // The throw kills the hero within 3 s, and the thrower is shown as the death
                // picture.
                Until(() => !hero.GetAlive(), 3);
                Pictured(play, dokebi ? "Dokebi" : "Jigsaw");
            }
        }
    }

    [Fact]
    public void ARingTVBringsASadakoThatDropsOnTheHero()
    {
        using (Play play = new Play())
        {
            Player hero = Own(play);
            hero.m_bMoveLock = true;
            RingTV tv = Take<RingTV>();
            Vector3 at = tv.transform.position;
            // The hero is placed under the TV, on the floor.
            hero.transform.position = new Vector3(at.x, -9, 0);
            // A bullet passes through it.
            Bullet bullet = Shoot(tv);
            play.Do("wait 0.1");
            Assert.True(tv.gameObject.activeSelf && bullet.gameObject.activeSelf);
            // No Sadako yet at 0.1 s. One is there by 1.05 s, in "regen" at the TV's spot.
            Assert.Empty(All<Sadako>());
            play.Do("wait 0.95");
            Sadako sadako = Object.FindObjectOfType<Sadako>();
            Assert.Equal((Vector2)at, (Vector2)sadako.transform.position);
            Assert.Equal("regen", sadako.m_animator.currentState);
            play.Do("wait 0.9");
            Assert.Equal(at.y, sadako.transform.position.y);
            // 1 s on, its regen ends: it drops from 1 lower, and the TV leaves.
            play.Do("wait 0.1");
            Assert.Equal("drop", sadako.m_animator.currentState);
            // It starts its drop 1 to 1.1 units below the TV, and the TV begins to dissolve.
            Assert.InRange(at.y - sadako.transform.position.y, 1, 1.1f);
            Assert.True(tv.m_DeadEffect.Destroyed > 0);
            Until(() => !hero.GetAlive(), 3);
            Until(() => !sadako.m_Alive, 1);
            // The Sadako dies at the floor, y -9.75, and the TV is gone.
            Assert.Equal(-9.75f, sadako.transform.position.y, 2);
            Assert.False(tv.gameObject.activeSelf);
            Pictured(play, "Sadako");
            Gone(play, sadako, 0);
        }
    }

    [Fact]
    public void AVirgineGhostChargesTheHeroAndDiesOnItsFirstCollision()
    {
        using (Play play = new Play())
        {
            Player hero = Calm(Own(play));
            VirgineGhost ghost = Take<VirgineGhost>();
            Vector3 aim = (hero.transform.position - ghost.transform.position).normalized;
            // Its z rotation points it at the hero: the atan2 of the aim, in degrees.
            Assert.Equal(Mathf.Atan2(aim.y, aim.x) * Mathf.Rad2Deg, ghost.transform.eulerAngles.z, 3);
            play.Do("wait 0.1");
            // By 0.1 s it moves at 12 along that aim.
            Assert.InRange(((Vector2)(aim * 12) - ghost._rigidbody2D.velocity).magnitude, 0, 0.001f);
            Until(() => !ghost.m_Alive, 3);
            // Its first collision is the floor at y -9.75. There it dies, with no score.
            Assert.Equal(-9.75f, ghost.transform.position.y, 2);
            Gone(play, ghost, 0);
        }
    }
}
