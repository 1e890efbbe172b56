/*
 * Runs the time attack mode: the player has 60,000 ms to get as far as they can, with the distance
 * held in DataManager.TimeAttackRoad. Awake sets the clock and calls WaveStart one second later.
 * WaveStart resets the counters and sets StartTime, and from then on Update counts the clock down.
 * When the clock runs out, StageClear keeps the best distance and submits it. A death sends the
 * game through PlayerDead and through StageClear_Co into StageClear. Both paths open clearWindow
 * through ClearWindowOpen, and End_Panel half a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameTimeAttack : MonoBehaviour
{
    public GameObject ItemBoxPrepab;
    public GameObject player;
    public GameObject WaveText;
    public GameObject End_Panel;
    public GameObject StageClear_Panel;
    public GameObject LoadingPanel;
    public GameObject StageMap;
    public GameObject clearWindow;
    public Text clearWindowText;

    private void Awake()
    {
        SoundManager.Instance.PlaySound("BG");
        DataManager.Instance.playerDie = false;
        LoadingPanel.SetActive(true);
        // 60,000 ms is a 60 second limit.
        DataManager.Instance.timeScore = 60000;
        // Auto collection of coins is off in this mode. Coins are pulled in only when the player
        // is close, or when AutoGet is 1.
        DataManager.Instance.AutoButtonDisposable = false;

        Invoke("WaveStart", 1f);

        GoogleMobileAd.LoadInterstitialAd();

        // PlayerDead and StageClear set TimeAttackStart back to false.
        DataManager.Instance.TimeAttackStart = true;
    }

    private void Update()
    {
        if (DataManager.Instance.playerDie == true)
        {
            PlayerDead();
        }

        if (DataManager.Instance.SaleOn == 1)
        {
            DataManager.Instance.Sale = 0.8f;
        }
        else
        {
            DataManager.Instance.Sale = 1f;
        }

        // The clock runs only after WaveStart has set StartTime and only while the player is
        // alive. At 60 fps about 16.7 ms comes off each frame.
        if (DataManager.Instance.StartTime && DataManager.Instance.playerDie == false)
        {
            // The frame time is taken off the count in milliseconds.
            DataManager.Instance.timeScore -= Time.deltaTime * 1000;
            // The clock is clamped to zero and StartTime is cleared, so this branch calls
            // StageClear once.
            if (DataManager.Instance.timeScore <= 0)
            {
                DataManager.Instance.StartTime = false;
                DataManager.Instance.timeScore = 0;
                StageClear();
            }
        }
    }

    /// <summary>
    /// Checks every 0.01 s for a death, then calls StageClear so that the distance is also
    /// submitted after a death.
    /// </summary>
    IEnumerator StageClear_Co()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            if (DataManager.Instance.playerDie == true)
            {
                break;
            }
        }
        StageClear();
    }
    private void WaveStart()
    {
        DataManager.Instance.killZombi = 0;
        // The distance starts again from zero for each run.
        DataManager.Instance.TimeAttackRoad = 0;
        clearWindow.SetActive(false);

        StartCoroutine("WaveStage");
        StartCoroutine("StageClear_Co");

        LoadingPanel.transform.DOScale(0f, 1f);

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("제한시간안에 최대한 많은 거리를 전진하세요!");
                break;
            default:
                DataManager.Instance.ChangeMassage("Move as far as you can within the time limit!");
                break;
        }

        // Update starts the clock only from here, after the loading panel has started to shrink.
        DataManager.Instance.StartTime = true;
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("leaderboard1", DataManager.Instance.killZombiToTal);
    }

    IEnumerator WaveStage()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                WaveText.GetComponent<Text>().text = "타임어택! 전진 터치다운!";
                break;
            default:
                WaveText.GetComponent<Text>().text = "Time Attack! Advance Touchdown!";
                break;
        }
        WaveText.SetActive(true);

        yield return new WaitForSeconds(5f);
        WaveText.SetActive(false);
    }

    public void PlayerDead()
    {
        DataManager.Instance.TimeAttackStart = false;
        // With >=, an equal distance also overwrites the best. A shorter run leaves
        // TimeAttackBestRoad as it is.
        if (DataManager.Instance.TimeAttackRoad >= DataManager.Instance.TimeAttackBestRoad)
        {
            DataManager.Instance.TimeAttackBestRoad = DataManager.Instance.TimeAttackRoad;
        }
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                clearWindowText.text = "감염되여 좀비가 되었습니다.";
                break;
            default:
                clearWindowText.text = "Became an infected zombie.";
                break;
        }
        Invoke("ClearWindowOpen", 0.5f);
    }

    /// <summary>
    /// The clear window opens first and the end panel follows half a second later.
    /// </summary>
    void ClearWindowOpen()
    {
        clearWindow.SetActive(true);
        Invoke("EndPanelOpen", 0.5f);
    }

    void EndPanelOpen()
    {
        End_Panel.SetActive(true);
    }
    public void StageClear()
    {
        DataManager.Instance.TimeAttackStart = false;
        if (DataManager.Instance.TimeAttackRoad >= DataManager.Instance.TimeAttackBestRoad)
        {
            DataManager.Instance.TimeAttackBestRoad = DataManager.Instance.TimeAttackRoad;
        }
        // The best distance is sent times 100 as a long, so a distance of 12 is submitted as 1200.
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("leaderboard3", (long)(DataManager.Instance.TimeAttackBestRoad * 100));
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                clearWindowText.text = "제한시간이 다 되었습니다.";
                break;
            default:
                clearWindowText.text = "Time over.";
                break;
        }
        Invoke("ClearWindowOpen", 0.5f);
    }
}
