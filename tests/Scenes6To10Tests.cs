/*
 * Drives scenes 6 to 10, the poster, Lisa's walk and the caption. Each test checks what its
 * commands build, how it changes over frames, and, where a scene is left, that it is reset.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Scenes6To10Tests : SceneTest {

	[Fact]
	public void SternGerlachElectronFollowsAPathToItsEnd () {
		// A click before scene 6 is chosen spawns nothing.
		Run("click", "frames 1");
		Assert.Empty(Children("Scene 6", "Electron(Clone)"));
		Run("press Root.SetActive 6", "click", "frames 1");
		Transform electron = Assert.Single(Children("Scene 6", "Electron(Clone)"));
		Near(Find("Start").position, electron.position);
		Run("frames 200");
		// After 200 frames the electron rests on the third waypoint of one of the paths.
		Assert.Contains(Children("Paths"), path => (path.GetComponent<Waypoints>().path[2].position - electron.position).magnitude < 0.001f);
		Run("press Root.SetActive 7", "frames 1");
		Assert.Empty(Children("Scene 6", "Electron(Clone)"));
	}

	[Fact]
	public void OrbitalsFillShellsInOrderAndClampTheCount () {
		Run("press Root.SetActive 7", "type Electrons 12", "press Orbitals.FillShell", "frames 1");
		// Twelve electrons give six orbitals, which fits two electrons per orbital.
		Assert.Equal(new[] {"s(Clone)", "s(Clone)", "px(Clone)", "py(Clone)", "pz(Clone)", "s(Clone)"}, Children("Orbitals").Select(o => o.gameObject.name));
		Assert.Equal(new[] {0.5f, 1f, 0.75f, 0.75f, 0.75f, 2f}, Children("Orbitals").Select(o => o.localScale.x));
		// 30 and 50 both give 15 orbitals, so the count is capped; 0 and an empty field still give
		// one.
		foreach ((string electrons, int orbitals) in new[] {("30", 15), ("50", 15), ("0", 1), ("", 1)}) {
			Run("type Electrons " + electrons, "press Orbitals.FillShell", "frames 1");
			Assert.Equal(orbitals, Find("Orbitals").childCount);
		}
		// Leaving scene 7 removes the orbitals and clears the typed count.
		Run("press Root.SetActive 8", "frames 1");
		Assert.Equal(0, Find("Orbitals").childCount);
		Assert.Equal("", Get<TMP_InputField>("Electrons").text);
	}

	[Fact]
	public void BlochGatesTurnTheSphereToTheNewState () {
		Run("press Root.SetActive 8", "type Theta 90", "type Phi 0", "press Bloch.Rotation");
		// Expected angles use the 0..360 read-back form of localEulerAngles.
		Near(new Vector3(0f, 270f, 0f), Find("Arrow").localEulerAngles);
		foreach ((int gate, string theta, Vector3 turned) in new[] {
				(1, "90", new Vector3(0f, 270f, 0f)), (3, "90", new Vector3(0f, 270f, 180f)), (4, "90", new Vector3(0f, 270f, 90f)),
				(5, "90", new Vector3(0f, 270f, 45f)), (0, "0", new Vector3(0f, 270f, 0f))}) {
			// Each case types theta, presses one gate and compares the sphere's angles within 0.1
			// degree.
			Run("type Theta " + theta, "press Bloch.ChangeGate " + gate);
			Near(turned, Find("Sphere").localEulerAngles, 0.1f);
		}
		// Only yaw is checked for gate 2.
		Run("press Bloch.ChangeGate 2");
		Assert.Equal(180f, Find("Sphere").localEulerAngles.y, 0.1f);

		Run("press Root.SetActive 9", "frames 1");
		// Leaving scene 8 zeroes both rotations and clears the theta field.
		Near(Vector3.zero, Find("Sphere").localEulerAngles);
		Near(Vector3.zero, Find("Arrow").localEulerAngles);
		Assert.Equal("", Get<TMP_InputField>("Theta").text);
	}

	[Fact]
	public void StandingWaveSwingsAndLeavesWithTheScene () {
		Run("press Quantisation.Spawn 2", "frames 1");
		Transform wave = Assert.Single(Children("Waves", "Mode 2(Clone)"));
		Assert.False(Find("Zero").gameObject.activeSelf);
		float last = wave.localScale.y;
		float lowest = last, highest = last;
		for (int frame = 0; frame < 130; frame++) {
			Run("frames 1");
			// The wave's height changes by exactly 0.1 each frame.
			Assert.Equal(0.1f, System.Math.Abs(wave.localScale.y - last), 0.001f);
			last = wave.localScale.y;
			lowest = System.Math.Min(lowest, last);
			highest = System.Math.Max(highest, last);
		}
		// One full swing from -3 to 3 and back takes 120 steps of 0.1, so 130 frames reach both
		// ends.
		Assert.Equal(-3f, lowest, 0.1f);
		Assert.Equal(3f, highest, 0.1f);
		Run("press Root.SetActive 0", "frames 1");
		// Leaving scene 10 removes the spawned wave, keeping only Zero, which is shown again.
		Assert.Equal(new[] {"Zero"}, Children("Waves").Select(w => w.gameObject.name));
		Assert.True(Find("Zero").gameObject.activeSelf);
	}

	[Fact]
	public void PosterGraphCaptionsAndPercentage () {
		// Tracking the poster builds 64 floating dots and 64 matching dots flat on the floor.
		Run("track on", "frames 2");
		Transform[] floating = Children("Graph", "Dot(Clone)");
		Transform[] flat = Children("Floor", "Dot(Clone)");
		Assert.Equal(64, floating.Length);
		Assert.Equal(64, flat.Length);
		Assert.All(flat, dot => Assert.Equal(0f, dot.localPosition.y));
		Assert.All(floating, dot => Assert.InRange(dot.localPosition.x, -23.57f, 23.57f));
		// Hue is ((1 - y/20) × 0.95)²: a dot at y 20 is hue 0, and one at y 0 is 0.9025.
		Assert.All(floating, dot => Assert.Equal(Color.HSVToRGB(Mathf.Pow((1f - dot.localPosition.y / 20f) * 0.95f, 2f), 1f, 1f), dot.GetComponent<Renderer>().material.color));

		Transform captions = Find("Poster Canvas").GetChild(0);
		// Captions appear one after another: after 75 frames the first is opaque and the second
		// still hidden.
		Run("frames 75");
		Assert.Equal(1f, captions.GetChild(0).GetComponent<TextMeshProUGUI>().color.a, 0.001f);
		Assert.Equal(0f, captions.GetChild(1).GetComponent<TextMeshProUGUI>().color.a);
		Run("frames 240");
		Assert.Equal(1f, captions.GetChild(2).GetComponent<TextMeshProUGUI>().color.a, 0.001f);
		Assert.Equal(0.5f, Get<Image>("Percentage").color.a, 0.001f);

		CanvasPosterUI ui = Get<CanvasPosterUI>("Poster Canvas");
		Run("type Percentage 50", "press Graph.ResetColor", "frames 25");
		for (int i = 0; i < 64; i++) {
			// With 50 typed, dots below y 10 dim to 0.1 and the rest stay opaque; each flat dot
			// follows the floating dot with the same index.
			Assert.Equal(floating[i].localPosition.y < 10f ? 0.1f : 1f, floating[i].GetComponent<Renderer>().material.color.a);
			Assert.Equal(floating[i].localPosition.y < 10f ? 0.1f : 1f, flat[i].GetComponent<Renderer>().material.color.a);
		}
		Assert.Equal(ui.specialTexts[0], Get<TextMeshProUGUI>("Special").text);
		Assert.Equal(1f, Get<TextMeshProUGUI>("Special").color.a, 0.001f);
		Assert.True(ui.source.isPlaying && ui.source.clip == ui.audios[0]);
		// 0 and an empty field pick special text and audio 1, and 150 picks 2.
		foreach ((string percentage, int special) in new[] {("0", 1), ("150", 2), ("", 1)}) {
			Run("type Percentage " + percentage, "press Graph.ResetColor", "frames 25");
			// Each two-character backslash-n in the stored text becomes a newline before
			// comparing.
			Assert.Equal(ui.specialTexts[special].Replace("\\n", "\n"), Get<TextMeshProUGUI>("Special").text);
			Assert.True(ui.source.clip == ui.audios[special]);
		}

		// Losing the poster clears the captions, the percentage image and the special text, locks
		// the input field and makes every dot opaque again.
		Run("track off", "frames 1");
		Assert.All(captions.Cast<Transform>(), caption => Assert.Equal(Color.clear, caption.GetComponent<TextMeshProUGUI>().color));
		Assert.Equal(Color.clear, Get<Image>("Percentage").color);
		Assert.Equal(Color.clear, Get<TextMeshProUGUI>("Special").color);
		Assert.False(Get<TMP_InputField>("Percentage").interactable);
		Assert.All(floating.Concat(flat), dot => Assert.Equal(1f, dot.GetComponent<Renderer>().material.color.a));
	}

	[Fact]
	public void LisaWalksInThenHerCaptionsFollow () {
		LisaWalk lisa = Get<LisaWalk>("Lisa");
		Image image = Get<Image>("Lisa");
		float x = Find("Lisa").localPosition.x;
		Run("frames 10");
		// Lisa moves 60 units right in 10 frames, changing sprite as she walks.
		Assert.Equal(x + 60f, Find("Lisa").localPosition.x, 0.01f);
		Sprite walking = image.sprite;
		Run("frames 5");
		Assert.Contains(walking, lisa.cycle);
		Assert.NotSame(walking, image.sprite);

		Run("frames 60");
		// She stops at x -500 on her still sprite. Then her bubble shows and her captions fade in
		// one after another.
		Assert.Equal(-500f, Find("Lisa").localPosition.x, 0.01f);
		Assert.Same(lisa.still, image.sprite);
		Assert.Equal(1f, lisa.bubble.color.a, 0.001f);
		Transform captions = lisa.canvas.allTexts;
		Assert.Equal(1f, captions.GetChild(0).GetComponent<TextMeshProUGUI>().color.a, 0.001f);
		Assert.Equal(0f, captions.GetChild(1).GetComponent<TextMeshProUGUI>().color.a);
		Run("frames 300");
		Assert.Equal(1f, captions.GetChild(2).GetComponent<TextMeshProUGUI>().color.a, 0.001f);
	}

	[Fact]
	public void CaptionHueTurnsEachFrame () {
		Color.RGBToHSV(Get<TextMeshProUGUI>("Caption").color, out float before, out float s, out float v);
		Run("frames 10");
		Color.RGBToHSV(Get<TextMeshProUGUI>("Caption").color, out float after, out s, out v);
		// The hue rises 0.05 in 10 frames, 0.005 each frame.
		Assert.Equal(before + 0.05f, after, 0.001f);
	}
}
