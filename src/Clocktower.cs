/*
 * Spawns n electrons next to this object, each told to orbit this transform.
 */
using UnityEngine;

public class Clocktower : MonoBehaviour
{
    public GameObject electronPrefab;
    public int n;   // electrons

    void Start()
    {
        for(int i = 0; i < n; i++)
        {
            Transform electron = Instantiate(electronPrefab, transform.parent).transform;
            electron.GetComponent<Electron>().clocktower = transform;
            // x and z are each 3 to 6 units with a random sign, so no electron starts within 3
            // units of either axis; height is 0 to 5.
            electron.localPosition = new Vector3((3 + Random.value * 3) * (Mathf.RoundToInt(Random.value) * 2 - 1), Random.value * 5, (3 + Random.value * 3) * (Mathf.RoundToInt(Random.value) * 2 - 1));
            electron.localRotation = Quaternion.identity;
        }
    }
}
