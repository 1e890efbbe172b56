/*
 * Runs one stage of the escape mode, with all game state kept in DataManager.Instance. Awake shows
 * the loading panel, turns the map to a random angle and calls WaveStart one second later.
 * WaveStart settles the stage number from the start flags, clears the exit counters and starts
 * three coroutines: the stage banner, the item box spawner and the StageClear_Co poll. A clear
 * runs StageClear, then wait, then NextWave, which hands over to ButtonManager.NextStage_Button.
 * TankMode and TankModeOff swap the player, its controls and the tank, and TankModetime ends tank
 * mode when its timer runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    public GameObject humanPrepab;
    public GameObject boxPrepab;
    public GameObject ItemBoxPrepab;
    public GameObject ZombiPrepab;
    public GameObject player;
    public GameObject tank;
    public GameObject playerControl_1;
    public GameObject playerControl_2;
    public GameObject tankControl_1;
    public GameObject tankControl_2;
    public GameObject Crew;
    public GameObject CrewCash;
    public GameObject WaveText;
    public GameObject Die_Panel;
    public GameObject StageClear_Panel;
    public GameObject FirstHumanPoint;
    public GameObject TankMoveBar;
    public GameObject LoadingPanel;
    public GameObject StageMap;
    public GameObject clearWindow;
    public Text clearWindowText;
    public GameObject DiaADButton;
    /// <summary>
    /// Base value for the clear payout in StageClear, scaled there by the stage number.
    /// </summary>
    public int compensationGold = 300;

    private void Awake()
    {
        SoundManager.Instance.PlaySound("BG");
        DataManager.Instance.playerDie = false;
        LoadingPanel.SetActive(true);
        // Turns the map about Z by a random angle from 0 to 359 degrees, so each stage starts with
        // a different orientation.
        StageMap.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 359f));

        // WaveStart is called by name one second later, while the loading panel still covers the
        // screen.
        Invoke("WaveStart", 1f);

        GoogleMobileAd.LoadInterstitialAd();
    }

    private void Update()
    {
        if (DataManager.Instance.playerDie == true)
        {
            PlayerDead();
        }

        // A SaleOn value of 1 gives a 0.8 price multiplier, which is 20 percent off. Any other
        // value gives 1. The value is rewritten every frame.
        if (DataManager.Instance.SaleOn == 1)
        {
            DataManager.Instance.Sale = 0.8f;
        }
        else
        {
            DataManager.Instance.Sale = 1f;
        }
    }

    /// <summary>
    /// Polls every 0.1 s. Only the player being out with HumanCount at zero ends the loop. The
    /// other branches only show hints, and aloneHintShown keeps the "escape alone" hint to a single showing.
    /// </summary>
    IEnumerator StageClear_Co()
    {
        bool aloneHintShown = false;
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (DataManager.Instance.playerExit == true && DataManager.Instance.HumanCount == 0)
            {
                break;
            }
            if (DataManager.Instance.playerExit == true && DataManager.Instance.HumanCount != 0)
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Korean:
                        DataManager.Instance.ChangeMassage("남은 생존자들을 이곳으로 데려오세요.");
                        break;
                    default:
                        DataManager.Instance.ChangeMassage("Please bring the survivors left here.");
                        break;
                }
            }
            if (DataManager.Instance.HumanCount == 0 && DataManager.Instance.playerExit == false && aloneHintShown == false)
            {
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Korean:
                        DataManager.Instance.ChangeMassage("남은 생존자가 없습니다. 혼자라도 탈출하세요!");
                        break;
                    default:
                        DataManager.Instance.ChangeMassage("There are no survivors left. Escape by yourself!");
                        break;
                }
                aloneHintShown = true;
            }
        }
        if (DataManager.Instance.playerDie == false)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    DataManager.Instance.ChangeMassage("탈출에 성공하였습니다.");
                    break;
                default:
                    DataManager.Instance.ChangeMassage("The escape was successful.");
                    break;
            }
           
            yield return new WaitForSeconds(1f);
            StageClear();
        }
    }

    /// <summary>
    /// Reads and then clears the one-shot start flags, so later calls after a stage clear keep the
    /// stage number that StageClear raised.
    /// </summary>
    private void WaveStart()
    {
        // The checks run in order and a later one overrides an earlier one. For example, with
        // StartOn and BestStage_play both true the stage becomes saveStage, not 1. AD_play
        // restores stageAD but leaves killZombi as it is.
        if (DataManager.Instance.StartOn == true)
        {
            DataManager.Instance.stage = 1;
            DataManager.Instance.killZombi = 0;
        }
        if (DataManager.Instance.BestStage_play == true)
        {
            DataManager.Instance.stage = DataManager.Instance.saveStage;
            DataManager.Instance.killZombi = 0;
        }
        if (DataManager.Instance.AD_play == true)
        {
            DataManager.Instance.stage = DataManager.Instance.stageAD;
        }

        // StageClear sets stageClearADon. It is used once here, so the button shows only at the
        // start of the stage after a clear.
        if (DataManager.Instance.stageClearADon == true)
        {
            DiaADButton.SetActive(true);
            DataManager.Instance.stageClearADon = false;
        }
        else
        {
            DiaADButton.SetActive(false);
        }

        // Stages 1 and 2, or a set autoGoldTemp, turn on the auto pull of coins that Gold reads.
        if (DataManager.Instance.stage < 3 || DataManager.Instance.autoGoldTemp == true)
        {
            DataManager.Instance.AutoButtonDisposable = true;
        }
        else
        {
            DataManager.Instance.AutoButtonDisposable = false;
        }

        // If these flags stayed set, the next WaveStart after a clear would reset the stage again.
        // For example, StartOn would set stage n+1 back to 1.
        DataManager.Instance.StartOn = false;

        DataManager.Instance.AD_play = false;
        DataManager.Instance.BestStage_play = false;


        // StageClear_Co reads playerExit and StageClear reads ExitHuman, so both must start from
        // zero each stage.
        DataManager.Instance.playerExit = false;
        DataManager.Instance.ExitHuman = 0;

        clearWindow.SetActive(false);

        if (DataManager.Instance.SideGun2_Open == 1)
        {
            CrewCash.SetActive(true);
        }
        else
        {
            CrewCash.SetActive(false);
        }

        // The three coroutines run side by side and are started by name.
        StartCoroutine("WaveStage");
        StartCoroutine("ItemStart");
        StartCoroutine("StageClear_Co");

        // Shrinks the loading panel to nothing over one second. wait() scales it back to full size
        // before the next stage.
        LoadingPanel.transform.DOScale(0f, 1f);

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("좀비들이 다가오고 있습니다! 생존자들과 함께 탈출하세요.");
                break;
            default:
                DataManager.Instance.ChangeMassage("Zombies are approaching! Escape with the survivors.");
                break;
        }

        // Scores are sent at the start of every stage, using the totals DataManager holds at that
        // moment.
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("leaderboard1", DataManager.Instance.killZombiToTal);
        SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.SubmitScore("leaderboard2", DataManager.Instance.saveStage);
    }

    IEnumerator WaveStage()
    {
        // The stage number shows as a banner for five seconds.
        WaveText.GetComponent<Text>().text = (DataManager.Instance.stage).ToString() + " STAGE";
        WaveText.SetActive(true);

        yield return new WaitForSeconds(5f);
        WaveText.SetActive(false);

    }
    /// <summary>
    /// Drops three item boxes at random points inside the screenMin/screenMax rectangle, 0.01 s
    /// apart, all turned to the player's current rotation.
    /// </summary>
    IEnumerator ItemStart()
    {
        int Count = 0;
        do
        {
            yield return new WaitForSeconds(0.01f);
            Instantiate(ItemBoxPrepab, new Vector2(Random.Range(DataManager.Instance.screenMin.x, DataManager.Instance.screenMax.x), Random.Range(DataManager.Instance.screenMin.y, DataManager.Instance.screenMax.y)), player.transform.rotation);
            Count++;
        }
        while (Count < 3);
    }

    /// <summary>
    /// Records progress on death before the death panel opens.
    /// </summary>
    public void PlayerDead()
    {
        // The >= test raises saveStage to the stage reached, so saveStage never drops below it.
        if (DataManager.Instance.stage >= DataManager.Instance.saveStage)
        {
            DataManager.Instance.saveStage = DataManager.Instance.stage;
        }
        // The stage is kept in stageAD, which WaveStart loads when AD_play is set.
        DataManager.Instance.stageAD = DataManager.Instance.stage;

        DataManager.Instance.autoGoldTemp = false;

        // Leaving tank mode puts the player object back at the tank's position.
        if (DataManager.Instance.tankMode == true)
        {
            TankModeOff();
        }
        Invoke("DeadPanelOpen", 0.5f);
    }

    void DeadPanelOpen()
    {
        Die_Panel.SetActive(true);
    }
    /// <summary>
    /// Pays the clear reward for the current stage and then moves on to the next one.
    /// </summary>
    public void StageClear()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                // Each line works out bonus = (int)(compensationGold * stage * 0.5). At stage 3
                // with the default 300 this is 450, and four survivors show "4 x 450 = 1,800".
                clearWindowText.text =
                "클리어 보너스 : " + ((int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") +
                "\n생존자 : " + DataManager.Instance.ExitHuman.ToString("n0") + " x " + ((int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") +
                " 골드" + "\n= " + (DataManager.Instance.ExitHuman * (int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") + " 골드";
                break;
            default:
                clearWindowText.text =
                "Clear Bonus: " + ((int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") +
                "\nHuman : " + DataManager.Instance.ExitHuman.ToString("n0") + " x " + ((int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") +
                " Gold" + "\n= " + (DataManager.Instance.ExitHuman * (int)(compensationGold * DataManager.Instance.stage * 0.5f)).ToString("n0") + " Gold";
                break;
        }

        clearWindow.SetActive(true);

        // The flat bonus and the survivor bonus are both added. In the example above that is 450 +
        // 1,800 = 2,250 gold.
        DataManager.Instance.gold += (int)(compensationGold * DataManager.Instance.stage * 0.5f);
        DataManager.Instance.gold += DataManager.Instance.ExitHuman * (int)(compensationGold * DataManager.Instance.stage * 0.5f);
        // The stage goes up only after the text and the payout are worked out, so both use the
        // stage that was just cleared.
        DataManager.Instance.stage += 1;
        DataManager.Instance.stageClearADon = true;

        if (DataManager.Instance.stage >= DataManager.Instance.saveStage)
        {
            DataManager.Instance.saveStage = DataManager.Instance.stage;
        }

        // After two seconds wait() covers the screen, and half a second later NextWave loads the
        // next stage.
        Invoke("wait", 2f);
    }

    void wait()
    {
        // Scales the loading panel back to full size almost at once, 0.01 s.
        LoadingPanel.transform.DOScale(1, 0.01f);
        Invoke("NextWave", 0.5f);
    }
    void NextWave()
    {
        // Called even when tank mode is off, so the player and its controls are always active
        // going into the next stage.
        TankModeOff();

        // Needs a ButtonManager on this same GameObject.
        this.gameObject.GetComponent<ButtonManager>().NextStage_Button();
    }


    public void TankMode()
    {
        SoundManager.Instance.PlaySound("TankStart");
        SoundManager.Instance.PlaySound("TankEngine");
        DataManager.Instance.tankMode = true;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("모두 쓸어버리세요!");
                break;
            default:
                DataManager.Instance.ChangeMassage("Wipe it off!");
                break;
        }
        // The tank appears where the player stands, and the timer refills to tankModeTimeMax.
        tank.transform.position = player.transform.position;
        DataManager.Instance.tankModeTimeCurrent = DataManager.Instance.tankModeTimeMax;

        // The player, its controls and the crew objects are hidden while the tank and its controls
        // are shown.
        playerControl_1.SetActive(false);
        playerControl_2.SetActive(false);
        player.SetActive(false);
        TankMoveBar.SetActive(true);
        Crew.SetActive(false);
        CrewCash.SetActive(false);

        tank.SetActive(true);
        tankControl_1.SetActive(true);
        tankControl_2.SetActive(true);

        StartCoroutine("TankModetime");
    }
    public void TankModeOff()
    {
        SoundManager.Instance.StopSound("TankEngine");
        DataManager.Instance.tankMode = false;
        TankMoveBar.SetActive(false);
        Crew.SetActive(true);

        // CrewCash comes back only when SideGun2_Open is 1, the same rule WaveStart uses.
        if (DataManager.Instance.SideGun2_Open == 1)
        {
            CrewCash.SetActive(true);
        }

        // The player comes back where the tank ended up.
        player.transform.position = tank.transform.position;

        tank.SetActive(false);
        tankControl_1.SetActive(false);
        tankControl_2.SetActive(false);

        playerControl_1.SetActive(true);
        playerControl_2.SetActive(true);
        player.SetActive(true);
    }

    /// <summary>
    /// Takes a fixed 0.01 off the timer each step. A WaitForSeconds resumes no sooner than the next
    /// frame, so at 60 fps a timer of 5 takes about 500 frames, roughly 8.3 s.
    /// </summary>
    IEnumerator TankModetime()
    {
        do
        {
            yield return new WaitForSeconds(0.01f);
            DataManager.Instance.tankModeTimeCurrent -= 0.01f;
        }
        while (DataManager.Instance.tankModeTimeCurrent >= 0f);
        TankModeOff();
    }
}
