using UnityEngine;
using UnityEngine.UI;

public class FeverUI : MonoBehaviour
{
    public Image m_Background;
    public Image m_Foreground;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Image fillAmount is clamped by Unity to 0..1, so callers pass a normalized fraction.
    /// </summary>
    public void SetValue(float fValue)
    {
        m_Foreground.fillAmount = fValue;
    }
}
