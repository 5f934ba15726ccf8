/*
 * Holds an ordered array of transforms that Stern passes to each electron as its path.
 */
using UnityEngine;

public class Waypoints : MonoBehaviour {

	public Transform[] path;
}
