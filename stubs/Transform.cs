// Stand-in for Unity's Transform: a pose under its parent, with the world pose worked out through
// the parents' position, rotation and scale. Not Unity: only what the scripts and the player call.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }
		private List<Transform> children = new List<Transform>();

		public int childCount {
			get {
				return children.Count;
			}
		}

		public Vector3 position {
			get {
				return parent ? parent.TransformPoint(localPosition) : localPosition;
			}
			set {
				localPosition = parent ? parent.InverseTransformPoint(value) : value;
			}
		}

		public Quaternion rotation {
			get {
				return parent ? parent.rotation * localRotation : localRotation;
			}
			set {
				localRotation = parent ? new Quaternion(N.Quaternion.Inverse(parent.rotation.q)) * value : value;
			}
		}

		/// <summary>
		/// Degrees applied z, then x, then y; read back in 0..360.
		/// </summary>
		public Vector3 localEulerAngles {
			get {
				Vector3 right = localRotation * Vector3.right;
				Vector3 up = localRotation * Vector3.up;
				Vector3 forward = localRotation * Vector3.forward;
				float x = Mathf.Atan2(-forward.y, Mathf.Sqrt(forward.x * forward.x + forward.z * forward.z));
				float y = Mathf.Atan2(forward.x, forward.z);
				float z = Mathf.Atan2(right.y, up.y);
				if (Mathf.Cos(x) < 1e-4f) {
					y = Mathf.Atan2(-right.z, right.x);
					z = 0f;
				}
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
			set {
				localRotation = Quaternion.Euler(value);
			}
		}

		private static float Degrees (float radians) {
			// Rounded to three decimals here, whereas Unity returns the angles unrounded.
			float degrees = Mathf.Repeat(System.MathF.Round(radians * Mathf.Rad2Deg, 3), 360f);
			return degrees < 360f ? degrees + 0f : 0f;
		}

		public Vector3 up {
			get {
				return rotation * Vector3.up;
			}
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// Unlike Unity, keeping the world pose here leaves localScale unchanged, so the world
		/// scale changes under a scaled parent.
		/// </summary>
		public void SetParent (Transform parent, bool worldPositionStays) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public void Translate (Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Rotate (Vector3 eulers, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) {
				localRotation = localRotation * Quaternion.Euler(eulers);
			} else {
				rotation = Quaternion.Euler(eulers) * rotation;
			}
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle) {
			Quaternion turn = new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), angle * Mathf.Deg2Rad));
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		internal Vector3 TransformPoint (Vector3 point) {
			Vector3 local = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			return parent ? parent.TransformPoint(local) : local;
		}

		internal Vector3 InverseTransformPoint (Vector3 point) {
			Vector3 local = new Quaternion(N.Quaternion.Inverse(localRotation.q)) * ((parent ? parent.InverseTransformPoint(point) : point) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		internal Vector3 lossyScale {
			get {
				Vector3 scale = parent ? parent.lossyScale : Vector3.one;
				return new Vector3(scale.x * localScale.x, scale.y * localScale.y, scale.z * localScale.z);
			}
		}
	}
}
