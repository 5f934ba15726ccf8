/*
 * Grows a sphere by 0.5 per frame from zero, and destroys it once it reaches maxScale. While it
 * grows, each touched Sensor object gets two five-ball stacks, one above and one below it. Balls
 * made later in the growth are smaller and have a shifted hue.
 */
using UnityEngine;

public class BigBall : MonoBehaviour
{
    public GameObject ballPrefab;
    private float scale;
    private float maxScale = 5f;

    void Update()
    {
        transform.localScale = Vector3.one * scale;
        // Scale is applied before it is incremented, so the shown sizes run 0, 0.5 … 4.5, and the
        // object is destroyed on the tenth frame.
        scale += 0.5f;
        if(scale >= maxScale)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Sensor"))
        {
            int n = 5;
            for(int i = 0; i < n; i++)
            {
                Transform ball = Instantiate(ballPrefab, transform.parent).transform;
                ball.localPosition = new Vector3(col.transform.localPosition.x, transform.localPosition.y, col.transform.localPosition.z) + (Vector3.up * i * 0.1f);
                // Ball size shrinks with stack position and with growth; at scale 2.5, ball 0 gets
                // 0.2·5/5·2.5/5 = 0.1.
                ball.localScale = Vector3.one * 0.2f * (n - i) / n * (maxScale - scale) / maxScale;
                // Hue starts at scale/maxScale and rises 0.05 per ball.
                ball.GetComponent<Renderer>().material.color = Color.HSVToRGB(0.25f * i / n + scale / maxScale, 1f, 1f);
            }
            for(int i = 0; i < n; i++)
            {
                Transform ball = Instantiate(ballPrefab, transform.parent).transform;
                ball.localPosition = new Vector3(col.transform.localPosition.x, transform.localPosition.y, col.transform.localPosition.z) - (Vector3.up * i * 0.1f);
                ball.localScale = Vector3.one * 0.2f * (n - i) / n * (maxScale - scale) / maxScale;
                ball.GetComponent<Renderer>().material.color = Color.HSVToRGB(0.25f * i / n + scale / maxScale, 1f, 1f);
            }
        }
    }
}
