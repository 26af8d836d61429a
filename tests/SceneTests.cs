/*
 * Checks scene-level behaviour beyond the main run. The select screen must show owned and locked
 * entries with store prices. The reload marker must follow the hero on screen, and the death
 * background animation must loop. The album camera must slide and the select camera must zoom to
 * fit every entry. Each scene is opened by a scene command, and its objects are found by name
 * after the switch.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheSelectScreenShowsOwnedEntriesAndPrices()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1\nscene SelectScene\nwait 0.1");
            CharSelectManager select = GameObject.Find("CharSelectManager").GetComponent<CharSelectManager>();
            Assert.Equal(12, select.m_Characters.Length);
            Assert.Equal(20, select.m_Enemies.Length);
            // Owned entries are white and locked ones black: hero 0 and monster 3 are owned here,
            // while hero 5 and monster 4 are not.
            Assert.Equal(new Color(1, 1, 1), select.m_Characters[0].color);
            Assert.Equal(new Color(0, 0, 0), select.m_Characters[5].color);
            Assert.Equal(new Color(1, 1, 1), select.m_Enemies[3].color);
            Assert.Equal(new Color(0, 0, 0), select.m_Enemies[4].color);
            // A price set by product name fills hero 5's price text. Buying inapp_0005 turns the
            // entry white and clears the price.
            DataManager.Instance.ProductPriceSet("Air (ghost hunter)", "$0.99");
            Assert.Equal("$0.99", select.m_CharacterPrices[5].text);
            play.Do("click DataManager ProductEntryAdd inapp_0005");
            Assert.Equal(new Color(1, 1, 1), select.m_Characters[5].color);
            Assert.Equal(string.Empty, select.m_CharacterPrices[5].text);
            play.Do("click DataManager SetCharacter 5\nscene GameScene\nwait 0.1");
            Assert.IsType<Air>(play.Game.m_Player);
        }
    }

    [Fact]
    public void SceneHelpersFollowZoomAndReplay()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.5\nkey RightArrow 0.5\nwait 0.1");
            Player hero = play.Game.m_Player;
            // After the hero moves right for 0.5 s, the reload marker sits 11 units below the
            // hero's screen point.
            Assert.Equal(Camera.main.WorldToScreenPoint(hero.transform.position) + new Vector3(0, -11, 0), play.Game.m_UIReload.transform.position);

            Animator death = GameObject.Find("Background_Death").GetComponent<Animator>();
            List<float> starts = new List<float>();
            float last = -1;
            // A restart of death_idle shows as its time dropping below the previous frame's. There
            // must be at least four restarts, each 1.99 to 7.02 s after the last.
            Play.Frames(30, () =>
            {
                if (death.currentState == "death_idle" && death.currentTime < last)
                    starts.Add(Time.time);
                last = death.currentTime;
            });
            Assert.True(starts.Count >= 4);
            for (int i = 1; i < starts.Count; i++)
                Assert.InRange(starts[i] - starts[i - 1], 1.99f, 7.02f);

            play.Do("scene AlbumScene\nwait 0.1\nkey RightArrow 0.05");
            Transform eye = GameObject.Find("CharCamera").transform;
            Play.Frames(0.1f, () => { });
            // Right after the 0.05 s key press the album camera is still moving, between x 1 and
            // 5; 2 s later it rests at x 6.
            Assert.InRange(eye.position.x, 1f, 5f);
            play.Do("wait 2");
            Assert.Equal(6f, eye.position.x, 1);

            play.Do("scene SelectScene\nwait 5");
            Camera zoom = Camera.main;
            // After 5 s the select camera has zoomed out past size 20 and holds still. Every
            // listed entry lies inside the viewport horizontally.
            Assert.True(zoom.orthographicSize > 20);
            float size = zoom.orthographicSize;
            play.Do("wait 1");
            Assert.Equal(size, zoom.orthographicSize);
            foreach (GameObject entry in zoom.GetComponent<CameraAutoZoom>().m_ObjectList)
                Assert.InRange(zoom.WorldToViewportPoint(entry.transform.position).x, 0f, 1f);
            // Shrinking the size by only 0.1 pushes Monster0 past the left edge, so the zoom fits
            // the entries tightly.
            zoom.orthographicSize -= 0.1f;
            Assert.True(zoom.WorldToViewportPoint(GameObject.Find("Monster0").transform.position).x < 0);
        }
    }
}
