/*
 * Zooms an orthographic camera out until every listed object is on screen, growing its size by 0.1
 * each frame and stopping for good once all of them fit.
 */
using UnityEngine;

public class CameraAutoZoom : MonoBehaviour {

    public GameObject[] m_ObjectList;
    bool m_bZoomComplet = false;
    public float m_DefaultSize = 10f;
	// Use this for initialization
	void Start () {
        m_bZoomComplet = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (!m_bZoomComplet)
        {
            bool bIn = true;
            for (int i = 0; i < m_ObjectList.Length; i ++)
            {
                Vector3 vec = GetComponent<Camera>().WorldToViewportPoint(m_ObjectList[i].transform.position);
                // An object counts as visible only when both of its viewport coordinates lie
                // between 0 and 1; an empty list passes at once.
                if (vec.x >= 0f && vec.x <= 1f && vec.y >= 0f && vec.y <= 1f)
                {
                    
                }
                else
                    bIn = false;
            }
            if(bIn)
                m_bZoomComplet = true;
            else
                GetComponent<Camera>().orthographicSize += 0.1f;
        }
    }
}
