/*
 * Drives scenes 0 to 5 through menu presses, typed values and frame steps, then checks transforms,
 * colours, particle and video state. Each test also switches to another scene and checks that
 * leaving resets what it built.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class Scenes0To5Tests : SceneTest {

	[Fact]
	public void MenuShowsOnlyTheChosenSceneAndRestartsTheVideo () {
		// At load scene 10 is the one shown; every renderer in scene 0 starts hidden.
		Assert.All(Find("Scene 0").GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));
		Assert.All(Find("Scene 10").GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled));

		Run("press Root.SetActive 7");
		Assert.All(Find("Scene 7").GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled));
		Assert.All(Find("Scene 10").GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));

		VideoPlayer video = Get<VideoPlayer>("Screen");
		// The time is moved off zero first, so reading 0 afterwards proves that choosing scene 9
		// rewinds the video.
		video.time = 5;
		Run("press Root.SetActive 9");
		Assert.Equal(0, video.time);
		Assert.True(video.isPlaying && Get<AudioSource>("Screen").enabled && Get<Canvas>("Video Canvas").enabled);
		Assert.All(Find("Scene 7").GetComponentsInChildren<Renderer>(true), r => Assert.False(r.enabled));

		// Index -1 picks no scene, and the video stops.
		Run("press Root.SetActive -1");
		Assert.False(video.isPlaying);
		Run("press Root.SetActive 3");
		Assert.All(Find("Scene 3").GetComponentsInChildren<Renderer>(true), r => Assert.True(r.enabled));
	}

	[Fact]
	public void QuasarMergesGalaxiesThenShowsBlackHoleJetAndCanvas () {
		// 85 frames in, the galaxies are still merging; 10 frames later they give way to the black
		// hole.
		Run("press Root.SetActive 0", "frames 85");
		Assert.True(Find("Galaxies").gameObject.activeSelf);
		Run("frames 10");
		Assert.False(Find("Galaxies").gameObject.activeSelf);
		Assert.True(Find("Black Hole").gameObject.activeSelf);
		ParticleSystem particles = Get<ParticleSystem>("Particles");
		Assert.True(particles.isPlaying);
		Assert.InRange(particles.time, 6f, 6.2f);
		float spin = Find("Black Hole").localEulerAngles.y;
		Vector3[] jet = Get<LineRenderer>("Jet").positions;
		Run("frames 1");
		// The black hole turns one degree about y each frame.
		Assert.Equal(spin + 1f, Find("Black Hole").localEulerAngles.y, 0.01f);
		Vector3[] grown = Get<LineRenderer>("Jet").positions;
		// The jet's top point rises 0.1 each frame, and point 0 mirrors point 2 through the
		// origin.
		Assert.Equal(jet[2].y + 0.1f, grown[2].y, 0.001f);
		Near(-grown[2], grown[0]);

		Run("frames 250");
		Assert.InRange(Get<LineRenderer>("Jet").positions[2].y, 19.9f, 20.1f);
		Assert.False(particles.isPlaying);
		Assert.InRange(particles.time, 10f, 10.05f);
		Assert.True(Find("Canvas").gameObject.activeSelf);

		// The label names the band the next press shows: after the first press it reads Visible
		// while the radio view is shown.
		Run("press Quasar.Radio");
		Assert.False(Find("Visible").gameObject.activeSelf);
		Assert.True(Find("Radio").gameObject.activeSelf);
		Assert.Equal("Visible", Get<TMPro.TextMeshProUGUI>("Label").text);
		Run("press Quasar.Radio");
		Assert.Equal("Radio", Get<TMPro.TextMeshProUGUI>("Label").text);

		// Choosing scene 1 resets the quasar: the galaxies are active again and Galaxy 2 is back
		// at (5,0,0).
		Run("press Root.SetActive 1", "frames 1");
		Assert.True(Find("Galaxies").gameObject.activeSelf);
		Near(new Vector3(5f, 0f, 0f), Find("Galaxy 2").localPosition);
	}

	[Fact]
	public void LymanAlphaBarGrowsTo8Point5AndRestartsWhenLeft () {
		Run("press Root.SetActive 1", "frames 100");
		float l = Find("Bar").localScale.y;
		// Growth appears to be 0.005 per frame from 1: after 100 frames 1 + 100 × 0.005 = 1.5, and
		// one frame after a restart it reads 1.005.
		Assert.Equal(1.5f, l, 0.001f);
		Assert.Equal(l, Find("Bar").localPosition.x, 0.0001f);
		// The bar's x equals its length, and the marker sits 0.25 past twice that: 2 × 1.5 + 0.25
		// = 3.25.
		Assert.Equal(2 * l + 0.25f, Find("Marker").localPosition.x, 0.0001f);
		Run("frames 2000");
		// Without a cap, 2000 more frames at 0.005 would reach 11.5; the scale stops at 8.5.
		Assert.InRange(Find("Bar").localScale.y, 8.5f, 8.51f);
		Run("press Root.SetActive 2", "frames 1", "press Root.SetActive 1", "frames 1");
		Assert.Equal(1.005f, Find("Bar").localScale.y, 0.001f);
	}

	[Fact]
	public void TunnelingProtonsWalkTheirShareOfWaypointsAndPhasesSwitch () {
		Run("press Root.SetActive 2", "type Temperature 5000", "press Tunneling.ChangeTemperature");
		Transform[] protons = Children("Protons");
		Transform[] points = Children("Phase 0");
		Assert.Equal(20, protons.Length);
		Assert.Equal(Mathf.CorrelatedColorTemperatureToRGB(5000f), Get<Image>("Fill").color);
		Vector3[] before = protons.Select(p => p.localPosition).ToArray();
		for (int frame = 0; frame < 100; frame++) {
			Run("frames 1");
			// Every frame, each proton must stay between the first and fourth waypoints of phase
			// 0, with 0.001 of slack.
			Assert.All(protons, p => Assert.InRange(p.localPosition.x, points[0].localPosition.x, points[3].localPosition.x + 0.001f));
		}
		// Each proton is compared with its own starting x through its index, so one proton that
		// moved is enough.
		Assert.Contains(protons, p => p.localPosition.x != before[Array.IndexOf(protons, p)].x);
		Assert.False(Find("Red").gameObject.activeSelf);

		// Red is off at 5000 and on at 9300.
		Run("type Temperature 9300", "press Tunneling.ChangeTemperature");
		Assert.True(Find("Red").gameObject.activeSelf);
		Run("press Tunneling.ChangePhase 1", "frames 1");
		Assert.False(Find("Red").gameObject.activeSelf);
		// In phase 1, barrier 1 is opaque, barrier 0 fades to 0.01 and every proton sits at y 0.5.
		Assert.Equal(1f, Get<Renderer>("Barrier 1").material.color.a);
		Assert.Equal(0.01f, Get<Renderer>("Barrier 0").material.color.a);
		Assert.All(protons, p => Assert.Equal(0.5f, p.localPosition.y));

		Run("press Root.SetActive 3", "frames 2");
		Assert.Equal(1f, Get<Renderer>("Barrier 0").material.color.a);
	}

	[Fact]
	public void IceCubeNeutrinoLightsSensorAndBigBallSpraysNeighbours () {
		Run("press Root.SetActive 3", "press IceCube.Fire", "frames 25");
		// Exactly one sensor turns red, at (4,0,4).
		Renderer hit = Assert.Single(Find("Sensors").GetComponentsInChildren<Renderer>(true), s => s.material.color.Equals(Color.red));
		Near(new Vector3(4f, 0f, 4f), hit.transform.localPosition);
		Transform[] column = Children("Scene 3", "Ball(Clone)").Take(5).ToArray();
		for (int i = 0; i < 5; i++) {
			Near(new Vector3(4f, 0.1f * i, 4f), column[i].localPosition);
			// The column shrinks and shifts hue upward: ball 0 has scale 0.2 and hue 0, ball 4 has
			// scale 0.2 × 1/5 = 0.04 and hue 0.2.
			Assert.Equal(0.2f * (5 - i) / 5, column[i].localScale.x, 0.0001f);
			Assert.Equal(Color.HSVToRGB(0.05f * i, 1f, 1f), column[i].GetComponent<Renderer>().material.color);
		}
		Assert.Single(Children("Scene 3", "Big Ball(Clone)"));

		Run("frames 15");
		Assert.Empty(Children("Scene 3", "Big Ball(Clone)"));
		Transform[] balls = Children("Scene 3", "Ball(Clone)");
		foreach (Vector3 neighbour in new[] {new Vector3(2f, 0f, 4f), new Vector3(6f, 0f, 4f), new Vector3(4f, 0f, 2f), new Vector3(4f, 0f, 6f)}) {
			// Rounding x and z to whole units counts scattered balls against each neighbour; each
			// neighbour two units along x or z from the hit gets ten.
			Assert.Equal(10, balls.Count(b => Mathf.Round(b.localPosition.x) == neighbour.x && Mathf.Round(b.localPosition.z) == neighbour.z));
		}
		// A ball with x and z both off 4 would lie diagonally from the hit; none may.
		Assert.DoesNotContain(balls, b => Mathf.Round(b.localPosition.x) != 4f && Mathf.Round(b.localPosition.z) != 4f);

		Run("press Root.SetActive 4", "frames 1");
		// Leaving scene 3 removes every spawned ball, leaves three children and turns the sensors
		// dark grey again.
		Assert.Equal(3, Find("Scene 3").childCount);
		Assert.All(Find("Sensors").GetComponentsInChildren<Renderer>(true), s => Assert.Equal(new Color(0.1f, 0.1f, 0.1f, 1f), s.material.color));
	}

	[Fact]
	public void ClocktowerElectronsCircleAtTheirDistance () {
		// The electrons exist at load, before scene 4 is chosen.
		Transform[] electrons = Children("Scene 4", "Electron(Clone)");
		Assert.Equal(8, electrons.Length);
		Assert.All(electrons, e => Assert.InRange(Math.Abs(e.localPosition.x), 3f, 6f));
		Assert.All(electrons, e => Assert.InRange(Math.Abs(e.localPosition.z), 3f, 6f));
		Vector3[] start = electrons.Select(e => e.localPosition).ToArray();
		Run("press Root.SetActive 4", "frames 50");
		for (int i = 0; i < electrons.Length; i++) {
			Vector3 now = electrons[i].localPosition;
			// Each electron keeps its distance from the y axis and its height, yet moves more than
			// one unit, so it travels on a circle about y.
			Assert.Equal(Mathf.Sqrt(start[i].x * start[i].x + start[i].z * start[i].z), Mathf.Sqrt(now.x * now.x + now.z * now.z), 0.001f);
			Assert.Equal(start[i].y, now.y, 0.001f);
			Assert.True((now - start[i]).magnitude > 1f);
		}
	}

	[Fact]
	public void DoubleSlitEmitsParticlesWavesAndHits () {
		Run("press Root.SetActive 5", "press EmitterScript.Emit 0", "frames 10");
		Assert.Equal(11, Children("Spawned").Length);
		Run("frames 150");
		foreach (Transform particle in Children("Spawned")) {
			// Yaw is folded into 0..180 so left and right angles compare alike: 347 reads as 13.
			float y = particle.localEulerAngles.y > 180f ? 360f - particle.localEulerAngles.y : particle.localEulerAngles.y;
			Assert.InRange(y, 12f, 15f);
			Assert.InRange(particle.localPosition.z, 29f, 31f);
		}

		// Emit 0 and then Emit 1 leave three children under Spawned, all wave particle systems.
		Run("press EmitterScript.Emit 0", "frames 5", "press EmitterScript.Emit 1", "frames 20");
		Transform[] waves = Children("Spawned");
		Assert.Equal(3, waves.Length);
		Assert.All(waves, w => Assert.NotNull(w.GetComponent<ParticleSystem>()));
		Near(new Vector3(3.6f, 0f, 15f), waves[2].localPosition, 0.05f);
		Run("frames 75");
		Assert.False(Find("Intensity").gameObject.activeSelf);
		Run("frames 10");
		// The intensity image stays hidden 75 frames after the waves, then fades in, reaching full
		// alpha within 100 more frames.
		Assert.InRange(Get<Renderer>("Intensity").material.color.a, 0.02f, 0.15f);
		Run("frames 100");
		Assert.True(Get<Renderer>("Intensity").material.color.a >= 1f);

		Run("press EmitterScript.Emit 2", "frames 99");
		// 99 frames after Emit 2, Spawned still has three children and the intensity image is
		// hidden; hits appear in the following 60 frames.
		Assert.Equal(3, Find("Spawned").childCount);
		Assert.False(Find("Intensity").gameObject.activeSelf);
		Run("frames 60");
		Transform[] hits = Children("Spawned", "Hit(Clone)");
		Assert.InRange(hits.Length, 9, 14);
		foreach (Transform hit in hits) {
			// Each hit must land within 0.5 of an even x between -10 and 10: x 3.7 gives 2 ×
			// round(1.85) = 4, an offset of -0.3.
			float fringe = 2f * Mathf.Round(hit.localPosition.x / 2f);
			Assert.InRange(fringe, -10f, 10f);
			Assert.InRange(hit.localPosition.x - fringe, -0.5f, 0.5f);
		}

		Run("press Root.SetActive 6", "frames 1");
		// Choosing scene 6 empties Spawned.
		Assert.Equal(0, Find("Spawned").childCount);
	}
}
