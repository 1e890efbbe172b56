/*
 * Time-attack entry window. It initializes the ads service in Start, refreshes the Dia count and
 * best distance every frame, and starts the PlayTimeAttack scene either for 2 Dia or after a fully
 * watched rewarded video. When Dia is short or no video is ready, it shows a localized message
 * through messageWIndows instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class TimeAttackWindow : MonoBehaviour
{
    public Text Dia_Text;
    public Text BestRoad_Text;

    public GameObject messageWIndows;
    public GameObject TimeAttack_Panel;

    [SerializeField]
    private bool testMode = false;
    [SerializeField]
    private string androidGameId = "ANDROID_GAME_ID";
    [SerializeField]
    private string iosGameId = "IOS_GAME_ID";

    private void Start()
    {
        // Start always passes androidGameId and initializes only when the platform is supported
        // and the service is not already initialized.
        string gameId = androidGameId;


        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
    }


    private void Update()
    {
        Dia_Text.text = "x " + DataManager.Instance.Dia.ToString("n0");
        BestRoad_Text.text = DataManager.Instance.TimeAttackBestRoad.ToString("f2") + "M";

    }
    public void Dia_Play_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        // Entry costs 2 Dia here, so with exactly 2 the player can still play and ends at 0.
        if (DataManager.Instance.Dia >= 2)
        {
            DataManager.Instance.Dia -= 2;
            SceneManager.LoadScene("PlayTimeAttack");
        }
        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    messageWIndows.GetComponent<messageWindows>().messageOpen("보석이 부족합니다. 광고시청을 하시거나 구매해 주세요.\n(게임상에서도 적은 확률로 획득할 수 있습니다.");
                    break;

                default:
                    messageWIndows.GetComponent<messageWindows>().messageOpen("There is not enough Dia. Please watch your ad or buy it.\n(You can get it with less chance on the game.");
                    break;
            }
        }
    }
    public void AD_Play_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        ShowRewardedAd();
    }
    public void Close_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        TimeAttack_Panel.gameObject.SetActive(false);
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult runs when the video closes, so the scene change happens there
            // rather than here.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

        else
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    messageWIndows.GetComponent<messageWindows>().messageOpen("광고가 모두 소진되었거나 일시적으로 로딩이 되지 않았습니다. 잠시 후 다시 시도해 주세요.(하루 25번)");
                    break;

                default:
                    messageWIndows.GetComponent<messageWindows>().messageOpen("Your ads are exhausted or temporarily unloaded. Please try again later (25 times a day).");
                    break;
            }
        }
    }
    /// <summary>
    /// Only a finished video starts the run; skipped and failed results just log and leave the
    /// player in this window, with no Dia charged.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                SceneManager.LoadScene("PlayTimeAttack");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }
}
