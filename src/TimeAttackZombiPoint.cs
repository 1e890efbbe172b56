/*
 * Spawner for time-attack enemies. A coroutine started in Start runs every 0.6 seconds, and while
 * at most 70 objects tagged Zombi exist it creates five enemies, each from one of four prefabs
 * picked with equal chance, placed above the player. The loop checks playerDie after each wait and
 * ends once it is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeAttackZombiPoint : MonoBehaviour
{
    public GameObject _ZombiPoint;
    public GameObject ZombiPrepab;
    public GameObject ZombiArcherPrepab;
    public GameObject ZombiKidPrepab;
    public GameObject ZombiClonePrepab;
    public GameObject player;
    public GameObject[] ZombiSet;



    public int zombiNumber = 1;
    public int zombiArcherNumber = 1;
    public int zombiKidNumber = 1;

    private void Start()
    {
        StartCoroutine("ZombiGo_Co");
    }
    IEnumerator ZombiGo_Co()
    {
        do
        {
            // The body also runs after death when StartTime is true, but the do-while stops the
            // coroutine at the next check once playerDie is true.
            if (DataManager.Instance.playerDie == false || DataManager.Instance.StartTime == true)
            {
                ZombiSet = GameObject.FindGameObjectsWithTag("Zombi");
                // The cap is checked before a batch, so a count of 70 still lets five more spawn,
                // reaching 75.
                if (ZombiSet.Length <= 70)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Integer Random.Range excludes 4, giving 0 to 3, one value per prefab.
                        int iRandom = Random.Range(0, 4);

                        if (iRandom == 0)
                        {
                            GameObject _zombi = GameObject.Instantiate(ZombiPrepab, player.transform.position, _ZombiPoint.transform.rotation);
                            // Enemies spawn at the player's position and then shift by -4 to 4
                            // sideways and 10 to 15 upward, so they appear above the player;
                            // GetComponentInChildren checks the object itself first, so this moves
                            // the spawned root's own Transform.
                            _zombi.GetComponentInChildren<Transform>().position += new Vector3(Random.Range(-4f, 4f), Random.Range(10, 15f), 0);
                        }
                        if (iRandom == 1)
                        {
                            GameObject _zombi = GameObject.Instantiate(ZombiArcherPrepab, player.transform.position, _ZombiPoint.transform.rotation);
                            _zombi.GetComponentInChildren<Transform>().position += new Vector3(Random.Range(-4f, 4f), Random.Range(10, 15f), 0);
                        }
                        if (iRandom == 2)
                        {
                            GameObject _zombi = GameObject.Instantiate(ZombiKidPrepab, player.transform.position, _ZombiPoint.transform.rotation);
                            _zombi.GetComponentInChildren<Transform>().position += new Vector3(Random.Range(-4f, 4f), Random.Range(10, 15f), 0);
                        }

                        if (iRandom == 3)
                        {
                            GameObject _zombi = GameObject.Instantiate(ZombiClonePrepab, player.transform.position, _ZombiPoint.transform.rotation);
                            _zombi.GetComponentInChildren<Transform>().position += new Vector3(Random.Range(-4f, 4f), Random.Range(10, 15f), 0);
                        }
                    }


                }


            }
            yield return new WaitForSeconds(0.6f);
        }
        while (DataManager.Instance.playerDie == false);

    }

}
