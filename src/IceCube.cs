/*
 * Lays out an n by n sensor grid under child 0 and, on Fire, launches a neutrino from the camera
 * pose. When the image is lost or root shows another child, Update deletes every child after the
 * first three and darkens all sensors.
 */
using UnityEngine;

public class IceCube : MonoBehaviour
{
    public GameObject sensorPrefab;
    public int n;   // rows
    public float length;
    public GameObject neutrinoPrefab;

    public Transform cam;
    public DefaultTrackableEventHandler image;
    public Root root;

    void Start()
    {
        for(int i = 0; i < n*n; i++)
        {
            Transform sensor = Instantiate(sensorPrefab, transform.GetChild(0)).transform;
            // The grid starts at the parent origin and extends (n−1)·length along +x and +z.
            sensor.localPosition = (Vector3.right * (i % n) * length) + (Vector3.forward * (i / n) * length);
        }
    }

    void Update()
    {
        if((image && !image.tracking) || (root && root.active != 3))
        {
            foreach(Transform child in transform)
            {
                // Neutrinos, balls and big balls spawned during play are children here; the first
                // three children are kept.
                if(child != transform.GetChild(0) && child != transform.GetChild(1) && child != transform.GetChild(2))
                {
                    Destroy(child.gameObject);
                }
            }
            foreach(Transform child in transform.GetChild(0))
            {
                // Undoes the red that Neutrino sets on hit sensors.
                child.GetComponent<Renderer>().material.color = new Color(0.1f, 0.1f, 0.1f, 1f);
            }
        }
    }

    public void Fire()
    {
        Transform neutrino = Instantiate(neutrinoPrefab, transform).transform;
        // World pose is used so the neutrino flies along the camera's view.
        neutrino.position = cam.position;
        neutrino.rotation = cam.rotation;
    }
}
