/*
 * Exercises small helper scripts one at a time in an empty world. Each test builds objects with
 * HostScenes.Make, sets their fields, advances time with Host.Frame or Host.Frames, and asserts on
 * transforms, colors, texts or the labels drawn during OnGUI. Thing makes a bare object at a
 * position for scripts that move other objects. Near compares positions within 0.02 units, because
 * tweened values stop between frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : GameTest
{
	static Transform Thing(string name, Vector3 at) { return HostScenes.Make(name, go => go.transform.position = at).transform; }

	[Fact]
	public void J20_FollowersAndTilt()
	{
		Transform camera = HostScenes.Make("Main Camera", go => go.AddComponent<Camera>(), null, "MainCamera").transform;
		Transform near = Thing("near", Vector3.zero), far = Thing("far", Vector3.zero);
		HostScenes.Make("Parallax", go => HostScenes.Add<Parallax>(go, p =>
		{
			p.backgrounds = new[] { near, far };
			p.parallaxScales = new[] { 1f, 0.5f };
			p.smoothing = 100;
		}));
		Transform stars = HostScenes.Make("Stars", go => go.AddComponent<BackGroundStars>()).transform;
		Transform window = HostScenes.Make("Window", go => go.AddComponent<TiltWindow>()).transform;
		Transform spinner = HostScenes.Make("Busy", go => { go.AddComponent<RectTransform>(); go.AddComponent<BusyIndicator>(); }).transform;
		Host.Frame();
		// The camera moves by (2, 1) after the first frame. With scales 1 and 0.5, the near layer
		// is expected at (-2, -1) and the far one at (-1, -0.5), while the stars follow the camera
		// to (2, 1).
		camera.position = new Vector3(2, 1, -10);
		// The pointer sits at the right edge and at mid-height, where the window is expected to
		// tilt 5 degrees about y and not at all about x.
		Host.Mouse = new Vector3(Screen.width, Screen.height / 2, 0);
		Host.Frames(59);
		Assert.Equal(new Vector3(-2, -1, 0), near.position);
		Assert.Equal(new Vector3(-1, -0.5f, 0), far.position);
		Assert.Equal(new Vector3(2, 1, 0), stars.position);
		// One frame plus 59 makes 60 frames, and the spinner is expected at 60 degrees by then.
		Assert.Equal(60f, spinner.eulerAngles.z, 1);
		Host.Frames(120);
		Assert.Equal(5f, window.eulerAngles.y, 1);
		Assert.Equal(0f, window.eulerAngles.x, 1);
	}

	[Fact]
	public void J20_Labels()
	{
		HostScenes.Make("FPS", go => go.AddComponent<FPSDisplay>());
		Transform group = Thing("collectables", Vector3.zero);
		for (int i = 0; i < 3; i++) HostScenes.Make("coin", null, group);
		HostScenes.Make("Count", go => go.AddComponent<CollectablesCount>());
		Host.Frames(100);
		// 16.7 ms is one frame of 1/60 second. The expected count is the three coins made under
		// "collectables".
		Assert.Contains("16.7 ms (60 fps)", Host.Labels);
		Assert.Contains("numCollectables 3", Host.Labels);
	}

	[Fact]
	public void J20_ColorsTogglesAndSliders()
	{
		ChangeColor tinted = HostScenes.Make("Sprite", go => { go.AddComponent<SpriteRenderer>(); go.AddComponent<ChangeColor>(); }).GetComponent<ChangeColor>();
		ChangeColor lit = HostScenes.Make("Light", go => { go.AddComponent<Light>(); go.AddComponent<ChangeColor>(); }).GetComponent<ChangeColor>();
		tinted.SetRed(0.5f);
		tinted.SetGreen(0.25f);
		lit.SetBlue(0.2f);
		// Only the channels that were set change; the others stay at 1.
		Assert.Equal(new Color(0.5f, 0.25f, 1, 1), tinted.GetComponent<Renderer>().material.color);
		Assert.Equal(new Color(1, 1, 0.2f, 1), lit.GetComponent<Light>().color);
		Assert.Throws<IndexOutOfRangeException>(() => tinted.OnValueChanged(1, 4));
		tinted.OnPointerClick(null);
		Assert.Equal(1f, tinted.GetComponent<Renderer>().material.color.a);

		GameObject toggled = HostScenes.Make("Toggled", go => go.AddComponent<ActiveStateToggler>());
		toggled.GetComponent<ActiveStateToggler>().ToggleActive();
		Assert.False(toggled.activeSelf);
		toggled.GetComponent<ActiveStateToggler>().ToggleActive();
		Assert.True(toggled.activeSelf);

		Text label = HostScenes.Make("Label", go => { go.AddComponent<Text>(); go.AddComponent<ShowSliderValue>(); }).GetComponent<Text>();
		label.GetComponent<ShowSliderValue>().UpdateLabel(0.456f);
		// 0.456 is shown as 46 percent, rounded to the nearest whole number.
		Assert.Equal("46%", label.text);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.02f, expected + " != " + actual);
	}

	[Fact]
	public void J20_TweenDemos()
	{
		Transform a = Thing("cubeA", Vector3.zero), b = Thing("cubeB", new Vector3(1, 0, 0)), target = Thing("target", Vector3.zero);
		HostScenes.Make("Basics", go => HostScenes.Add<Basics>(go, d => { d.cubeA = a; d.cubeB = b; }));
		HostScenes.Make("Sequences", go => HostScenes.Add<Sequences>(go, s => s.target = target));
		// A tiny first frame starts the tweens. After it, the checks fall at about 0.5, 1, 2, 4
		// and 9 seconds, at 0.01 seconds a frame.
		Host.Frame(0.001f);
		Host.Frames(50, 0.01f);
		Near(new Vector3(-1.5f, 1.5f, 0), a.position);
		Host.Frames(50, 0.01f);
		Near(new Vector3(-2, 2, 0), a.position);
		Near(new Vector3(-1, 2, 0), b.position);
		Near(new Vector3(3, 2, 0), target.position);
		Assert.Equal(135f, target.eulerAngles.y, 1);
		Host.Frames(100, 0.01f);
		Near(Vector3.zero, a.position);
		Near(new Vector3(4, 2, 0), target.position);
		Assert.Equal(0.2f, target.localScale.y, 2);
		Host.Frames(200, 0.01f);
		Near(Vector3.zero, target.position);
		Assert.Equal(1f, target.localScale.y, 2);
		Host.Frames(500, 0.01f);
		Near(Vector3.zero, target.position);
		Near(new Vector3(-2, 2, 0), a.position);
	}
}
