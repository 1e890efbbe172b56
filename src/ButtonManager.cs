using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Buttons of the stage scene.
/// </summary>
public class ButtonManager : MonoBehaviour
{
    public void NextStage_Button()
    {
        SceneManager.LoadScene("Play");
    }
}
