/*
 * Rotates the text colour's hue by 0.005 each frame and keeps saturation and value; Repeat wraps
 * the hue back to 0 after 1.
 */
using UnityEngine;
using TMPro;

public class TextColor : MonoBehaviour {

	private void Update () {

		TextMeshProUGUI tmp = GetComponent<TextMeshProUGUI>();
		Color.RGBToHSV(tmp.color, out float h, out float s, out float v);
		tmp.color = Color.HSVToRGB(Mathf.Repeat(h + 0.005f, 1f), s, v);

	}
}
