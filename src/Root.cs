/*
 * Switches which child scene is shown by enabling or disabling the renderers, audio sources, video
 * players and canvases under one child, leaving the GameObjects themselves active. Other scripts
 * compare active with their own index to decide whether to run or reset. SetActive offers the same
 * setter as a method taking an int.
 */
using UnityEngine;
using UnityEngine.Video;

public class Root : MonoBehaviour {

	public int active {
		get {
			return _active;
		}
		set {
			
			// A negative current value means no scene is shown, so there is nothing to hide.
			if (active >= 0) {
				// Passing true also collects components on inactive descendants, so nothing under
				// the old scene stays enabled.
				Renderer[] renderers = transform.GetChild(active).GetComponentsInChildren<Renderer>(true);
				AudioSource[] audios = transform.GetChild(active).GetComponentsInChildren<AudioSource>(true);
				VideoPlayer[] videos = transform.GetChild(active).GetComponentsInChildren<VideoPlayer>(true);
				Canvas[] canvases = transform.GetChild(active).GetComponentsInChildren<Canvas>(true);
				foreach (Renderer renderer in renderers) {
					renderer.enabled = false;
				}
				foreach (AudioSource audio in audios) {
					audio.enabled = false;
				}
				foreach (VideoPlayer video in videos) {
					video.enabled = false;
				}
				foreach (Canvas canvas in canvases) {
					canvas.enabled = false;
				}
			}

			// The old index must be used for hiding before it is overwritten here. A non-negative
			// new value must be below the child count for GetChild to succeed.
			_active = value;

			if (active >= 0) {
				Renderer[] renderers = transform.GetChild(active).GetComponentsInChildren<Renderer>(true);
				AudioSource[] audios = transform.GetChild(active).GetComponentsInChildren<AudioSource>(true);
				VideoPlayer[] videos = transform.GetChild(active).GetComponentsInChildren<VideoPlayer>(true);
				Canvas[] canvases = transform.GetChild(active).GetComponentsInChildren<Canvas>(true);
				foreach (Renderer renderer in renderers) {
					renderer.enabled = true;
				}
				foreach (AudioSource audio in audios) {
					audio.enabled = true;
				}
				foreach (VideoPlayer video in videos) {
					video.enabled = true;
					// Rewinding to time 0 makes each video start from the beginning every time its
					// scene is shown.
					video.time = 0;
					video.Play();
				}
				foreach (Canvas canvas in canvases) {
					canvas.enabled = true;
				}			
			}
		}
	}

	/// <summary>
	/// Starting at 10 enables nothing by itself; the first assignment disables everything under
	/// child 10.
	/// </summary>
	private int _active = 10;

	public void SetActive (int n) {
		active = n;
	}

}
