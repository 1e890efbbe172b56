/*
 * Drives a survivor. Awake randomises its speed, facing and sprite, finds the player and the first
 * target, and creates a floating speech label that Comment refills every two seconds. Each frame
 * Update looks for the nearest zombie or boss zombie. Within 7 units the survivor flees from it;
 * otherwise it follows the player and stops within 2 units. With no zombies it just follows the
 * player. Die tints the survivor and ZombiGo, one second later, swaps it for its zombi object.
 * ExitHuman counts a survivor that escaped and removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HumanMove : MonoBehaviour
{
    /// <summary>
    /// Time of the last finished turn. The turning steps wait until Tracking seconds have passed
    /// since then.
    /// </summary>
    float time;

    public Sprite[] humanSprite;
    public GameObject zombi;
    public GameObject[] zombiSet;
    public GameObject[] BossZombi;
    public GameObject zombiTarget;
    public GameObject player;
    public GameObject Target;

    public GameObject CommentText;
    public GameObject CommentPrepab;

    /// <summary>
    /// The PolyNavAgent is looked up on first use and cached.
    /// </summary>
    private PolyNavAgent _agent;
    public PolyNavAgent agent
    {
        get
        {
            if (!_agent)
            {
                _agent = GetComponent<PolyNavAgent>();
            }
            return _agent;
        }
    }

    public float moveSpeed = 2f;
    public float RotateSpeed = 0.1f;
    public float Tracking = 0.1f;

    private void Awake()
    {
        // Speed is random between 2 and 4, and the turn speed is set to the same value.
        moveSpeed = Random.Range(2f, 4f);
        RotateSpeed = moveSpeed;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, Random.Range(0f, 359f)));
        // Random.Range with ints excludes the upper bound, so every index is valid. humanSprite
        // must not be empty.
        gameObject.GetComponent<SpriteRenderer>().sprite = humanSprite[Random.Range(0, humanSprite.Length)];

        //플레이어와 타겟 찾기
        player = GameObject.FindGameObjectWithTag("Player");
        Target = GameObject.FindGameObjectWithTag("FirstTarget");

        // The label is a separate object, which is why ZombiGo and ExitHuman destroy it too.
        CommentText = Instantiate(CommentPrepab, transform.position + new Vector3(0f, 0.6f, 0f), Quaternion.identity);
        StartCoroutine("Comment");
    }

    /// <summary>
    /// Every two seconds picks one of the eight cases from Random.Range(0, 8) and passes its text
    /// to the label.
    /// </summary>
    IEnumerator Comment()
    {
        while (true)
        {
            yield return new WaitForSeconds(2f);
            string mentText = string.Empty;
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Korean:
                    switch (Random.Range(0, 8))
                    {
                        case 0:
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 1:
                            mentText = "살려줘";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 2:
                            mentText = "도망가자!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 3:
                            mentText = "멘트가 시멘트!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 4:
                            mentText = "살고싶어!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 5:
                            mentText = "좀..좀비닷!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 6:
                            mentText = "날 버리지 마요..";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 7:
                            mentText = "용병님 짱짱맨!!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        default:
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;

                    }
                    break;
                default:
                    switch (Random.Range(0, 8))
                    {
                        case 0:
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 1:
                            mentText = "help me";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 2:
                            mentText = "Let's run away!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 3:
                            mentText = "Go Go";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 4:
                            mentText = "I want to live!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 5:
                            mentText = "It's ... Zombie!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 6:
                            mentText = "Do not throw me away...";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        case 7:
                            mentText = "Good Man!!";
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                        default:
                            CommentText.GetComponent<CommentText>().Ment(mentText);
                            break;
                    }
                    break;
            }
        }
    }
    private void LateUpdate()
    {
        // The label's position is the point 0.6 units above the survivor, converted to screen
        // coordinates.
        CommentText.transform.position = Camera.main.WorldToScreenPoint(gameObject.transform.position + new Vector3(0f, 0.6f, 0f));
    }

    private void Update()
    {
        if (DataManager.Instance.playerDie == false)
        {
            // Player and zombies are looked up again each frame, so newly spawned zombies are seen
            // at once.
            player = GameObject.FindGameObjectWithTag("Player");
            zombiSet = GameObject.FindGameObjectsWithTag("Zombi");
            BossZombi = GameObject.FindGameObjectsWithTag("BossZombi");
            // The nearest zombie is only searched for while a zombie or boss zombie is in the scene.
            if (zombiSet.Length != 0 || BossZombi.Length != 0)
            {
                // The search starts from the first target, so a zombie farther away than it is
                // not picked.
                zombiTarget = Target;
                for (int k = 0; k < BossZombi.Length; k++)
                {
                    //자신과 가장 가까운 좀비와의 거리를 구한다.
                    float d = Vector2.Distance(gameObject.transform.position, BossZombi[k].transform.position);
                    // Boss zombies are checked first, and with <= a later object at the same
                    // distance wins. A regular zombie tied with a boss therefore takes over.
                    if (d <= Vector2.Distance(gameObject.transform.position, zombiTarget.transform.position))
                    {
                        //계산된 거리를 가장 가까운 거리로 셋팅한다.
                        zombiTarget = BossZombi[k];
                    }
                }
                for (int i = 0; i < zombiSet.Length; i++)
                {
                    //자신과 가장 가까운 좀비와의 거리를 구한다.
                    float d = Vector2.Distance(gameObject.transform.position, zombiSet[i].transform.position);
                    if (d <= Vector2.Distance(gameObject.transform.position, zombiTarget.transform.position))
                    {
                        //계산된 거리를 가장 가까운 거리로 셋팅한다.
                        zombiTarget = zombiSet[i];
                    }
                }
                // The Slerp moves RotateSpeed * deltaTime of the remaining angle each frame, about
                // 0.05 at speed 3 and 60 fps. The timer resets only when the rotation matches
                // exactly.
                if (Time.time - time >= Tracking)
                {
                    // While fleeing, the survivor turns to face the zombie even as it moves away.
                    Vector2 direction = zombiTarget.transform.position - transform.position;

                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

                    Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);


                    transform.rotation = Quaternion.Slerp(transform.rotation, rotation, RotateSpeed * Time.deltaTime);
                    if (transform.rotation == rotation)
                    {
                        time = Time.time;
                    }
                }

                float findZ_disc = Vector2.Distance(gameObject.transform.position, zombiTarget.transform.position);

                // The survivor's position plus the offset pointing away from the zombie.
                Vector3 targetPos = gameObject.transform.position + (gameObject.transform.position - zombiTarget.transform.position);

                // Example: a survivor at (2,0) with a zombie at (5,0) heads for (-1,0), three
                // units further from the zombie.
                if (findZ_disc <= 7f)
                {
                    agent.SetDestination(targetPos);
                }
                else
                {
                    // Beyond 7 units from the nearest zombie, the survivor goes back to following
                    // the player.
                    float findP_disc = Vector2.Distance(gameObject.transform.position, player.transform.position);

                    if (Time.time - time >= Tracking)
                    {
                        Vector2 direction = player.transform.position - transform.position;

                        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

                        Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);


                        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, RotateSpeed * Time.deltaTime);
                        if (transform.rotation == rotation)
                        {
                            time = Time.time;
                        }
                    }
                    // Farther than 2 units it keeps walking to the player; closer than that the
                    // agent stops so survivors don't pile onto the player.
                    if (findP_disc > 2f)
                    {
                        agent.SetDestination(player.transform.position);
                    }
                    else
                    {
                        agent.Stop();
                    }
                }
            }
            else
            {
                // Same turning step as the branches above, toward the player.
                if (Time.time - time >= Tracking)
                {
                    //방향 구하기
                    Vector2 direction = player.transform.position - transform.position;

                    //direction으로부터 회전 각도 구하기
                    //Mathf.Atan2(Y, X) *라디안 -> 도(Degree);
                    float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

                    //회전할 각도를 기준으로 Forward 방향으로 값 생성
                    Quaternion rotation = Quaternion.AngleAxis(angle, Vector3.forward);

                    //회전시키기
                    transform.rotation = Quaternion.Slerp(transform.rotation/*회전하고 있는 방향*/, rotation/*향하는 방향*/, RotateSpeed * Time.deltaTime);
                    if (transform.rotation == rotation)
                    {
                        time = Time.time;
                    }
                }

                float findP_disc = Vector2.Distance(gameObject.transform.position, player.transform.position);
                if (findP_disc > 2f)
                {
                    agent.SetDestination(player.transform.position);
                }
                else
                {
                    agent.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Tints the survivor and posts the bite message. The swap to a zombie comes one second later
    /// in ZombiGo.
    /// </summary>
    public void Die()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("생존자 한명이 좀비에게 물렸습니다.");
                break;
            default:
                DataManager.Instance.ChangeMassage("One human bitten the zombie.");
                break;
        }
        gameObject.GetComponent<SpriteRenderer>().color = new Vector4(255, 0, 0, 255);
        Invoke("ZombiGo", 1f);
    }

    public void ZombiGo()
    {
        SoundManager.Instance.PlaySound("HumanDie");
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("생존자 한명이 좀비가 되었습니다.");
                break;
            default:
                DataManager.Instance.ChangeMassage("One human became a zombie.");
                break;
        }
        // The assigned zombi object is moved to the survivor's spot and switched on before the
        // survivor is destroyed.
        zombi.transform.position = gameObject.transform.position;
        zombi.SetActive(true);
        Destroy(CommentText);
        Destroy(gameObject);
    }

    public void ExitHuman()
    {
        // The game manager's StageClear pays a survivor bonus for each count added here.
        DataManager.Instance.ExitHuman += 1;
        Destroy(CommentText);
        Destroy(gameObject);
    }
}
