/*
 * Moves an object back and forth along waypoints given by another script, keeping its own z so it
 * stays in its layer. Assigning waypoints snaps it to a random one. Each frame, Update eases it
 * from the last point it reached toward the current waypoint. When a frame counter reaches its
 * target, that waypoint becomes the new start and the index advances.
 */
using UnityEngine;

public class Proton : MonoBehaviour {

	public float speed;

	[HideInInspector]
	public Transform[] waypoints {
		get {
			return _waypoints;
		}
		set {
			_waypoints = value;
			if (waypoints.Length > 1) {
				// A random start index lets many protons sharing one path begin spread out rather
				// than stacked.
				fakeIndex = Random.Range(0, waypoints.Length);
				initPos = transform.localPosition;
				transform.localPosition = waypoints[fakeIndex].localPosition;
				transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, initPos.z);
				initPos = transform.localPosition;
				pos = 0;
			}
		}
	}

	private Transform[] _waypoints;
	private int fakeIndex;
	private Vector3 initPos;
	private int pos;

	private void Update () {

		if (waypoints.Length > 1) {

			pos++;

			// PingPong turns the ever-growing fakeIndex into a back-and-forth index: with 3
			// waypoints, fakeIndex 0,1,2,3,4 gives i = 0,1,2,1,0.
			int i = (int)Mathf.PingPong(fakeIndex, waypoints.Length - 1);
			int j = (int)Mathf.PingPong(fakeIndex + 1, waypoints.Length - 1);

			transform.localPosition = Vector3.Lerp(initPos, waypoints[i].localPosition, pos / (speed * (waypoints[j].localPosition - waypoints[i].localPosition).magnitude));
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, initPos.z);

			// The leg lasts speed times the distance between waypoints i and j in frames, so
			// longer gaps take proportionally more frames.
			if (pos >= speed * (waypoints[j].localPosition - waypoints[i].localPosition).magnitude) {
				initPos = waypoints[i].localPosition;
				initPos = new Vector3(initPos.x, initPos.y, transform.localPosition.z);
				fakeIndex++;
				pos = 0;
			}

		}

	}
}
