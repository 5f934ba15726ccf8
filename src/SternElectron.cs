/*
 * Moves an electron through its waypoints in order, one segment at a time, and stops at the last
 * one. Start advances its particle system by ten seconds.
 */
using UnityEngine;

public class SternElectron : MonoBehaviour {

	public float speed;

	[HideInInspector]
	public Transform[] waypoints;

	private int index;
	private int i;
	private bool moving = true;

	private void Start () {

		GetComponent<ParticleSystem>().Simulate(10f);

	}
	
	private void Update () {

		if (!moving)
			return;

		// i counts frames within the segment; t reaches 1 after speed times the segment length in
		// frames.
		transform.position = Vector3.Lerp(waypoints[index].position, waypoints[index + 1].position, i / (speed * (waypoints[index + 1].position - waypoints[index].position).magnitude));
		
		i++;

		// Within about 0.32 units (square root of 0.1) it snaps to the next point and starts the
		// following segment. Stopping at the last index keeps index + 1 in range.
		if ((transform.position - waypoints[index + 1].position).sqrMagnitude < 0.1f) {
			transform.position = waypoints[index + 1].position;
			index++;
			i = 0;

			if (index >= waypoints.Length - 1) {
				moving = false;
			}
		}

	}
}
