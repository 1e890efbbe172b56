using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A pop-up window that shows one message.
/// </summary>
public class messageWindows : MonoBehaviour
{
    public Text messageText;

    public void messageOpen(string message)
    {
        gameObject.SetActive(true);
        messageText.text = message;
    }
}
