/*
 * A coin spawned at the zombi transform's position. While the player lives it moves toward the
 * player at moveSpeed whenever auto collection is on or the player is closer than 0.8 units.
 * Within disc it pays gold and destroys itself.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
    protected GameObject player;
    public Transform zombi;

    public float disc = 0.5f;
    public int moveSpeed = 10;
    public float RotateSpeed = 10f;
    public float Tracking = 0.1f;

    public int goldUp = 1;

    private void Awake()
    {
        this.gameObject.transform.position = zombi.position;
    }

    private void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if (DataManager.Instance.playerDie == false)
        {
            float findP_disc = Vector2.Distance(this.gameObject.transform.position, player.transform.position);

            // AutoGet set to 1, or the auto-collect flag set by the game manager, pulls the coin
            // in from any distance.
            if (DataManager.Instance.AutoGet == 1 || DataManager.Instance.AutoButtonDisposable)
            {
                Vector2 direction = player.transform.position - this.transform.position;
                this.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime);
            }
            else if (findP_disc < 0.8)
            {
                Vector2 direction = player.transform.position - this.transform.position;
                this.transform.Translate(direction.normalized * moveSpeed * Time.deltaTime);
            }

            if (findP_disc <= disc)
            {
                Die();
            }
        }
    }

    public void Die()
    {
        SoundManager.Instance.PlaySound("Coin");
        // Payout is goldUp * (1 + (int)(stage * 0.3)) * HumanCount. At stage 5 with 3 survivors: 1
        // * (1 + 1) * 3 = 6 gold. With no survivors it pays nothing.
        DataManager.Instance.gold += goldUp * (1 + (int)(DataManager.Instance.stage * 0.3f)) * DataManager.Instance.HumanCount;
        Destroy(this.gameObject);
    }
}
