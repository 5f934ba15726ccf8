/*
 * Rebuilds the whole app in code: a Root object with eleven numbered scene children, each given
 * its controller script plus the objects, templates and field values that script reads, then a
 * Poster tree under an image-tracking handler and an Intro tree holding a LisaWalk script and its
 * sprites. Every parentless object is listed in roots, which Program uses for all lookups by name.
 * Templates sit under inactive Prefabs parents, so the engine, which runs only active objects,
 * never runs their scripts while they can still be cloned. Load resets the engine first and ends
 * with one frame.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Builds in code what the app's scene and prefabs would hold, with the Inspector fields of every
/// script; a Renderer with a plain Material is the placeholder art. Prefabs stay under an inactive
/// "Prefabs" object so that they never run themselves.
/// </summary>
public static class Scene {

	/// <summary>
	/// Parentless objects in creation order, the order Program searches them in. Only Make adds to
	/// this list, so clones or objects the scripts later create with no parent are not in it.
	/// </summary>
	public static List<Transform> roots = new List<Transform>();

	/// <summary>
	/// A fresh scene, started with one frame.
	/// </summary>
	public static void Load () {

		// Reset must come before any object is made, since each new GameObject registers itself
		// with the engine; clearing afterwards would drop the new scene as well.
		Engine.Reset();
		roots.Clear();

		Root menu = Make("Root", null).AddComponent<Root>();
		Transform[] scenes = new Transform[11];
		for (int i = 0; i < 11; i++) {
			scenes[i] = Make("Scene " + i, menu.transform).transform;
		}

		Quasar quasar = scenes[0].gameObject.AddComponent<Quasar>();
		quasar.root = menu;
		quasar.galaxies = Make("Galaxies", scenes[0]).transform;
		// The galaxies sit at x = -5 and x = 5, turned +90 and -90 degrees about y so that each
		// one's forward axis points toward the origin.
		Shape("Galaxy 1", quasar.galaxies, -5f, 0f, 0f).transform.localEulerAngles = Vector3.up * 90f;
		Shape("Galaxy 2", quasar.galaxies, 5f, 0f, 0f).transform.localEulerAngles = Vector3.up * -90f;
		quasar.blackHole = Make("Black Hole", scenes[0]).transform;
		quasar.blackHole.gameObject.AddComponent<Blackhole>();
		// The black hole starts inactive, with its Visible shape shown and its Radio shape hidden
		// beneath it.
		quasar.blackHole.gameObject.SetActive(false);
		Shape("Visible", quasar.blackHole);
		Shape("Radio", quasar.blackHole).SetActive(false);
		Make("Particles", quasar.blackHole).AddComponent<ParticleSystem>();
		quasar.line = Make("Jet", scenes[0]).AddComponent<LineRenderer>();
		quasar.canvas = Make("Canvas", scenes[0]);
		quasar.canvas.AddComponent<Canvas>();
		quasar.canvas.SetActive(false);
		quasar.text = Make("Label", quasar.canvas.transform).AddComponent<TextMeshProUGUI>();
		quasar.text.text = "Radio";
		GameObject caption = Make("Caption", scenes[0]);
		caption.AddComponent<TextMeshProUGUI>().color = Color.red;
		caption.AddComponent<TextColor>();

		scenes[1].gameObject.AddComponent<LymanAlpha>().root = menu;
		Shape("Bar", scenes[1]);
		Shape("Marker", scenes[1]);

		Tunneling tunneling = scenes[2].gameObject.AddComponent<Tunneling>();
		tunneling.root = menu;
		tunneling.length = 4f;
		tunneling.col = new Color(0.5f, 0.5f, 1f, 1f);
		Shape("Barrier 0", scenes[2]);
		Shape("Barrier 1", scenes[2]);
		Make("Protons", scenes[2]);
		tunneling.waypoints = Make("Waypoints", scenes[2]).transform;
		for (int phase = 0; phase < 2; phase++) {
			Transform points = Make("Phase " + phase, tunneling.waypoints).transform;
			for (int i = 0; i < 8; i++) {
				// Two rows of eight points, x = i - 3.5 running from -3.5 to 3.5 in steps of 1,
				// the second row raised by 0.5: Point 7 of Phase 1 sits at (3.5, 0.5, 0).
				Make("Point " + i, points, i - 3.5f, phase * 0.5f, 0f);
			}
		}
		tunneling.slider = Make("Temperature", scenes[2]).AddComponent<Slider>();
		tunneling.slider.maxValue = 10000f;
		Make("Background", tunneling.slider.transform);
		Make("Fill", Make("Fill Area", tunneling.slider.transform).transform).AddComponent<Image>();
		tunneling.red = Shape("Red", scenes[2]);
		tunneling.red.SetActive(false);
		tunneling.protonPrefab = Shape("Proton", Prefabs(scenes[2]));
		tunneling.protonPrefab.AddComponent<Proton>().speed = 10f;

		IceCube iceCube = scenes[3].gameObject.AddComponent<IceCube>();
		iceCube.root = menu;
		iceCube.n = 5;
		iceCube.length = 2f;
		Make("Sensors", scenes[3]);
		// The camera sits at (4, 10, 4), turned 90 degrees about x so that its forward axis points
		// straight down.
		iceCube.cam = Make("Camera", scenes[3], 4f, 10f, 4f).transform;
		iceCube.cam.localEulerAngles = Vector3.right * 90f;
		Transform prefabs = Prefabs(scenes[3]);
		iceCube.sensorPrefab = Shape("Sensor", prefabs, 0f, 0f, 0f, 0.5f);
		// The tag lets scripts pick sensors out with CompareTag; at scale 0.5 the engine's trigger
		// sphere around each sensor has radius 0.25.
		iceCube.sensorPrefab.tag = "Sensor";
		iceCube.sensorPrefab.AddComponent<Collider>();
		GameObject ball = Shape("Ball", prefabs);
		// Big Ball is scaled to zero, so its trigger sphere has radius 0 and it only touches a
		// collider whose own sphere reaches its centre.
		GameObject bigBall = Shape("Big Ball", prefabs, 0f, 0f, 0f, 0f);
		bigBall.AddComponent<BigBall>().ballPrefab = ball;
		bigBall.AddComponent<Collider>();
		iceCube.neutrinoPrefab = Shape("Neutrino", prefabs, 0f, 0f, 0f, 0.5f);
		Neutrino neutrino = iceCube.neutrinoPrefab.AddComponent<Neutrino>();
		// These fields point at the templates themselves, and every clone made from Neutrino or
		// Big Ball keeps pointing at these same templates.
		neutrino.ballPrefab = ball;
		neutrino.bigBallPrefab = bigBall;
		iceCube.neutrinoPrefab.AddComponent<Collider>();

		// The clock tower's script sits on the Tower shape itself and, unlike the other scene
		// scripts, is given no root.
		Clocktower clocktower = Shape("Tower", scenes[4]).AddComponent<Clocktower>();
		clocktower.n = 8;
		clocktower.electronPrefab = Shape("Electron", Prefabs(scenes[4]));
		clocktower.electronPrefab.AddComponent<Electron>();

		EmitterScript emitter = scenes[5].gameObject.AddComponent<EmitterScript>();
		emitter.root = menu;
		emitter.children = Make("Spawned", scenes[5]).transform;
		emitter.intensity = Shape("Intensity", scenes[5], 0f, 0f, 30f);
		emitter.intensity.SetActive(false);
		prefabs = Prefabs(scenes[5]);
		emitter.particlePrefab = Shape("Particle", prefabs);
		emitter.particlePrefab.AddComponent<Particle>();
		emitter.wavePrefab = Make("Wave", prefabs);
		emitter.wavePrefab.AddComponent<ParticleSystem>();
		emitter.quantumPrefab = Shape("Hit", prefabs);

		Stern stern = scenes[6].gameObject.AddComponent<Stern>();
		stern.root = menu;
		stern.waypoints = Make("Paths", scenes[6]).transform;
		Transform start = null;
		for (int n = 0; n < 4; n++) {
			Transform path = Make("Path " + n, stern.waypoints).transform;
			// Only the first pass creates Start, under Path 0; all four paths then share that one
			// transform as their first point.
			start = start ?? Make("Start", path).transform;
			// end is the path's final height: n = 0, 1, 2, 3 give 2, 1, -1, -2, and each Magnet
			// sits at a quarter of it, so Path 2 runs through (5, -0.25, 0) to (10, -1, 0).
			float end = n < 2 ? 2f - n : 1f - n;
			path.gameObject.AddComponent<Waypoints>().path = new Transform[] {start, Make("Magnet", path, 5f, end / 4f, 0f).transform, Make("End", path, 10f, end, 0f).transform};
		}
		stern.electronPrefab = Shape("Electron", Prefabs(scenes[6]));
		stern.electronPrefab.AddComponent<SternElectron>().speed = 5f;
		stern.electronPrefab.AddComponent<ParticleSystem>();

		Orbitals orbitals = scenes[7].gameObject.AddComponent<Orbitals>();
		orbitals.root = menu;
		orbitals.child = Make("Orbitals", scenes[7]).transform;
		orbitals.input = Make("Electrons", scenes[7]).AddComponent<TMP_InputField>();
		prefabs = Prefabs(scenes[7]);
		// Nine templates, one per shell name, kept in the order of this list.
		orbitals.shells = new string[] {"s", "px", "py", "pz", "dxy", "dyz", "dxz", "dx2-y2", "dz2"}.Select(shell => Shape(shell, prefabs)).ToArray();

		Bloch bloch = Shape("Arrow", scenes[8]).AddComponent<Bloch>();
		bloch.root = menu;
		bloch.child = 8;
		bloch.theta = Make("Theta", scenes[8]).AddComponent<TMP_InputField>();
		bloch.phi = Make("Phi", scenes[8]).AddComponent<TMP_InputField>();
		bloch.sphere = Shape("Sphere", scenes[8]).transform;

		// Scene 9 gets no controller script: only a screen with a VideoPlayer and an AudioSource,
		// and a canvas.
		GameObject video = Shape("Screen", scenes[9]);
		video.AddComponent<VideoPlayer>();
		video.AddComponent<AudioSource>();
		Make("Video Canvas", scenes[9]).AddComponent<Canvas>();

		Quantisation quantisation = scenes[10].gameObject.AddComponent<Quantisation>();
		quantisation.root = menu;
		quantisation.waves = Make("Waves", scenes[10]).transform;
		quantisation.zero = Shape("Zero", quantisation.waves);
		prefabs = Prefabs(scenes[10]);
		quantisation.prefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			quantisation.prefabs[i] = Shape("Mode " + i, prefabs);
			// Mode i is stretched to a height of 1 + i, so Mode 2 is three times as tall as Mode
			// 0.
			quantisation.prefabs[i].transform.localScale = new Vector3(1f, 1f + i, 1f);
			quantisation.prefabs[i].AddComponent<Wave>();
		}

		// Choosing every scene in turn, ending on 10, leaves only Scene 10 shown.
		for (int i = 0; i <= 10; i++) {
			menu.SetActive(i);
		}

		// Poster is a second root; Program's track command switches the tracking flag of this
		// handler.
		DefaultTrackableEventHandler poster = Make("Poster", null).AddComponent<DefaultTrackableEventHandler>();
		Graph graph = Make("Graph", poster.transform).AddComponent<Graph>();
		graph.image = poster;
		graph.n = 8;
		graph.dotPrefab = Shape("Dot", Prefabs(poster.transform));
		graph.dotPrefab.AddComponent<Dot>().maxHeight = 20f;
		graph.room = Shape("Room", poster.transform).transform;
		graph.ground = Shape("Ground", Make("Floor", poster.transform).transform).transform;
		GameObject canvas = Make("Poster Canvas", poster.transform);
		// Times 1, 2 and 2 make three captions, Caption 0 to Caption 2.
		Captions(canvas, 1f, 2f, 2f).image = poster;
		CanvasPosterUI ui = canvas.AddComponent<CanvasPosterUI>();
		ui.image = poster;
		ui.graph = graph;
		graph.canvas = ui;
		ui.interactables = Make("Interactables", canvas.transform).transform;
		graph.input = Make("Percentage", ui.interactables).AddComponent<TMP_InputField>();
		graph.input.gameObject.AddComponent<Image>();
		Make("Special", ui.interactables).AddComponent<TextMeshProUGUI>();
		// The \\n in the third text yields a backslash and an n, two characters, not a line break.
		ui.specialTexts = new string[] {"Some of the pairs are entangled.", "None of the pairs is entangled.", "Every pair is entangled:\\nthe state cannot be split."};
		ui.audios = new AudioClip[] {new AudioClip(), new AudioClip(), new AudioClip()};
		ui.source = canvas.AddComponent<AudioSource>();

		Transform intro = Make("Intro", null).transform;
		GameObject lisa = Make("Lisa", intro, -800f, 0f, 0f);
		lisa.AddComponent<Image>();
		LisaWalk walk = lisa.AddComponent<LisaWalk>();
		// The walk frames differ only in half-width, 40, 50, 40 and 30, against 35 for the
		// standing sprite.
		walk.cycle = new Sprite[] {Sprite(40f), Sprite(50f), Sprite(40f), Sprite(30f)};
		walk.still = Sprite(35f);
		walk.bubble = Make("Bubble", intro).AddComponent<Image>();
		walk.bubble.color = Color.clear;
		walk.canvas = Captions(Make("Lisa Canvas", intro), 1f, 2f, 2f);
		walk.images = new DefaultTrackableEventHandler[0];

		// This first frame runs Start on every script then active, with Time.time at 0.
		Engine.Frame();

	}

	private static GameObject Make (string name, Transform parent, float x = 0f, float y = 0f, float z = 0f) {
		GameObject made = new GameObject(name);
		// Parenting with worldPositionStays false and then setting localPosition makes x, y and z
		// relative to the parent.
		made.transform.SetParent(parent, false);
		made.transform.localPosition = new Vector3(x, y, z);
		if (!parent) {
			roots.Add(made.transform);
		}
		return made;
	}

	/// <summary>
	/// An object with a Renderer: the placeholder art.
	/// </summary>
	private static GameObject Shape (string name, Transform parent, float x = 0f, float y = 0f, float z = 0f, float scale = 1f) {
		GameObject shape = Make(name, parent, x, y, z);
		shape.AddComponent<Renderer>();
		shape.transform.localScale = Vector3.one * scale;
		return shape;
	}

	private static Transform Prefabs (Transform parent) {
		// Each call makes a new object named Prefabs, so several share the name and Program's Find
		// returns the one in Scene 2.
		GameObject prefabs = Make("Prefabs", parent);
		prefabs.SetActive(false);
		return prefabs.transform;
	}

	private static CanvasFade Captions (GameObject canvas, params float[] times) {
		CanvasFade fade = canvas.AddComponent<CanvasFade>();
		// One caption is made per entry of times, each under Captions and reading its own name.
		fade.times = times;
		fade.color = new Color(1f, 1f, 1f, 1f);
		fade.allTexts = Make("Captions", canvas.transform).transform;
		for (int i = 0; i < times.Length; i++) {
			Make("Caption " + i, fade.allTexts).AddComponent<TextMeshProUGUI>().text = "Caption " + i;
		}
		return fade;
	}

	private static Sprite Sprite (float width) {
		// Only the extents are set: x carries the given half-width and y is 100 for every sprite.
		return new Sprite { bounds = new Bounds { extents = new Vector3(width, 100f, 1f) } };
	}
}
