using UnityEngine;

/// <summary>
/// A plain box that the tank breaks.
/// </summary>
public class BoxLife : MonoBehaviour
{
    public void Die()
    {
        Destroy(gameObject);
    }
}
