// Stand-in for Unity's UnityEngine objects: Object, GameObject, Component, Behaviour and
// MonoBehaviour, built on the frames of Engine.cs. Not Unity: only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class HideInInspector : Attribute {
	}

	public class Object {

		internal virtual bool destroyed {
			get {
				return false;
			}
		}

		public static implicit operator bool (Object o) {
			return o is object && !o.destroyed;
		}

		public static GameObject Instantiate (GameObject original, Transform parent) {
			GameObject clone = Clone(original, parent);
			clone.name = original.name + "(Clone)";
			return clone;
		}

		private static GameObject Clone (GameObject original, Transform parent) {
			GameObject clone = new GameObject(original.name);
			clone.tag = original.tag;
			clone.activeSelf = original.activeSelf;
			clone.transform.SetParent(parent, false);
			clone.transform.localPosition = original.transform.localPosition;
			clone.transform.localRotation = original.transform.localRotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components.Skip(1)) {
				// MemberwiseClone keeps every reference field as it was, so a clone's fields that
				// pointed into the original hierarchy still point there; Unity's Instantiate
				// redirects such references to the matching objects in the copy.
				Component copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				copy.started = false;
				if (copy is Renderer renderer) {
					renderer.material = new Material { color = renderer.material.color };
				}
				clone.components.Add(copy);
			}
			foreach (Transform child in original.transform) {
				Clone(child.gameObject, clone.transform);
			}
			return clone;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			// Only whole GameObjects can be destroyed here, and passing a component throws on the
			// cast, whereas Unity's Destroy removes just that component.
			Engine.destroying.Add((GameObject)obj);
		}
	}

	public class GameObject : Object {

		public string name;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new List<Component>();
		internal bool gone;

		internal override bool destroyed {
			get {
				return gone;
			}
		}

		internal bool activeInHierarchy {
			get {
				return activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
			}
		}

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		internal bool started;

		internal override bool destroyed {
			get {
				return gameObject.gone;
			}
		}

		public Transform transform {
			get {
				return gameObject.transform;
			}
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T> (bool includeInactive) {
			List<T> found = new List<T>();
			if (includeInactive || gameObject.activeInHierarchy) {
				found.AddRange(gameObject.components.OfType<T>());
			}
			foreach (Transform child in transform) {
				found.AddRange(child.GetComponentsInChildren<T>(includeInactive));
			}
			return found.ToArray();
		}

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}
	}

	public class Behaviour : Component {

		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {

		public void StartCoroutine (IEnumerator routine) {
			Engine.Resume(new Engine.Routine { owner = this, steps = routine });
		}

		public void StopAllCoroutines () {
			Engine.routines.RemoveAll(routine => routine.owner == this);
		}
	}
}
