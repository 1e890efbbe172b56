/*
 * A flamethrower fuel pickup. When the player comes within disc units it adds 10 fuel, capped at
 * flameMax, posts a message and destroys itself.
 */
using UnityEngine;

public class item_FireOil : MonoBehaviour
{
    public GameObject player;

    /// <summary>
    /// Distance in world units at which the player picks the item up.
    /// </summary>
    public float disc = 1f;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    private void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        if (DataManager.Instance.playerDie == false)
        {
            float findP_disc = Vector2.Distance(gameObject.transform.position, player.transform.position);

            if (findP_disc <= disc)
            {
                Die();
            }
        }
    }

    public void Die()
    {
        DataManager.Instance.flameCurrent += 10;
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean:
                DataManager.Instance.ChangeMassage("화염방사기를 충전하였습니다.");
                break;
            default:
                DataManager.Instance.ChangeMassage("The flamethrower was charged.");
                break;
        }
        // Example: with 95 fuel and flameMax at 100, the 10 added make 105, which is capped back
        // to 100.
        if (DataManager.Instance.flameCurrent >= DataManager.Instance.flameMax)
        {
            DataManager.Instance.flameCurrent = DataManager.Instance.flameMax;
        }
        Destroy(gameObject);
    }
}
