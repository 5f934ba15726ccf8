/*
 * Spins its object one degree per frame about its own up axis.
 */
using UnityEngine;

public class Blackhole : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.up, Space.Self);
    }
}
