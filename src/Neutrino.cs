/*
 * Flies forward 0.5 units per frame. When it touches a Sensor it marks it red and spawns two
 * five-ball stacks along the parent's up axis. It also places a BigBall at the hit point, which
 * carries the burst on to nearby sensors.
 */
using UnityEngine;

public class Neutrino : MonoBehaviour
{
    public GameObject ballPrefab;
    public GameObject bigBallPrefab;

    void Update()
    {
        transform.Translate(Vector3.forward * 0.5f, Space.Self);
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.CompareTag("Sensor"))
        {
            col.gameObject.GetComponent<Renderer>().material.color = Color.red;
            int n = 5;
            for(int i = 0; i < n; i++)
            {
                Transform ball = Instantiate(ballPrefab, transform.parent).transform;
                // Balls step 0.1 apart and shrink from 0.2 down to 0.04 for i = 4.
                ball.position = transform.position + (transform.parent.up * i * 0.1f);
                ball.localScale = Vector3.one * 0.2f * (n - i) / n;
                // Hue runs from 0 (red) to 0.2 across the stack.
                ball.GetComponent<Renderer>().material.color = Color.HSVToRGB(0.25f * i / n, 1f, 1f);
            }
            for(int i = 0; i < n; i++)
            {
                Transform ball = Instantiate(ballPrefab, transform.parent).transform;
                ball.position = transform.position - (transform.parent.up * i * 0.1f);
                ball.localScale = Vector3.one * 0.2f * (n - i) / n;
                ball.GetComponent<Renderer>().material.color = Color.HSVToRGB(0.25f * i / n, 1f, 1f);
            }

            Transform bigBall = Instantiate(bigBallPrefab, transform.parent).transform;
            bigBall.position = transform.position;
        }
    }
}
