/*
 * While the image is tracked or scene 6 is active, each mouse press spawns an electron and sends
 * it down one of four waypoint paths. Otherwise every electron it spawned is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stern : MonoBehaviour {

	public GameObject electronPrefab;
	public Transform waypoints;
	public DefaultTrackableEventHandler image;
	public Root root;

	private List<Transform> electrons = new List<Transform>();

	private void Update () {

		if ((image != null && image.tracking) || (root != null && root.active == 6)) {

			if (Input.GetMouseButtonDown(0)) {

				Transform electron = Instantiate(electronPrefab, transform).transform;
				electron.localRotation = Quaternion.identity;

				electron.position = waypoints.GetChild(0).GetChild(0).position;

				// The nested coin flips give n = 0 with probability 1/2, n = 1 with 1/4, and n = 2
				// or 3 with 1/8 each.
				int n;
				if (Random.value >= 0.5f) {
					if (Random.value >= 0.5f) {
						if (Random.value >= 0.5f) {
							n = 3;
						} else {
							n = 2;
						}
					} else {
						n = 1;
					}
				} else {
					n = 0;
				}

				electron.GetComponent<SternElectron>().waypoints = waypoints.GetChild(n).GetComponent<Waypoints>().path;

				electrons.Add(electron);

			}

		} else {

			// The list keeps the spawned electrons so they can be removed here. It is then cleared
			// so destroyed objects are not visited again.
			foreach (Transform child in electrons) {
				Destroy(child.gameObject);
			}
			electrons.Clear();


		}

	}
}
