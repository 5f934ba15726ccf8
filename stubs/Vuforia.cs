// Stand-in for Vuforia's image-target script: no camera here, so the player sets tracking while
// the poster's image is seen.
using UnityEngine;

public class DefaultTrackableEventHandler : MonoBehaviour {

	public bool tracking;
}
