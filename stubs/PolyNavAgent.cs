// Stand-in for the PolyNav path-finding agent: with no navigation mesh here, it moves its object
// straight toward the destination at maxSpeed each frame until it arrives or is stopped.
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
    public float maxSpeed = 3.5f;
    public Vector2 primeGoal;
    public bool hasPath;

    public void SetDestination(Vector2 goal)
    {
        primeGoal = goal;
        hasPath = true;
    }

    public void Stop() { hasPath = false; }

    private void Update()
    {
        if (!hasPath) return;
        Vector2 toGoal = primeGoal - (Vector2)transform.position;
        float step = maxSpeed * Time.deltaTime;
        transform.position = toGoal.magnitude <= step ? (Vector3)primeGoal : transform.position + (Vector3)(toGoal.normalized * step);
        hasPath = toGoal.magnitude > step;
    }
}
