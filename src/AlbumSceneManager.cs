/*
 * Runs an album screen: a row of album sprites laid out along x, with one selected at a time and
 * followed by the CharCamera. Selection changes by clicking a sprite, by arrow keys or by
 * one-finger swipes, and each change reruns SpaceCharacters to rescale, recolor and refocus.
 * Clicking the selected sprite zooms it in or out, but only when DataManager reports its file as
 * shown. m_Status blocks other input while a zoom tween runs or while zoomed in.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlbumSceneManager : MonoSingleton<AlbumSceneManager>
{
    /// <summary>
    /// Index into m_ObjectList of the selected sprite; SpaceCharacters and the zoom code index with
    /// it directly, so it must stay between 0 and Length - 1.
    /// </summary>
    public int m_iSelectedIndex;
    public GameObject[] m_ObjectList;
    public RectTransform m_UIMask;
    public Text m_MultiButton;
    public Image m_PlayImage;
    public float fMoveX;
    public Text m_PlayerName;
    public Text m_Title;
    /// <summary>
    /// Zoom cycle: none, then Zooming until the grow tween ends, then Zoom, then Zoomouting until
    /// the shrink ends, then back to none.
    /// </summary>
    public ZoomStatus m_Status;
    /// <summary>
    /// World units between neighbouring sprites; with 6, the sprite at index 3 starts at x = 18.
    /// </summary>
    float spacing = 6f;

    // Use this for initialization
    void Start()
    {
        DataManager dataManager = MonoSingleton<DataManager>.Instance;
        for (int i = 0; i < m_ObjectList.Length; i ++)
        {
            m_ObjectList[i].transform.position = new Vector3(i * spacing, 0, 0);
        }
        m_Status = ZoomStatus.none;
        MonoSingleton<AudioManager>.Instance.StopBGM();

        ChangeLocale();

        m_iSelectedIndex = 0;
        SpaceCharacters();

        m_UIMask.gameObject.SetActive(true);
        // Fades the full-screen mask to transparent over 0.3 seconds, then FadeComplet hides it so
        // it no longer covers the scene.
        LeanTween.alpha(m_UIMask, 0f, 0.3f).setOnComplete(FadeComplet);
    }

    void ChangeLocale()
    {
        m_Title.text = MonoSingleton<LocalizationManager>.Instance.Localize("GHOSTAGRAMTITLE");
    }

    void FadeComplet()
    {
        m_UIMask.gameObject.SetActive(false);
    }

    public void StartGame()
    {
    }

    public void MultiButton1()
    {
    }

    public void GoTitle()
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(MonoSingleton<AudioClipCache>.Instance.GetAudioClip("Menu_click"));
        System.GC.Collect();
        Application.LoadLevel("TitleScene");
    }

    void ApplyChanges()
    {
        // Wraps the index into range; with 4 sprites an index of 4 becomes 0. The arrow and swipe
        // callers already stop at the ends, so their values pass through unchanged.
        m_iSelectedIndex = m_iSelectedIndex % m_ObjectList.Length;
        SpaceCharacters();
    }

    public void SpaceCharacters()
    {

        for (int i = 0; i < m_ObjectList.Length; i++)
        {
            m_ObjectList[i].transform.localScale = new Vector3(3f, 3f, 3f);

            // Sprites whose file is reported as shown get a white tint, which leaves their colors
            // as they are; the others are tinted black, leaving only a silhouette.
            if (MonoSingleton<DataManager>.Instance.GetDieShowStatus(m_ObjectList[i].GetComponent<Album>().m_FileName))
                m_ObjectList[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
            else
                m_ObjectList[i].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0);
        }

        // Every sprite is first reset to scale 3, and then the selected one is enlarged to 3.5 and
        // the camera follows it; the index must already be in range.
        m_ObjectList[m_iSelectedIndex].transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        GameObject.Find("CharCamera").GetComponent<FollowCamera>().CameraFollow(m_ObjectList[m_iSelectedIndex]);
    }

    private void ZoomEnd()
    {
        m_Status = ZoomStatus.Zoom;
    }

    private void ZoomoutEnd()
    {
        // Undoes the raised sorting order set on zoom-in, so the sprite no longer draws above its
        // neighbours.
        m_ObjectList[m_iSelectedIndex].GetComponent<SpriteRenderer>().sortingOrder = 0;
        m_Status = ZoomStatus.none;
    }

    // Update is called once per frame
    void Update()
    {
        // No input is handled while a scale tween runs; ZoomEnd or ZoomoutEnd ends these states.
        if (m_Status == ZoomStatus.Zooming || m_Status == ZoomStatus.Zoomouting)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            Camera objCamera = GameObject.Find("CharCamera").GetComponent<Camera>();
            Ray ray = objCamera.ScreenPointToRay(Input.mousePosition);
            // Casts through the CharCamera view at the click point; the hit object is then found
            // again by name to read its Album index.
            RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
            if (hit.collider != null && hit.collider.transform)
            {
                if(m_iSelectedIndex == GameObject.Find(hit.transform.name).GetComponent<Album>().m_SelectIndex)
                {
                    if (MonoSingleton<DataManager>.Instance.GetDieShowStatus(m_ObjectList[m_iSelectedIndex].GetComponent<Album>().m_FileName))
                    {
                        if (m_Status == ZoomStatus.none)
                        { 
                            m_Status = ZoomStatus.Zooming;
                            LeanTween.scale(m_ObjectList[m_iSelectedIndex], new Vector3(8f, 8f, 8f), 0.2f).setOnComplete(ZoomEnd);
                            // The raised sorting order keeps the enlarged sprite drawn above the
                            // others until ZoomoutEnd resets it.
                            m_ObjectList[m_iSelectedIndex].GetComponent<SpriteRenderer>().sortingOrder = 1;
                        }
                        else if(m_Status == ZoomStatus.Zoom)
                        {
                            m_Status = ZoomStatus.Zoomouting;
                            LeanTween.scale(m_ObjectList[m_iSelectedIndex], new Vector3(3.5f, 3.5f, 3.5f), 0.2f).setOnComplete(ZoomoutEnd);
                        }
                    }
                }
                else
                {
                    // While zoomed in, clicks on other sprites do nothing; only a click on the
                    // selected sprite can zoom back out.
                    if (m_Status == ZoomStatus.Zoom)
                        return;
                    m_iSelectedIndex = GameObject.Find(hit.transform.name).GetComponent<Album>().m_SelectIndex;
                    SpaceCharacters();
                }
            }
        }

        // Keys and swipes work only when fully zoomed out.
        if (m_Status != ZoomStatus.none)
            return;

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            if (m_iSelectedIndex != m_ObjectList.Length - 1)
            {
                m_iSelectedIndex++;
                ApplyChanges();
            }

        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            if (m_iSelectedIndex != 0)
            {
                m_iSelectedIndex--;
                ApplyChanges();
            }
        }

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                fMoveX = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                // Horizontal drag in pixels adds up over Moved events: 80 to the right selects the
                // previous sprite, 100 to the left the next. Example: moves of 50 then 40 give 90,
                // so the index drops by one and the sum restarts at 0.
                fMoveX += touch.deltaPosition.x;

                if (fMoveX >= 80)
                {
                    if (m_iSelectedIndex != 0)
                    {
                        m_iSelectedIndex--;
                        ApplyChanges();
                        fMoveX = 0;
                    }
                }
                else if (fMoveX <= -100)
                {
                    // At either end the sum is not reset, so it keeps growing until the touch
                    // ends.
                    if (m_iSelectedIndex != m_ObjectList.Length - 1)
                    {
                        m_iSelectedIndex++;
                        ApplyChanges();
                        fMoveX = 0;
                    }
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                fMoveX = 0;
            }
        }
    }
}
