/*
 * Plays a two-phase scene in which two galaxies slide forward until the second comes within 0.5
 * units of this object. A black hole with particles and a growing line then replaces them. Losing
 * tracking or leaving scene 0 resets the phase, visibility and the galaxy positions stored in
 * Start. Radio toggles two black-hole children and the particle colour, using the button label as
 * its state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Quasar : MonoBehaviour {

	public Transform galaxies;
	public Transform blackHole;
	public LineRenderer line;
	public GameObject canvas;
	public TextMeshProUGUI text;
	public DefaultTrackableEventHandler image;
	public Root root;

	private int phase;
	private float len;
	private Vector3[] initPos = new Vector3[2];

	private void Start () {

		// The start positions are kept so that every reset puts the galaxies back where they
		// began.
		initPos[0] = galaxies.GetChild(0).localPosition;
		initPos[1] = galaxies.GetChild(1).localPosition;

	}

	private void Update () {

		if ((image != null && !image.tracking) || (root != null && root.active != 0)) {
			
			phase = 0;
			galaxies.gameObject.SetActive(true);
			blackHole.gameObject.SetActive(false);
			canvas.SetActive(false);

			galaxies.GetChild(0).localPosition = initPos[0];
			galaxies.GetChild(1).localPosition = initPos[1];

			// Returning here skips the rotation below, so the scene stays still while reset.
			return;
		}

		switch (phase) {
		case 0:
			galaxies.GetChild(0).Translate(Vector3.forward * 0.05f, Space.Self);
			galaxies.GetChild(1).Translate(Vector3.forward * 0.05f, Space.Self);
			if ((galaxies.GetChild(1).position - transform.position).magnitude < 0.5f) {
				phase = 1;
				len = 0;
				galaxies.gameObject.SetActive(false);
				blackHole.gameObject.SetActive(true);
				// Simulating 6 seconds ahead makes the particles appear already formed instead of
				// starting empty.
				blackHole.GetChild(2).GetComponent<ParticleSystem>().Simulate(6f);
				blackHole.GetChild(2).GetComponent<ParticleSystem>().Play();
			}
			break;
		case 1:
			ParticleSystem ps = blackHole.GetChild(2).GetComponent<ParticleSystem>();
			// Checking isPlaying makes the pause and canvas activation happen once, at 10 seconds
			// of particle time.
			if (ps.time >= 10f && ps.isPlaying) {
				ps.Pause();
				canvas.SetActive(true);
			}
			// The three points make a line symmetric about the origin; growing by 0.1 per frame,
			// it reaches full length 20 after about 200 frames.
			line.SetPositions(new Vector3[] {-Vector3.up * len, Vector3.zero, Vector3.up * len});
			if (len < 20f) {
				len += 0.1f;
			}
			break;
		}

		transform.Rotate(Vector3.up, Space.Self);
	}

	public void Radio () {

		blackHole.GetChild(0).gameObject.SetActive(!blackHole.GetChild(0).gameObject.activeSelf);
		blackHole.GetChild(1).gameObject.SetActive(!blackHole.GetChild(1).gameObject.activeSelf);
		ParticleSystem.ColorOverLifetimeModule colm = blackHole.GetChild(2).GetComponent<ParticleSystem>().colorOverLifetime;
		// The label still reads "Radio" when switching to radio, so it selects the reddish colour
		// before the label flips to "Visible".
		colm.color = (text.text == "Radio") ? new Color(1f, 0.3f, 0.3f, 1f) : new Color(0.9f, 0.25f, 0f, 1f);
		text.text = (text.text == "Radio") ? "Visible" : "Radio";

	}
}
