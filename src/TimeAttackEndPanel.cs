/*
 * Result screen of a time-attack run. On enable it shows Dia, flags a new best, pays a gold reward
 * computed from the distance and two levels, and writes localized distance and reward texts. Its
 * buttons retry for 1 Dia (or open the shop and a message when Dia is short), submit the best
 * distance to leaderboard3, or return to the lobby after an interstitial ad.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;
using UnityEngine.SceneManagement;
public class TimeAttackEndPanel : MonoBehaviour
{
    public Text Dia;


    public Text RoadScore;
    public GameObject BestScore;
    public Text Gold;
    public GameObject shop;
    public GameObject messageWIndows;

    private void OnEnable()
    {
        Dia.text = DataManager.Instance.Dia.ToString("n0");


        // The best badge shows when the stored best equals this run's distance, which covers both
        // a new record and an exact tie.
        if (DataManager.Instance.TimeAttackBestRoad == DataManager.Instance.TimeAttackRoad)
        {
            BestScore.SetActive(true);
        }
        else
        {
            BestScore.SetActive(false);
        }

        // The cast applies only to the distance, so fractions are dropped before multiplying: 12.7
        // m with attack level 3 and gun level 2 gives 12 × 20 × 3 × 2 = 1440 gold. Gold is added
        // every time the panel is enabled.
        int reward = (int)DataManager.Instance.TimeAttackRoad * 20 * DataManager.Instance.attackLevel * DataManager.Instance.GunLevel;
        DataManager.Instance.gold += reward;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                RoadScore.text = "전진거리\n" + DataManager.Instance.TimeAttackRoad.ToString("f2") + "M";
                Gold.text = "보상 : " + DataManager.ChangeMoney(reward) + "골드 획득!";
                break;

            default:
                RoadScore.text = "Forward distance\n" + DataManager.Instance.TimeAttackRoad.ToString("f2") + "M";
                Gold.text = "Reward : " + DataManager.ChangeMoney(reward) + "Gold acquisition!";
                break;
        }
    }



    //재시작(다시도전)

    public void DIaBuyStart()
    {
        SoundManager.Instance.PlaySound("Click");

        // A retry here costs 1 Dia, so with exactly 1 the player can still retry and is left with
        // 0.
        if (DataManager.Instance.Dia >= 1)
        {
            DataManager.Instance.Dia -= 1;
            SceneManager.LoadScene("PlayTimeAttack");

        }
        else
        {
            shop.SetActive(true);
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
    public void Ranking_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        // The best distance is submitted in hundredths of a metre, truncated, as in
        // LeaderBoard_Button.
        UM_GameServiceManager.Instance.SubmitScore("leaderboard3", (long)(DataManager.Instance.TimeAttackBestRoad * 100f));
        UM_GameServiceManager.instance.ShowLeaderBoardUI("leaderboard3");
    }
    //메인으로
    public void MainGO_Button()
    {
        SoundManager.Instance.PlaySound("Click");
        GoogleMobileAd.ShowInterstitialAd();
        SceneManager.LoadScene("Lobby");
    }
}
