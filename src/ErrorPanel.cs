/*
 * Activates this panel's game object to show a message in its UI label; Hide deactivates it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorPanel : MonoBehaviour
{
    public Text ErrorText;

    void Start()
    {
    }

    void Update()
    {
    }

    public void ShowErrorPanel(string Message)
    {
        gameObject.SetActive(true);
        // ErrorText must be assigned beforehand, or this assignment fails.
        ErrorText.text = Message;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
