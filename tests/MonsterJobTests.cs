using System;
using UnityEngine;
using Xunit;

public class MonsterJobTests
{
    static readonly Type[] Kinds = { typeof(Ghost_b), typeof(Witch_b), typeof(Bat_b), typeof(Jack_b), typeof(Ghost), typeof(Witch), typeof(Bat), typeof(Jack), typeof(Mummy), typeof(Gargoyle), typeof(Slime), typeof(Gangsi), typeof(Mist), typeof(SantaGhost), typeof(Coffin), typeof(RingTV), typeof(VirgineGhost), typeof(kabotBat), typeof(Slimer), typeof(Dokebi), typeof(ArmorFox), typeof(Jigsaw), typeof(Scream), typeof(Werewolf), typeof(Ghost_Boss) };

    [Fact]
    public void J4_EveryKindSpawnsDiesToHitsAndLeavesPlay()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1\nclick GameManager AllUnitOpen\nscene GameScene\nwait 0.5");
            play.Quiet();
            GameManager game = play.Game;
            foreach (Type kind in Kinds)
            {
                GameObject monster = (GameObject)typeof(ObjectPool).GetMethod("GetGameObject").MakeGenericMethod(kind).Invoke(ObjectPool.Instance, null);
                Enemy enemy = (Enemy)monster.GetComponent(kind);
                enemy.Init(Direction.LEFT);
                Assert.Contains(monster, game.m_MonsterList);
                int score = game.m_Score;
                Play.Until(() => !game.m_MonsterList.Contains(monster), 20, () =>
                {
                    game.m_Player.m_bFever = true;
                    if (enemy.m_Alive)
                        Play.Hit(enemy);
                });
                Assert.False(monster.activeSelf, kind.Name);
                Assert.DoesNotContain(monster, game.m_MonsterList);
                // These give no score for a kill; RingTV can't be hit at all.
                bool scores = Array.IndexOf(new[] { typeof(Slime), typeof(Coffin), typeof(RingTV), typeof(Dokebi), typeof(Jigsaw) }, kind) < 0;
                Assert.True(scores == game.m_Score > score, kind.Name);
            }
            Assert.True(game.m_Player.GetAlive());
        }
    }

    [Fact]
    public void J8_ApplesCurseSlimesSlowAndCoffinsStun()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1\nclick GameManager AllUnitOpen\nscene GameScene\nwait 0.5");
            play.Quiet();
            Player hero = play.Game.m_Player;
            GameObject apple = ObjectPool.Instance.GetGameObject<Apple>();
            apple.GetComponent<Apple>().Init(new Vector2(0, -5));
            play.Do("wait 0.5");
            Assert.True(hero.m_bCurse && hero.m_curseEffect.enabled);
            Assert.Equal(new Color(0, 1, 0), hero.GetComponent<SpriteRenderer>().color);
            Assert.Contains("Poisoned_apple", play.Sounds());
            Assert.False(apple.activeSelf);
            // Cursed, the steering is reversed for 3 s of input.
            play.Do("key RightArrow 1");
            Assert.Equal(-10f, hero.transform.position.x, 0);
            play.Do("key RightArrow 2.1");
            Assert.False(hero.m_bCurse || hero.m_curseEffect.enabled);
            Assert.Equal(new Color(1, 1, 1), hero.GetComponent<SpriteRenderer>().color);

            float x = hero.transform.position.x;
            play.Spawn<Slime>(hero.transform.position + new Vector3(0.5f, 0, 1));
            play.Do("wait 0.1");
            Assert.True(hero.m_bSlow && hero.m_SlimeEffect.gameObject.activeSelf);
            Assert.Contains("Slime", play.Sounds());
            play.Do("key RightArrow 1");
            Assert.Equal(x + 6, hero.transform.position.x, 0);
            play.Do("key RightArrow 2.1\nwait 1.1");
            Assert.False(hero.m_bSlow || hero.m_SlimeEffect.gameObject.activeSelf);

            Coffin coffin = play.Spawn<Coffin>(hero.transform.position + new Vector3(4, 0, 1));
            coffin.m_Dir = Direction.LEFT;
            Play.Until(() => hero.m_bStun, 4, () => { });
            Assert.False(coffin.m_Alive);
            Assert.True(hero.GetAlive());
            Assert.True(hero.m_StunEffect.gameObject.activeSelf);
            Assert.Equal(hero.transform.position.y + 4, hero.m_StunEffect.transform.position.y);
            x = hero.transform.position.x;
            play.Do("key RightArrow 0.5");
            Assert.Equal(x, hero.transform.position.x);
            play.Do("wait 0.6\nkey RightArrow 0.5");
            Assert.False(hero.m_bStun || hero.m_StunEffect.gameObject.activeSelf);
            Assert.True(hero.transform.position.x > x + 4);
        }
    }
}
