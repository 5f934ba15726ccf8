/*
 * Drives a tunnelling scene with 20 protons created in Start under child 2. Phase, 0 or 1, chooses
 * the waypoint group and which of children 0 and 1 is drawn opaque. The slider's temperature sets
 * how many of that group's waypoints the protons use. Setting either value re-sends paths to all
 * protons, which restarts each at a random waypoint. The red object shows when phase is 0 and
 * temperature is at least 9300.
 */
using UnityEngine;
using UnityEngine.UI;


public class Tunneling : MonoBehaviour {

	public GameObject protonPrefab;
	public float length;
	public Transform waypoints;

	public Slider slider;
	public GameObject red;

	public Color col;
	public DefaultTrackableEventHandler image;
	public Root root;

	private int _phase;
	private int phase {
		get {
			return _phase;
		}
		// Every assignment, even of the same value, resets all protons, including the one Update
		// makes each frame while the scene is not shown.
		set {
			_phase = value;
			UpdateProtons();
		}
	}
	private int _temperature;
	private int temperature {
		get {
			return _temperature;
		}
		set {
			_temperature = value;
			UpdateProtons();
		}
	}
	private Transform[] protons;

	private void Start () {

		protons = new Transform[20];

		for (int i = 0; i < 20; i++) {
			Transform proton = Instantiate(protonPrefab, transform.GetChild(2)).transform;
			// Protons are spaced along z from -length/2 in steps of length/20; for length 10 they
			// sit at -5, -4.5, up to 4.5.
			proton.localPosition = waypoints.GetChild(phase).GetChild(0).localPosition + Vector3.forward * (i / 20f * length - length / 2f);
			proton.localRotation = Quaternion.identity;
			protons[i] = proton;
		}

		// Both setters call UpdateProtons, so they must run after the protons array is filled.
		ChangeTemperature();
		phase = 0;

	}

	private void Update () {

		transform.GetChild(phase).GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, 1f);
		// 1 - phase selects the other of the two children, which is made almost transparent.
		transform.GetChild(1 - phase).GetComponent<Renderer>().material.color = new Color(col.r, col.g, col.b, 0.01f);

		if ((image != null && !image.tracking) || (root != null && root.active != 2)) {

			phase = 0;
			return;

		}
	}

	public void ChangePhase (int newPhase) {
		phase = newPhase;

		red.SetActive(phase == 0 && temperature >= 9300);
	}
	public void ChangeTemperature () {
		temperature = (int)slider.value;
		// The slider value is subtracted from maxValue, so a higher temperature gives a lower
		// colour temperature for the handle colour.
		slider.transform.GetChild(1).GetChild(0).GetComponent<Image>().color = Mathf.CorrelatedColorTemperatureToRGB(slider.maxValue - temperature);

		red.SetActive(phase == 0 && temperature >= 9300);
	}

	private void UpdateProtons () {
		
		// The temperature sets how many waypoints are used, as a fraction of 10000: 5000 with 8
		// waypoints gives 4. A count of 0 or 1 leaves the protons standing still.
		int value = (int)((temperature / 10000f) * waypoints.GetChild(phase).childCount);

		Transform[] childs = new Transform[value];

		for (int i = 0; i < value; i++) {
			childs[i] = waypoints.GetChild(phase).GetChild(i);
		}

		foreach (Transform proton in protons) {
			proton.GetComponent<Proton>().waypoints = childs;
		}
	}
}
