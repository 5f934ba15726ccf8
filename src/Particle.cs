/*
 * Moves a particle one unit forward per physics step. Particles launched outside the slit angle
 * band are destroyed after passing the slit plane, and the rest stop near the screen.
 */
using UnityEngine;

public class Particle : MonoBehaviour
{
    void Start()
    {
        // Folds yaw into 0–180 so both sides of the fan compare against the same band.
        float y = transform.localEulerAngles.y > 180f ? 360f - transform.localEulerAngles.y : transform.localEulerAngles.y;
        initialZ = transform.localPosition.z;
        // Only yaw between slitAngle2 and slitAngle1 (12° to 15° by default) passes.
        killThis = y > slitAngle1 || y < slitAngle2;
    }

    private bool killThis;
    public bool stop;
    private float initialZ;
    public float slitAngle1 = 15f;
    public float slitAngle2 = 12f;
    public float slitSpan = 80f;
    public float slitDistance = 15f;
    public float screenDistance = 30f;

    void FixedUpdate()
    {
        if(killThis && transform.localPosition.z - initialZ > slitDistance)
        {
            Destroy(this.gameObject);
            return;
        }
        if(stop)
        {
            return;
        }
        // check if particle hits the back wall
        stop = transform.localPosition.z - initialZ > (this.screenDistance - 1f);
        transform.Translate(Vector3.forward, Space.Self);
    }
}
