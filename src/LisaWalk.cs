/*
 * Walks a sprite right using a frame cycle until local x reaches −500. It then switches to a
 * standing sprite and fades in the bubble and the canvas's first text. Once that fade ends it
 * starts canvas playback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LisaWalk : MonoBehaviour
{
    public Sprite[] cycle;
    public Sprite still;
    public Image bubble;
    public CanvasFade canvas;
    public DefaultTrackableEventHandler[] images;
    private float index = 0f;
    private bool playing = true;

    void FixedUpdate()
    {
        if(!playing) return;
        // Once playing is cleared, the else branch has run exactly once.
        if(transform.localPosition.x < -500f)
        {
            if(index >= cycle.Length)
            {
                index = 0f;
            }
            Sprite frame = cycle[(int)index];
            GetComponent<Image>().sprite = frame;
            // Step and frame rate scale with Screen.width; a width of 1000 moves 6 units and
            // advances 0.35 frames per physics step.
            transform.Translate(Vector3.right * 0.006f * Screen.width, Space.Self);
            // Scale is taken from the sprite's bounds so each frame keeps its proportions.
            transform.localScale = frame.bounds.extents * 2f;

            index += 0.00035f * Screen.width;

        }
        else
        {
            GetComponent<Image>().sprite = still;
            transform.localScale = still.bounds.extents * 2f;
            StartCoroutine(Fade());
            playing = false;
        }
    }

    IEnumerator Fade()
    {
        float alpha = 0f;
        while(alpha < 1f)
        {
            alpha += 0.05f;
            bubble.color = new Color(1f, 1f, 1f, alpha);
            canvas.allTexts.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().color = new Color(1f, 1f, 1f, alpha);
            yield return new WaitForFixedUpdate();
        }
        // Playback begins only after the bubble is fully shown.
        canvas.playing = true;
    }
}
