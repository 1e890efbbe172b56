/*
 * Pickup that switches the player into tank mode: while tank mode is off and the player is alive,
 * it checks each frame whether the player is within disc units, then calls GameManager.TankMode
 * and destroys itself.
 */
using UnityEngine;

public class TankMode : MonoBehaviour
{
    public GameObject player;
    public float disc = 1f;
    public GameObject game_OJ;
    private void Awake()
    {
        game_OJ = GameObject.FindGameObjectWithTag("GameManager");
    }

    private void Update()
    {
        if( DataManager.Instance.tankMode == false && DataManager.Instance.playerDie == false)
        {
            player = GameObject.FindGameObjectWithTag("Player");
            // Distance is measured in the XY plane, so with disc at 1 the player must come within
            // one world unit.
            float dis = Vector2.Distance(this.transform.position, player.transform.position);
            if (dis <= disc)
            {
                Die();
            }
        }

    }


    public void Die()
    {



        game_OJ.GetComponent<GameManager>().TankMode();


        Destroy(this.gameObject);
    }
}
