// Stand-in for Unity's built-in components, assets, coroutine waits, Time, Input and Screen: they
// keep their state and nothing is drawn or heard. Not Unity: only what the scripts call.
using System.Linq;

namespace UnityEngine {

	public class Material {

		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Each renderer has its own Material; a clone gets a copy.
	/// </summary>
	public class Renderer : Component {

		public bool enabled = true;
		public Material material = new Material();
	}

	public class LineRenderer : Renderer {

		internal Vector3[] positions = new Vector3[0];

		public void SetPositions (Vector3[] positions) {
			this.positions = positions.ToArray();
		}
	}

	/// <summary>
	/// Its time runs while it plays, at the rate of the frames.
	/// </summary>
	public class ParticleSystem : Component {

		public float time;
		public bool isPlaying { get; private set; }
		private float startSize;
		private Color color = new Color(1f, 1f, 1f, 1f);

		public struct MainModule {
			internal ParticleSystem system;
			public float startSize { get { return system.startSize; } set { system.startSize = value; } }
		}

		public struct ColorOverLifetimeModule {
			internal ParticleSystem system;
			public Color color { get { return system.color; } set { system.color = value; } }
		}

		public MainModule main {
			get {
				return new MainModule { system = this };
			}
		}

		public ColorOverLifetimeModule colorOverLifetime {
			get {
				return new ColorOverLifetimeModule { system = this };
			}
		}

		/// <summary>
		/// Sets the system to t seconds, paused.
		/// </summary>
		public void Simulate (float t) {
			time = t;
			isPlaying = false;
		}

		public void Play () {
			isPlaying = true;
		}

		public void Pause () {
			isPlaying = false;
		}
	}

	/// <summary>
	/// A trigger sphere of half the object's largest scale.
	/// </summary>
	public class Collider : Component {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {

		public AudioClip clip;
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

	public class Canvas : Behaviour {
	}

	public struct Bounds {

		public Vector3 extents;
	}

	public class Sprite : Object {

		public Bounds bounds;
	}

	public class WaitForFixedUpdate {
	}

	public class WaitForSeconds {

		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {

		public static float time { get; internal set; }
	}

	public static class Input {

		internal static bool mouseDown;

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && mouseDown;
		}
	}

	public static class Screen {

		public static int width { get { return 1000; } }
	}
}
