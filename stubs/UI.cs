// Stand-in for Unity UI (Image, Slider), Unity's video player and TextMesh Pro: they keep their
// state and nothing is drawn or played. Not these packages: only what the scripts call.
using UnityEngine;

namespace UnityEngine.UI {

	public class Image : Behaviour {

		public Color color = new Color(1f, 1f, 1f, 1f);
		public Sprite sprite;
	}

	public class Slider : Behaviour {

		public float maxValue = 1f;
		private float current;

		public float value {
			get {
				return current;
			}
			set {
				current = System.Math.Clamp(value, 0f, maxValue);
			}
		}
	}
}

namespace UnityEngine.Video {

	public class VideoPlayer : Behaviour {

		public double time;
		private bool playing;

		public bool isPlaying {
			get {
				return enabled && playing;
			}
		}

		public void Play () {
			playing = true;
		}
	}
}

namespace TMPro {

	public class TMP_InputField : Behaviour {

		public string text = string.Empty;
		public bool interactable = true;
	}

	public class TextMeshProUGUI : Behaviour {

		public string text = string.Empty;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}
}
