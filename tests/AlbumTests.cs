/*
 * Drives the album scene through a Play session. It unlocks a death picture through DataManager,
 * then checks the layout, the colors, selection by arrow keys, taps and swipes, and zooming. Tap
 * turns a picture's world position into screen pixels through the CharCamera, so each tap lands
 * where the picture is currently drawn. The second test unlocks a picture the way a real run does:
 * a kabotBat kills the hero, and the picture then shows lit in the album.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class AlbumTests
{
    static void Tap(Play Play, GameObject Picture)
    {
        // The position is projected through the camera at the moment of the call, so a tap still
        // hits its picture after the camera has scrolled to follow the selection.
        Vector3 p = GameObject.Find("CharCamera").GetComponent<Camera>().WorldToScreenPoint(Picture.transform.position);
        // InvariantCulture keeps a dot as the decimal point, so the command text reads the same in
        // any locale. The 0.3 s wait lets the tap take effect before the asserts run.
        Play.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}\nwait 0.3", p.x, p.y));
    }

    [Fact]
    public void TheAlbumSelectsAndZoomsUnlockedPictures()
    {
        using (Play play = new Play())
        {
            play.Start("wait 0.1");
            // Bat is unlocked before the album loads. So picture 1 is expected white and picture
            // 0, still locked, black.
            DataManager.Instance.DieShow("Bat");
            play.Do("scene AlbumScene\nwait 0.5");
            AlbumSceneManager album = AlbumSceneManager.Instance;
            GameObject[] pictures = album.m_ObjectList;
            Assert.Equal(18, pictures.Length);
            Assert.Equal(new Vector3(6, 0, 0), pictures[1].transform.position);
            Assert.Equal("Bat", pictures[1].GetComponent<Album>().m_FileName);
            Assert.Equal(new Color(1, 1, 1), pictures[1].GetComponent<SpriteRenderer>().color);
            Assert.Equal(new Color(0, 0, 0), pictures[0].GetComponent<SpriteRenderer>().color);
            // The selected picture (index 0 at start) is drawn at 3.5, and the others at 3.
            Assert.Equal(3.5f, pictures[0].transform.localScale.x);
            Assert.Equal(3f, pictures[1].transform.localScale.x);
            Assert.Equal("Death Album", album.m_Title.text);

            play.Do("key RightArrow 0.1\nwait 2");
            Assert.Equal(1, album.m_iSelectedIndex);
            // The camera follows the selection to picture 1's x of 6. The last argument sets the
            // precision to one decimal place.
            Assert.Equal(6f, GameObject.Find("CharCamera").transform.position.x, 1);
            Tap(play, pictures[1]);
            // Tapping the selected unlocked picture zooms it to 8 and raises its sorting order, so
            // it draws over its neighbours.
            Assert.Equal(8f, pictures[1].transform.localScale.x);
            Assert.Equal(1, pictures[1].GetComponent<SpriteRenderer>().sortingOrder);
            // While a picture is zoomed, a tap on another picture leaves the selection alone.
            Tap(play, pictures[2]);
            Assert.Equal(1, album.m_iSelectedIndex);
            Tap(play, pictures[1]);
            // A second tap on the zoomed picture puts it back to the selected scale and order.
            Assert.Equal(3.5f, pictures[1].transform.localScale.x);
            Assert.Equal(0, pictures[1].GetComponent<SpriteRenderer>().sortingOrder);

            // A locked picture is selected by a tap, but does not zoom.
            Tap(play, pictures[0]);
            Tap(play, pictures[0]);
            Assert.Equal(0, album.m_iSelectedIndex);
            Assert.Equal(ZoomStatus.none, album.m_Status);
            Assert.Equal(3.5f, pictures[0].transform.localScale.x);
            // At the first picture, LeftArrow keeps index 0 and does not wrap round.
            play.Do("key LeftArrow 0.1");
            Assert.Equal(0, album.m_iSelectedIndex);

            // A swipe left of 100 px selects the next picture, one right of 80 px the previous.
            play.Do("swipe 700 550 360 0.3");
            Assert.Equal(1, album.m_iSelectedIndex);
            play.Do("swipe 550 700 360 0.3");
            Assert.Equal(0, album.m_iSelectedIndex);
        }
    }

    [Fact]
    public void DeathByKabotBatUnlocksItsPicture()
    {
        using (Play play = new Play())
        {
            // AllUnitOpen is clicked before GameScene loads, so kabotBat is an owned monster.
            // Quiet stops the waves, so the spawned bat is the only monster.
            play.Start("wait 0.1\nclick GameManager AllUnitOpen\nscene GameScene\nwait 0.5");
            play.Quiet();
            // The hero stands at (0, -9), so the bat is spawned on top of it.
            play.Spawn<kabotBat>(new Vector3(0, -9, 1));
            play.Do("wait 1.5\nshow");
            // The show command prints the images in use. The death picture is named after the
            // monster that killed the hero.
            Assert.Contains("Image DieSCR: Sprite/DieSCR/KabotBat", play.Output);
            Assert.True(DataManager.Instance.GetDieShowStatus("KabotBat"));
            play.Do("scene AlbumScene\nwait 0.5");
            Assert.Equal(new Color(1, 1, 1), GameObject.Find("KabotBat").GetComponent<SpriteRenderer>().color);
        }
    }
}
