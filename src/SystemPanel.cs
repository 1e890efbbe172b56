/*
 * Settings panel that pauses the game when shown, toggles sound, opens the achievement and
 * leaderboard screens, runs cloud save and a one-time poll, and advertises two other games. On
 * enable it draws two different indices from 0 to 6. Depending on device language, it runs each
 * index through the Korean or the English view table, which writes a caption and sprite into the
 * shared temp fields that OnEnable then copies into the two slots. The same indices, kept in
 * gameView1 and gameView2, are later passed to the matching store-link table when a slot's button
 * is pressed, so the view and link tables must stay aligned case by case.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Common.Pattern;


public class SystemPanel : MonoBehaviour
{
    public GameObject admob;
    /// <summary>
    /// Korean-language promo sprites, indexed 0 to 6 by LinkGameView, so the array needs at least
    /// seven entries; LinkgameImage_Eng follows the same rule for the English table.
    /// </summary>
    public Sprite[] LinkgameImage;
    public Sprite[] LinkgameImage_Eng;
    public Image linkgame1_Image;
    public Image linkgame2_Image;
    public Text LinkgameText1;
    public Text LinkgameText2;
    public GameObject PollButton;
    public GameObject Poll_OG;

    /// <summary>
    /// Scratch output of LinkGameView and LinkGameView_Eng; each call overwrites both fields, so
    /// they must be read before the next call.
    /// </summary>
    protected Sprite linkgame_Image_Temp;
    protected string LinkgameText_Temp;
    /// <summary>
    /// Chosen in OnEnable and reused by Link_1_Button and Link_2_Button, so each button opens the
    /// game whose promo is on screen in its slot.
    /// </summary>
    protected int gameView1;
    protected int gameView2;




    /// <summary>
    /// Poll becomes 1 once PollLink has been used, so the poll button stays hidden while it is 1;
    /// any other value shows it.
    /// </summary>
    private void Awake()
    {
        if (DataManager.Instance.Poll == 1)
        {
            PollButton.SetActive(false);
        }
        else
        {
            PollButton.SetActive(true);
        }
    }

    private void OnEnable()
    {
        // Sets scaled time to zero while the panel is shown, so gameplay driven by Time.deltaTime
        // stops.
        Time.timeScale = 0;

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:


                // The poll group is shown only on Korean devices.
                Poll_OG.SetActive(true);

                // Random.Range with ints excludes the upper bound, so both indices fall in 0 to 6;
                // the loop redraws the second until it differs, e.g. 3, then 3 again, then 5 gives
                // slots 3 and 5.
                gameView1 = Random.Range(0, 7);
                do
                {
                    gameView2 = Random.Range(0, 7);
                } while (gameView1 == gameView2);

                // Each view call must be followed at once by copying the temp caption and sprite,
                // since the second call overwrites them.
                LinkGameView(gameView1);
                LinkgameText1.text = LinkgameText_Temp;
                linkgame1_Image.sprite = linkgame_Image_Temp;

                LinkGameView(gameView2);
                LinkgameText2.text = LinkgameText_Temp;
                linkgame2_Image.sprite = linkgame_Image_Temp;

                break;

            // Every language other than Korean uses the English table and hides the poll group.
            default:
                Poll_OG.SetActive(false);

                gameView1 = Random.Range(0, 7);
                do
                {
                    gameView2 = Random.Range(0, 7);
                } while (gameView1 == gameView2);

                LinkGameView_Eng(gameView1);
                LinkgameText1.text = LinkgameText_Temp;
                linkgame1_Image.sprite = linkgame_Image_Temp;

                LinkGameView_Eng(gameView2);
                LinkgameText2.text = LinkgameText_Temp;
                linkgame2_Image.sprite = linkgame_Image_Temp;

                break;
        }

    }// OnEnable()

    /// <summary>
    /// Treats 1 as sound on: a stored 1 mutes everything and stores 0, and any other stored value
    /// turns sound on and stores 1.
    /// </summary>
    public void SoundOnOff()
    {
        if (DataManager.Instance.SoundOnOff == 1)
        {
            SoundManager.Instance.SoundAllMute();
            DataManager.Instance.SoundOnOff = 0;
        }
        else
        {
            SoundManager.Instance.SoundAllOn();
            DataManager.Instance.SoundOnOff = 1;
        }
    }
    public void Achievement_Button()
    {
        SoundManager.Instance.PlaySound("Click");
        UM_GameServiceManager.instance.ShowAchievementsUI();
    }

    public void LeaderBoard_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        // Pushes three current stats before opening the board list: total kills, saved stage, and
        // the time-attack best distance multiplied by 100 and truncated, so 12.345 m is submitted
        // as 1234.
        UM_GameServiceManager.Instance.SubmitScore("leaderboard1", DataManager.Instance.killZombiToTal);
        UM_GameServiceManager.Instance.SubmitScore("leaderboard2", DataManager.Instance.saveStage);
        UM_GameServiceManager.Instance.SubmitScore("leaderboard3", (long)(DataManager.Instance.TimeAttackBestRoad * 100f));
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    public void Review_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        // Opens this game's own store page.
        Application.OpenURL("market://details?id=com.tellavex.zombiems");
    }

    public void Link_1_Button()
    {
        SoundManager.Instance.PlaySound("Click");
        // Uses the same language test as OnEnable, so the index is looked up in the table that
        // produced the visible promo.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:

                LinkGame(gameView1);

                break;

            default:

                LinkGame_Eng(gameView1);
                break;
        }





    }

    public void Link_2_Button()
    {
        SoundManager.Instance.PlaySound("Click");

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:

                LinkGame(gameView2);

                break;

            default:

                LinkGame_Eng(gameView2);
                break;
        }




    }



    /// <summary>
    /// Fills LinkgameText_Temp and linkgame_Image_Temp for Korean index 0 to 6; an index outside
    /// that range leaves both temps at their previous values.
    /// </summary>
    private void LinkGameView(int number)
    {
        switch (number)
        {
            case 0:
                //프로댓글러 키우기
                LinkgameText_Temp = "모든 댓글을 달아준다\n프로댓글러 키우기";
                linkgame_Image_Temp = LinkgameImage[0];
                break;

            case 1:
                // 프로배달러 키우기
                LinkgameText_Temp = "역대급 노가다\n클리커 게임\n프로배달러 키우기";
                linkgame_Image_Temp = LinkgameImage[1];
                break;

            case 2:
                //캐스팅! 아이돌
                LinkgameText_Temp = "본격 아이돌 수집/진화 게임이 나타났다!\n캐스팅! 아이돌";
                linkgame_Image_Temp = LinkgameImage[2];
                break;

            case 3:
                //브레인워즈
                LinkgameText_Temp = "병맛 액션 퀴즈 게임\n당신의 두뇌를 지금 바로 확인하세요!";
                linkgame_Image_Temp = LinkgameImage[3];
                break;

            case 4:
                // 디오니소스 디펜스
                LinkgameText_Temp = "방치형 게임과 디펜스 게임의 절묘한 조화\n 디오니소스 디펜스";
                linkgame_Image_Temp = LinkgameImage[4];
                break;

            case 5:
                //월드 트리
                LinkgameText_Temp = "반복되는 지루한 삶에 지친 당신을 위로해줄 감성 힐링 클리커 게임";
                linkgame_Image_Temp = LinkgameImage[5];
                break;
            case 6:
                //정밀사격
                LinkgameText_Temp = "세계랭킹에 도전하세요! 간단한 클리커게임\n초집중! 레드블루팡팡";
                linkgame_Image_Temp = LinkgameImage[6];
                break;
        }
    }

    /// <summary>
    /// Opens the store page for the Korean promo at the same index as LinkGameView; an out-of-range
    /// index does nothing.
    /// </summary>
    private void LinkGame(int number)
    {
        switch (number)
        {
            case 0:
                //프로댓글러 키우기
                Application.OpenURL("market://details?id=com.TellaVex.ProCommentMan");
                break;

            case 1:
                // 프로배달러 키우기
                Application.OpenURL("market://details?id=com.tellavex.DeliveryMan");
                break;

            case 2:
                //캐스팅! 아이돌
                Application.OpenURL("market://details?id=com.crablue.idolevo");
                break;

            case 3:
                //브레인워즈
                Application.OpenURL("market://details?id=com.hafali.brain");
                break;

            case 4:
                // 디오니소스 디펜스
                Application.OpenURL("market://details?id=com.hnf.fruitgame");
                break;

            case 5:
                //월드 트리
                Application.OpenURL("market://details?id=com.MadBeat.WorldTree");
                break;
            case 6:
                //정밀사격
                Application.OpenURL("market://details?id=com.tellavex.ExactShot");
                break;
        }
    }





    /// <summary>
    /// English counterpart of LinkGameView, reading LinkgameImage_Eng at the same indices 0 to 6.
    /// </summary>
    private void LinkGameView_Eng(int number)
    {
        switch (number)
        {
            case 0:
                //R&B Ball
                LinkgameText_Temp = "Would you like a challenge? 30 seconds.\nRnB Ball";
                linkgame_Image_Temp = LinkgameImage_Eng[0];
                break;

            case 1:
                // BunnyMon
                LinkgameText_Temp = "Downhill Bunny Evolution!\nBunnyMon";
                linkgame_Image_Temp = LinkgameImage_Eng[1];
                break;

            case 2:
                //Tower Guards
                LinkgameText_Temp = "Defeat enemies that come from the sky by creating powerful missiles.";
                linkgame_Image_Temp = LinkgameImage_Eng[2];
                break;

            case 3:
                //Wariokuni
                LinkgameText_Temp = "You've met a great game.\nPlease challenge the 100 level in an hour.";
                linkgame_Image_Temp = LinkgameImage_Eng[3];
                break;

            case 4:
                // Palm_Blast_Evolution
                LinkgameText_Temp = "[palm blast evolution]\nFire & collect palm blast !\nFun&crazy stickman clicker ever !!";
                linkgame_Image_Temp = LinkgameImage_Eng[4];
                break;

            case 5:
                //Water Cafacity Brain Puzzle
                LinkgameText_Temp = "WaterCapacity Brain Puzzle\nIt's just the same game as played in (the movie) Die Hard 3."; 
                linkgame_Image_Temp = LinkgameImage_Eng[5];
                break;
            case 6:
                //ExactShot
                LinkgameText_Temp = "Believe in my eyes and my senses\nRanking war with users around the world!";
                linkgame_Image_Temp = LinkgameImage_Eng[6];
                break;
        }
    }

    /// <summary>
    /// Opens the store page for the English promo at the same index as LinkGameView_Eng; an
    /// out-of-range index does nothing.
    /// </summary>
    private void LinkGame_Eng(int number)
    {
        switch (number)
        {
            case 0:
                //R&B Ball
                Application.OpenURL("market://details?id=com.tellavex.RnBBall");
                break;

            case 1:
                // BunnyMon
                Application.OpenURL("market://details?id=com.crablue.bunnymon");
                break;

            case 2:
                //Tower Guards
                Application.OpenURL("market://details?id=com.retrobox.TowerGuard");
                break;

            case 3:
                //Wariokuni
                Application.OpenURL("market://details?id=me.nextdoors.WK");
                break;

            case 4:
                // Palm_Blast_Evolution
                Application.OpenURL("market://details?id=com.msg.blast");
                break;

            case 5:
                //Water Cafacity Brain Puzzle
                Application.OpenURL("market://details?id=com.chuslab.WaterCapacity");
                break;
            case 6:
                //ExactShot
                Application.OpenURL("market://details?id=com.tellavex.ExactShot");
                break;
        }
    }
    /// <summary>
    /// Plays the click and hands the whole cloud save or load step to DataManager.saveload_Cloud.
    /// </summary>
    public void GoogleCloudSaveLoad_Button()
    {
        SoundManager.Instance.PlaySound("Click");
        DataManager.Instance.saveload_Cloud();
    }


    /// <summary>
    /// Hides the button first, opens the poll page, then sets Poll to 1 and grants 2 Dia; Awake
    /// hides the button whenever Poll is 1.
    /// </summary>
    public void PollLink()
    {
        SoundManager.Instance.PlaySound("Click");
        PollButton.SetActive(false);
        Application.OpenURL("https://survey.example/forms/poll");
        DataManager.Instance.Poll = 1;
        DataManager.Instance.Dia += 2;
    }
}
