using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shared game state, kept across scenes: progress, settings, and the flags the scenes hand to
/// each other.
/// </summary>
public class DataManager : MonoBehaviour
{
    public static DataManager Instance;

    public int stage = 1;
    public int saveStage = 1;
    public int stageAD = 1;
    public int killZombi;
    public int killZombiToTal;
    public int gold;
    public int Dia;
    public int ExitHuman;
    public int attackLevel = 1;
    public int GunLevel = 1;

    public bool playerDie;
    public bool playerExit;
    public bool StartOn;
    public bool BestStage_play;
    public bool AD_play;
    public bool stageClearADon;
    public bool autoGoldTemp;
    public bool AutoButtonDisposable;
    public bool tankMode;
    public bool controlTemp;

    public int AutoGet;
    public int SaleOn;
    public float Sale = 1f;
    public int SideGun2_Open;
    public int SoundOnOff = 1;
    public int Poll;
    public int tutorial;

    public float tankModeTimeMax = 10f;
    public float tankModeTimeCurrent;
    public float flameCurrent;
    public float flameMax = 100f;
    public Vector2 screenMin = new Vector2(-8f, -4f);
    public Vector2 screenMax = new Vector2(8f, 4f);

    // 타임어택
    public float timeScore;
    public bool StartTime;
    public bool TimeAttackStart;
    public float TimeAttackRoad;
    public float TimeAttackBestRoad;

    /// <summary>
    /// The survivors still in the stage: bitten ones count until they turn, rescued ones leave.
    /// </summary>
    public int HumanCount
    {
        get { return GameObject.FindGameObjectsWithTag("Human").Length; }
    }

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Shows the line on the scene's message bar.
    /// </summary>
    public void ChangeMassage(string massage)
    {
        GameObject massageBar = GameObject.FindGameObjectWithTag("MassageText");
        if (massageBar != null)
        {
            massageBar.GetComponent<Text>().text = massage;
        }
    }

    public static string ChangeMoney(int money)
    {
        return money.ToString("n0");
    }

    /// <summary>
    /// Loads the cloud slot when it is further ahead (a higher saveStage) than this device, else
    /// saves this device's progress there.
    /// </summary>
    public void saveload_Cloud()
    {
        string[] cloud = (UM_GameServiceManager.Instance.cloudSlot ?? "0").Split(',');
        if (int.Parse(cloud[0]) > saveStage)
        {
            saveStage = int.Parse(cloud[0]);
            gold = int.Parse(cloud[1]);
            Dia = int.Parse(cloud[2]);
            killZombiToTal = int.Parse(cloud[3]);
            TimeAttackBestRoad = float.Parse(cloud[4], System.Globalization.CultureInfo.InvariantCulture);
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    ChangeMassage("클라우드에서 불러왔습니다.");
                    break;
                default:
                    ChangeMassage("Loaded from the cloud.");
                    break;
            }
        }
        else
        {
            UM_GameServiceManager.Instance.cloudSlot = string.Join(",", saveStage, gold, Dia, killZombiToTal,
                TimeAttackBestRoad.ToString(System.Globalization.CultureInfo.InvariantCulture));
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    ChangeMassage("클라우드에 저장하였습니다.");
                    break;
                default:
                    ChangeMassage("Saved to the cloud.");
                    break;
            }
        }
    }
}
