// Stand-in for the PolyNav path-finding agent: with no navigation mesh here, it moves its object
// straight toward the destination at maxSpeed each frame until it arrives or is stopped.
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 3.5f;
    public Vector2 destination;
    public bool moving;

    public void SetDestination(Vector2 goal)
    {
        destination = goal;
        moving = true;
    }

    public void Stop() { moving = false; }

    private void Update()
    {
        if (!moving) return;
        Vector2 toGoal = destination - (Vector2)transform.position;
        float step = maxSpeed * Time.deltaTime;
        transform.position = toGoal.magnitude <= step ? (Vector3)destination : transform.position + (Vector3)(toGoal.normalized * step);
        moving = toGoal.magnitude > step;
    }
}
