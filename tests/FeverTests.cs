/*
 * Spawns ten Ghost_b in a column above the hero and lets its idle shooting kill them. The fever
 * gauge is expected to fill by 0.1 per kill, and the tenth kill starts fever in both GameManager
 * and Player and brings a Ghost_Boss. The boss is then hit until it dies, and fever is expected to
 * end about a second later, with the hero's cooldown going back from 0.3 to 0.7.
 */
using UnityEngine;
using Xunit;

public class FeverTests
{
    [Fact]
    public void HitsFillTheGaugeAndTheBossBringsFever()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5");
            play.Quiet();
            GameManager game = play.Game;
            Player hero = game.m_Player;
            Ghost_b[] targets = new Ghost_b[10];
            for (int i = 0; i < targets.Length; i++)
                targets[i] = play.Spawn<Ghost_b>(new Vector3(0, -3 + 1.2f * i, 1));
            Play.Until(() => !targets[8].m_Alive, 10, () => { });
            // Nine kills give 0.9, checked to 3 decimals, which is still below the fever
            // threshold.
            Assert.Equal(0.9f, game.m_FeverUI.m_Foreground.fillAmount, 3);
            Assert.False(game.m_bFever);

            Play.Until(() => !targets[9].m_Alive, 2, () => { });
            Assert.True(game.m_bFever && hero.m_bFever);
            Assert.Equal(1f, game.m_FeverUI.m_Foreground.fillAmount, 3);
            Ghost_Boss boss = Object.FindObjectOfType<Ghost_Boss>();
            Assert.True(boss.m_Alive);
            Assert.Contains(boss.gameObject, game.m_MonsterList);
            Assert.Equal(0.3f, hero.m_DefaultReaminFire);
            // During fever a monster does not kill the hero.
            play.Spawn<Ghost_b>(hero.transform.position);
            play.Do("wait 0.5");
            Assert.True(hero.GetAlive());

            // The boss is hit only while it is not invincible. The 30 s limit leaves room for its
            // several lives.
            Play.Until(() => !boss.m_Alive, 30, () =>
            {
                if (!boss.m_invincible)
                    Play.Hit(boss);
            });
            // Hits during the boss's life raise no second fever.
            Assert.Equal(100, game.m_Fever);
            play.Do("wait 1.1");
            // After 1.1 s the boss has gone back to its pool, inactive.
            Assert.False(boss.gameObject.activeSelf);
            Assert.False(game.m_bFever || hero.m_bFever);
            Assert.Equal(0f, game.m_FeverUI.m_Foreground.fillAmount);
            Assert.Equal(0.7f, hero.m_DefaultReaminFire);
        }
    }
}
