using UnityEngine;

/// <summary>
/// A box that leaves one of its items where it stood when it breaks.
/// </summary>
public class ItemBox : MonoBehaviour
{
    public GameObject[] items;

    public void Die()
    {
        Instantiate(items[Random.Range(0, items.Length)], transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
