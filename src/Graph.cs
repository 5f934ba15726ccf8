/*
 * Builds two n by n grids of Dots across length. One grid floats at computed heights inside the
 * scaled room, and the other lies flat under ground's parent. ResetColor reads a percentage from
 * input and greys both grids' dots below that fraction of their height range.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Graph : MonoBehaviour
{
    public int n;   // every nth dot
    public GameObject dotPrefab;
    public Transform room;
    public Transform ground;
    public TMP_InputField input;
    public CanvasPosterUI canvas;
    public DefaultTrackableEventHandler image;

    /// <summary>
    /// 47.12389 ≈ 15π.
    /// </summary>
    private float length = 47.12389f;   // sin(x) where 0 <= x <= 15pi
    private List<Dot> dots = new List<Dot>();

    void Start()
    {
        room.localScale = Vector3.one * length;
        // floating graph
        for(int i = 0; i < Mathf.Pow(n, 2); i++)
        {
            Transform dot = Instantiate(dotPrefab, transform).transform;
            // i % n is the column and i / n the row, using integer division before the float cast.
            // With n=10, x runs from −23.56 to 18.85, one step short of +length/2.
            dot.localPosition = new Vector3(i % n / (float)n * length - length / 2f, 0f, i / n / (float)n * length - length / 2f);
            dot.localRotation = Quaternion.identity;
            // Set before the Dot's Start runs, which reads it.
            dot.GetComponent<Dot>().floating = true;
            dots.Add(dot.GetComponent<Dot>());
        }
        // ground graph
        ground.localScale = Vector3.one * length / 10;
        for(int i = 0; i < Mathf.Pow(n, 2); i++)
        {
            Transform dot = Instantiate(dotPrefab, ground.parent).transform;
            dot.localPosition = new Vector3(i % n / (float)n * length - length / 2f, 0f, i / n / (float)n * length - length / 2f);
            dot.localRotation = Quaternion.identity;
            dot.GetComponent<Dot>().floating = false;
            dots.Add(dot.GetComponent<Dot>());
        }
    }

    public void ResetColor()
    {
        float percentage;
        if(image.tracking)
        {
            // Empty or non-numeric input counts as 0; the value is clamped to 0 to 100 first.
            int.TryParse(input.text, out int value);
            percentage = Mathf.Clamp(value, 0, 100) / 100f;
            
            int index = 0;
            // A non-zero index is passed only at 0% (index 1) or 100% (index 2); other values pass
            // 0.
            if(percentage == Mathf.Round(percentage))
                index = (int)percentage + 1;
            canvas.Interact(1, index);
        }
        else
        {
            // With tracking lost, percentage 0 restores every dot's color.
            percentage = 0f;
        }
        
        
        foreach(Dot dot in dots)
        {
            dot.ResetColor(percentage);
        }
    }
}
