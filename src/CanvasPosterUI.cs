/*
 * Drives a poster's interactive overlay from image tracking. While the tracked image is lost, it
 * hides and clears the input field and special text and resets the graph colour. It also mirrors
 * tracking into the sibling CanvasFade's playing flag. Once CanvasFade's index reaches the end of
 * its times array, the input field fades in once. Interact starts a fade for child 0 (input field)
 * or child 1 (special text plus its audio clip).
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CanvasPosterUI : MonoBehaviour
{
	public Transform interactables;

	public string[] specialTexts;
	public AudioClip[] audios;
	public AudioSource source;

	public Graph graph;

	private CanvasFade script;

	public DefaultTrackableEventHandler image;

	// Start is called before the first frame update
	void Start()
    {
		script = GetComponent<CanvasFade>();
	}

    // Update is called once per frame
    void Update()
    {
		if (!image.tracking)
		{
			interactables.GetChild(0).GetComponent<TMP_InputField>().interactable = false;
			interactables.GetChild(0).GetComponent<Image>().color = Color.clear;
			interactables.GetChild(0).GetComponent<TMP_InputField>().text = string.Empty;
			interactables.GetChild(1).GetComponent<TextMeshProUGUI>().color = Color.clear;
			graph.ResetColor();
		}
		script.playing = image.tracking;

		if (script.index == script.times.Length)
		{
			Interact(0, 0);
			// Pushing index past times.Length keeps this branch from firing again on later frames.
			script.index++;
		}
	}

	public void Interact(int index, int special)
	{
		StartCoroutine(Fade(index, special));

		if(index == 1)
		{
			// The same special value indexes both audios and specialTexts.
			source.clip = audios[special];
			source.Play();
		}
	}

	IEnumerator Fade(int index, int special)
	{
		float alpha = 0;

		while (alpha < 1)
		{
			// About twenty steps of 0.05, one per fixed update, take alpha to roughly 1.
			alpha += 0.05f;

			switch (index)
			{
				case 0:
					interactables.GetChild(index).GetComponent<TMP_InputField>().interactable = true;
					// Halving alpha caps the input field background at half opacity.
					interactables.GetChild(index).GetComponent<Image>().color = new Color(1, 1, 1, alpha / 2);
					break;
				case 1:
					interactables.GetChild(index).GetComponent<TextMeshProUGUI>().text = specialTexts[special].Replace("\\n", "\n");
					interactables.GetChild(index).GetComponent<TextMeshProUGUI>().color = new Color(script.color.r, script.color.g, script.color.b, alpha);
					break;
			}

			yield return new WaitForFixedUpdate();
        }
    }
}
