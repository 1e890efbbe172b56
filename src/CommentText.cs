using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A survivor's speech text.
/// </summary>
public class CommentText : MonoBehaviour
{
    public void Ment(string ment)
    {
        GetComponent<Text>().text = ment;
    }
}
