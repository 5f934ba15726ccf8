/*
 * Grows bar child 0 and keeps marker child 1 just past its end, restarting while the image is lost
 * or root shows another child.
 */
using UnityEngine;

public class LymanAlpha : MonoBehaviour
{
    public DefaultTrackableEventHandler image;
    public Root root;

    private float l = 1f;

    void Update()
    {
        if((image && !image.tracking) || (root && root.active != 1))
        {
            l = 0.995f;
        }
        // While reset, 0.995 + 0.005 holds l at 1. Otherwise l grows 0.005 per frame up to about
        // 8.5.
        if(l < 8.5f)
        {
            l += 0.005f;
        }
        transform.GetChild(0).localScale = new Vector3(0.1f, l, 0.1f);
        transform.GetChild(0).localPosition = Vector3.right * l;
        // At l = 1 the marker sits at 2.25.
        transform.GetChild(1).localPosition = Vector3.right * (2 * l + 0.25f);
    }
}
