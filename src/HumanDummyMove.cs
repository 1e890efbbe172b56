/*
 * Keeps this object on the human's position after each frame's updates.
 */
using UnityEngine;

public class HumanDummyMove : MonoBehaviour
{
    public GameObject human;

    void LateUpdate()
    {
        transform.position = human.transform.position;
    }
}
