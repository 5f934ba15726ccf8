/*
 * Reveals the texts under allTexts one at a time. While playing, each times entry is the wait in
 * seconds before fading in the next text and fading out the previous one. Losing image tracking
 * hides all texts, and clearing playing resets the sequence to index 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CanvasFade : MonoBehaviour
{
    public Transform allTexts;
    public float[] times;
    public Color color;
    public bool playing;
    public DefaultTrackableEventHandler image;
    [HideInInspector]
    public int index;
    private float initTime;

    void Start()
    {
        // Only the first times.Length children are hidden, so allTexts needs at least that many.
        for(int i = 0; i < times.Length; i++)
        {
            allTexts.GetChild(i).GetComponent<TextMeshProUGUI>().color = Color.clear;
        }
    }

    void Update()
    {
        if (image && !image.tracking)
        {
            // Re-runs Start to hide every text on each frame the image is lost.
            Start();
        }
        
        if(playing)
        {
            if(index >= times.Length)
            {
                return;
            }
            // Each wait is measured from the previous fade's start, not from when playback began.
            if(Time.time - initTime >= times[index])
            {
                StartCoroutine(Fade(index));
                initTime = Time.time;
                index++;
            }
        }
        else    // reset
        {
            initTime = Time.time;
            index = 0;
        }
    }

    IEnumerator Fade(int index)
    {
        float alpha = 0f;
        while(alpha < 1f)
        {
            // Twenty steps of 0.05, one per fixed update, make a fade last 20 physics steps.
            alpha += 0.05f;
            allTexts.GetChild(index).GetComponent<TextMeshProUGUI>().color = new Color(color.r, color.g, color.b, alpha);
            if(index >= 1)
            {
                allTexts.GetChild(index-1).GetComponent<TextMeshProUGUI>().color = new Color(color.r, color.g, color.b, 1f - alpha);
            }
            yield return new WaitForFixedUpdate();
        }
    }
}
