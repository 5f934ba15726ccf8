/*
 * Helpers for the scene tests: they run command lines in order and look up objects by name through
 * Program.Find. The scene and player are reached through static calls, so the assembly turns off
 * parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets a fresh scene of the player and drives it with the player's commands.
/// </summary>
public abstract class SceneTest {

	protected SceneTest () {
		Scene.Load();
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines) {
			Program.Run(line);
		}
	}

	protected static Transform Find (string name) {
		return Program.Find(name).transform;
	}

	protected static T Get<T> (string name) {
		return Program.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Lists only direct children. A null childName keeps all of them; otherwise the object name
	/// must match exactly.
	/// </summary>
	protected static Transform[] Children (string name, string childName = null) {
		return Find(name).Cast<Transform>().Where(child => childName == null || child.gameObject.name == childName).ToArray();
	}

	/// <summary>
	/// Compares the length of the difference vector, which must be strictly below the tolerance.
	/// </summary>
	protected static void Near (Vector3 expected, Vector3 actual, float tolerance = 0.01f) {
		Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}
}
