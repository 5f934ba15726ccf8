using UnityEngine;

/// <summary>
/// Makes the y scale oscillate between -initial and +initial at 0.1 per frame, starting at
/// +initial.
/// </summary>
public class Wave : MonoBehaviour {

	private Vector3 initScale;
	private float scale;

	private void Start () {
		initScale = transform.localScale;
		scale = 2 * initScale.y;
	}

	private void Update () {
		
		scale += 0.1f;

		transform.localScale = new Vector3(initScale.x, Mathf.PingPong(scale, 2 * initScale.y) - initScale.y, initScale.z);

	}
}
