/*
 * Shows one wave prefab at a time under a shared parent, destroying any earlier wave. The
 * permanent zero object is hidden rather than destroyed. Losing tracking or leaving scene 10
 * clears the waves and shows zero again.
 */
using UnityEngine;

public class Quantisation : MonoBehaviour {

	public GameObject[] prefabs;
	public Transform waves;
	public GameObject zero;
	public DefaultTrackableEventHandler image;
	public Root root;

	public void Spawn (int n) {
		
		foreach (Transform child in waves) {
			if (child != zero.transform) {
				Destroy(child.gameObject);
			} else {
				zero.SetActive(false);
			}
		}

		// Spawn(-1) only clears; Update uses it that way.
		if (n >= 0) {
			Transform wave = Instantiate(prefabs[n], waves).transform;
			wave.localPosition = Vector3.zero;
			wave.localRotation = Quaternion.identity;
		}
		
	}

	private void Update () {

		if ((image != null && !image.tracking) || (root != null && root.active != 10)) {

			Spawn(-1);
			zero.SetActive(true);

		}

	}
}
