/*
 * Each frame, orbits its clocktower by a random 3 to 6 degrees about its own up axis and spins in
 * place.
 */
using UnityEngine;

public class Electron : MonoBehaviour
{
    public Transform clocktower;

    void Update()
    {
        transform.RotateAround(clocktower.position, transform.up, Random.Range(3f, 6f));
        transform.Rotate(transform.up * 5f);
    }
}
