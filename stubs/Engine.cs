// The stand-in's own frame loop, standing in for Unity's player loop: it runs the scripts of the
// objects active in the hierarchy in Unity's order, presses the mouse for the next frame, and
// clears the scene for a fresh start. Not a Unity type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {

		private const float deltaTime = 0.02f;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public object wait;
			public float due;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroying = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int frame;
		private static bool click;

		/// <summary>
		/// Start, FixedUpdate, trigger overlaps, coroutines waiting for a fixed update, Update,
		/// coroutines waiting on time, then the destroys.
		/// </summary>
		public static void Frame () {
			// Time.time moves a fixed 0.02 s per frame here and FixedUpdate runs exactly once per
			// frame, whereas Unity advances by real frame time and may run FixedUpdate zero or
			// several times a frame.
			Time.time = frame * deltaTime;
			Input.mouseDown = click;
			click = false;
			// Only Start, FixedUpdate, Update and OnTriggerEnter are ever called; unlike Unity,
			// there is no Awake, OnEnable or OnDisable.
			List<MonoBehaviour> scripts = Running<MonoBehaviour>();
			foreach (MonoBehaviour script in scripts) {
				if (!script.started && Runs(script)) {
					script.started = true;
					Call(script, "Start");
				}
			}
			Call(scripts, "FixedUpdate");
			Touch();
			Step(true);
			Call(scripts, "Update");
			Step(false);
			foreach (ParticleSystem system in Running<ParticleSystem>()) {
				if (system.isPlaying) {
					system.time += deltaTime;
				}
			}
			foreach (GameObject gone in destroying) {
				Remove(gone);
			}
			destroying.Clear();
			Input.mouseDown = false;
			frame++;
		}

		/// <summary>
		/// A mouse click or tap, seen by the next frame.
		/// </summary>
		public static void Click () {
			click = true;
		}

		public static void Reset () {
			objects.Clear();
			destroying.Clear();
			routines.Clear();
			touching.Clear();
			frame = 0;
			Time.time = 0f;
			click = false;
		}

		/// <summary>
		/// One line, as Unity's console shows an exception.
		/// </summary>
		public static void Log (Exception e) {
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}

		internal static void Resume (Routine routine) {
			try {
				if (routine.steps.MoveNext()) {
					routine.wait = routine.steps.Current;
					routine.due = Time.time + (routine.wait is WaitForSeconds wait ? wait.seconds : 0f);
					if (!routines.Contains(routine)) {
						routines.Add(routine);
					}
					return;
				}
			} catch (Exception e) {
				Log(e);
			}
			routines.Remove(routine);
		}

		private static List<T> Running<T> () {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		private static bool Runs (MonoBehaviour script) {
			return script && script.enabled && script.gameObject.activeInHierarchy;
		}

		private static void Call (List<MonoBehaviour> scripts, string name) {
			foreach (MonoBehaviour script in scripts) {
				if (script.started && Runs(script)) {
					Call(script, name);
				}
			}
		}

		private static void Call (MonoBehaviour script, string name, params object[] args) {
			(Type, string) key = (script.GetType(), name);
			if (!methods.TryGetValue(key, out MethodInfo method)) {
				method = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try {
				method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Log(e);
			}
		}

		private static void Step (bool fixedUpdate) {
			foreach (Routine routine in routines.ToArray()) {
				if (!routine.owner) {
					routines.Remove(routine);
				} else if (routines.Contains(routine) && Runs(routine.owner) && (routine.wait is WaitForFixedUpdate) == fixedUpdate && Time.time >= routine.due) {
					Resume(routine);
				}
			}
		}

		/// <summary>
		/// Calls OnTriggerEnter on both objects when two trigger spheres begin to overlap.
		/// </summary>
		private static void Touch () {
			List<Collider> colliders = Running<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					(Collider, Collider) pair = (colliders[i], colliders[j]);
					// Any two colliders trigger each other here, whereas Unity also needs a
					// Rigidbody on one of them.
					if ((pair.Item1.transform.position - pair.Item2.transform.position).magnitude < Radius(pair.Item1) + Radius(pair.Item2)) {
						now.Add(pair);
						if (!touching.Contains(pair)) {
							Enter(pair.Item1, pair.Item2);
							Enter(pair.Item2, pair.Item1);
						}
					}
				}
			}
			touching = now;
		}

		private static float Radius (Collider collider) {
			Vector3 scale = collider.transform.lossyScale;
			return Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z))) / 2f;
		}

		private static void Enter (Collider self, Collider other) {
			foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>().ToArray()) {
				if (Runs(script)) {
					Call(script, "OnTriggerEnter", other);
				}
			}
		}

		private static void Remove (GameObject gone) {
			foreach (Transform child in gone.transform) {
				Remove(child.gameObject);
			}
			gone.gone = true;
			objects.Remove(gone);
			gone.transform.SetParent(null, false);
		}
	}
}
