/*
 * Tests for scripts that run each frame or on demand in the scene: camera, lights, sky, UI helpers
 * and editor tools that place hill lines and marks. Each test builds its objects in the empty
 * scene from Scene, advances time with Host.Frame or Frames, and compares positions, rotations,
 * texts or the console output that Scene captures in log. Tool coroutines are stepped to
 * completion by calling MoveNext on their routine by hand, so no frames pass while they run. Near
 * compares vectors to 0.01 and rotations by their quaternion dot product.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Scene {
	/// <summary>
	/// Frames(100, 0.1f) advances 10 seconds in 100 steps.
	/// </summary>
	static void Frames(int count, float deltaTime) {
		for(int i = 0; i < count; i++)
			Host.Frame(deltaTime);
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01f, actual.x + " " + actual.y + " " + actual.z);
	}

	static void Near(Vector3 euler, Quaternion actual) {
		Quaternion e = Quaternion.Euler(euler);
		// A dot product whose absolute value is near 1 means the same rotation, and Abs is needed
		// because q and -q describe the same orientation.
		Assert.True(System.Math.Abs(e.x * actual.x + e.y * actual.y + e.z * actual.z + e.w * actual.w) > 0.99999f);
	}

	[Fact]
	public void CamFollowsTheJumperThroughEachStage() {
		Transform jumper = new GameObject("Ski Jumper").transform;
		player pl = jumper.gameObject.AddComponent<player>();
		new GameObject("Cam Point").transform.position = new Vector3(20, 0, 0);
		new GameObject("Jump Point").transform.position = new Vector3(50, 0, 0);
		PlayerPrefs.SetInt("cameraType", 0);
		cam c = new GameObject("Camera").AddComponent<cam>();
		c.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Bloom>();
		// Only the first setting is filled in, and the second is all defaults so that changeCam
		// has two entries to switch between.
		c.cams = new[] { new cameraSetting { dif3 = new Vector3(-5, 2, 0), rot3 = new Vector3(10, 90, 0) }, new cameraSetting() };
		Assert.Equal(0, cam.camType);

		Host.Frame(0.1f);
		Near(new Vector3(3, 0.5f, -3), c.transform.position);
		jumper.position = new Vector3(30, 0, 0);
		Frames(100, 0.1f);
		// Each 100-frame run lets the camera settle for that stage: jumper at the origin, at 30
		// between the two points, and then at 100, past Jump Point.
		Near(new Vector3(32.7f, 1, -13), c.transform.position);
		jumper.position = new Vector3(100, 0, 0);
		Frames(100, 0.1f);
		// Past Jump Point the first setting applies: jumper (100,0,0) + dif3 (-5,2,0) = (95,2,0),
		// rotated by rot3.
		Near(new Vector3(95, 2, 0), c.transform.position);
		Near(new Vector3(10, 90, 0), c.transform.rotation);
		pl.playerLanded = true;
		Frames(100, 0.1f);
		// After landing the camera settles at an offset of (3,1,-3) from the jumper.
		Near(new Vector3(103, 1, -3), c.transform.position);

		// With two settings, changeCam goes 0 to 1 and back to 0, and each bloom call flips the
		// Bloom component's enabled flag.
		c.changeCam();
		Assert.Equal(1, cam.camType);
		c.changeCam();
		Assert.Equal(0, cam.camType);
		c.bloom();
		Assert.False(c.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled);
		c.bloom();
		Assert.True(c.GetComponent<UnityStandardAssets.ImageEffects.Bloom>().enabled);
	}

	[Fact]
	public void CameraClearEmptiesItsTextureBeforeEachRender() {
		GameObject g = new GameObject("Camera");
		RenderTexture rt = new RenderTexture { color = new Color(1, 0, 0) };
		g.AddComponent<Camera>().targetTexture = rt;
		g.AddComponent<cameraClear>();
		Host.Frame(0.1f);
		// A frame clears the red texture to transparent black and leaves no render texture active.
		Assert.Equal(new Color(0, 0, 0, 0), rt.color);
		Assert.Null(RenderTexture.active);
	}

	static void Hill() {
		// The hill is a "bula"-tagged collider whose profile runs through three points, first
		// sloping 1 down for every 2 across, with Jump Point 10 above its start.
		new GameObject("Hill") { tag = "bula" }.AddComponent<Collider>().points = new[] { new Vector3(0, 0, 0), new Vector3(100, -50, 0), new Vector3(300, -70, 0) };
		new GameObject("Jump Point").transform.position = new Vector3(0, 10, 0);
	}

	[Fact]
	public void GrassLinesArePlacedAtTheirDistancesDownTheHill() {
		Hill();
		Resources.Add("grass_line_red", "lines");
		Resources.Add("grass_line_green", "lines");
		Transform lines = new GameObject("Lines").transform;
		// A line left from an earlier run is there before any placing.
		new GameObject("old line") { tag = "lines" };
		PlaceGrassScript script = new GameObject("Tools").AddComponent<PlaceGrassScript>();
		script.linesToPlace = new int[0];
		script.routine = script.PlaceGrass();
		while(script.routine.MoveNext()) {}
		script.linesToPlace = new[] { 10, 20 };
		script.routine = script.PlaceGrass();
		while(script.routine.MoveNext()) {}
		// With no lines, and then with no ray movement, each run only logs a hint, so the old line
		// is still the only one.
		Assert.Single(GameObject.FindGameObjectsWithTag("lines"));

		script.rayMove = 10;
		// A second run ends with exactly one green and one red line, so each run replaces all
		// earlier lines, the old one included.
		script.redLineIndex = 1;
		for(int run = 0; run < 2; run++) {
			script.routine = script.PlaceGrass();
			while(script.routine.MoveNext()) {}
		}
		GameObject[] placed = GameObject.FindGameObjectsWithTag("lines");
		Assert.Equal(new[] { "grass_line_green", "grass_line_red" }, placed.Select(l => l.name));
		Assert.All(placed, l => Assert.Same(lines, l.transform.parent));
		// (17.9, -8.95) lies on the first slope about 20.01 from (0,0,0), matching the 20.013 m
		// that is logged.
		Near(new Vector3(17.9f, -8.95f, 0), placed[0].transform.position);
		Assert.Contains("Add lines to place.", log.ToString());
		Assert.Contains("Add ray movement in [cm].", log.ToString());
		Assert.Contains("Line 2 placed at 20.013 m.", log.ToString());

		script.DeleteGrass();
		Assert.Empty(GameObject.FindGameObjectsWithTag("lines"));
	}

	[Fact]
	public void MarksArePlacedEvery5MetresUpToTheRecord() {
		Hill();
		Resources.Add("mark", "marks");
		Transform marks = new GameObject("Marks").transform;
		RecordCheckScript script = new GameObject("Tools").AddComponent<RecordCheckScript>();
		// Two runs still give 13 marks, from mark0 to mark60 in steps of 5, so a run replaces
		// earlier marks; the last one lies past the profile's bend at x 100.
		script.maxDistance = 60;
		for(int run = 0; run < 2; run++) {
			script.routine = script.PlaceMarks();
			while(script.routine.MoveNext()) {}
		}
		GameObject[] placed = GameObject.FindGameObjectsWithTag("marks");
		Assert.Equal(Enumerable.Range(0, 13).Select(i => "mark" + i * 5), placed.Select(m => m.name));
		Assert.All(placed, m => Assert.Same(marks, m.transform.parent));
		Assert.True(placed[12].transform.position.x > 100);

		script.DeleteMarks();
		Assert.Empty(GameObject.FindGameObjectsWithTag("marks"));
	}

	[Fact]
	public void ChildrenAreTurnedAboutZ() {
		RotateChildrenScript script = new GameObject("Trees").AddComponent<RotateChildrenScript>();
		for(int i = 0; i < 3; i++)
			new GameObject("Tree").transform.parent = script.transform;
		script.RotateChildren();
		Assert.Contains("3 objects rotated.", log.ToString());
		foreach(Transform child in script.transform)
			Assert.True(child.rotation.x == 0 && child.rotation.y == 0);
	}

	[Fact]
	public void VisAndLightFollowTheJumper() {
		Transform jumper = new GameObject("Jumper Collision").transform;
		PlayerVis vis = new GameObject("Vis").AddComponent<PlayerVis>();
		jumperlight light = Add<jumperlight>("Light");
		light.go = jumper;
		light.gameObject.SetActive(true);
		jumper.position = new Vector3(10, -4, 2);
		jumper.rotation = Quaternion.Euler(20, 0, 0);
		Host.Frame(0.1f);
		Near(jumper.position, vis.transform.position);
		Assert.Equal(jumper.rotation, vis.transform.rotation);
		// After one frame Vis copies the jumper's pose, and the light sits at (10,-4,2) + (1,5,0)
		// = (11,1,2).
		Near(new Vector3(11, 1, 2), light.transform.position);
	}

	[Fact]
	public void DayCycleTurnsAndDimsThenBrightens() {
		Light sun = new GameObject("Sun").AddComponent<Light>();
		move m = Add<move>("Sky");
		m.dl = sun;
		m.gameObject.SetActive(true);
		move1 m1 = new GameObject("Wheel").AddComponent<move1>();
		m1.speed = 2;
		// After one second the sky is at yaw 20, the wheel at 40 with speed 2, and the sun at 0.9.
		Host.Frame(1);
		Assert.Equal(20, m.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(40, m1.transform.rotation.eulerAngles.y, 3);
		Assert.Equal(0.9f, sun.intensity, 5);
		Assert.Equal(0.4775f, RenderSettings.skybox.GetColor("_Tint").g, 5);

		// Over the next 80 seconds the intensity falls to 0.1 and climbs back to 2, and the last
		// value is already below 2 again.
		float[] seen = Enumerable.Range(0, 80).Select(i => { Host.Frame(1); return sun.intensity; }).ToArray();
		Assert.Equal(0.1f, seen.Min());
		Assert.Equal(2f, seen.Max());
		Assert.True(seen.Last() < 2);
	}

	[Fact]
	public void VisEasesTowardTheSliderAngle() {
		rotateVis vis = Add<rotateVis>("Vis");
		vis.sld = new GameObject("Slider").AddComponent<Slider>();
		vis.sld.value = 90;
		vis.gameObject.SetActive(true);
		vis.rotateIt();
		Assert.Equal(90, vis.transform.localRotation.eulerAngles.y, 3);
		vis.sld.value = 100;
		Host.Frame(0.1f);
		// From 90, with the slider at 100, 0.1 s moves the angle to 93, which is 30% of the
		// 10-degree gap.
		Assert.Equal(93, vis.transform.localRotation.eulerAngles.y, 3);
	}

	[Fact]
	public void CheckerShowsVerticalOrAngularSpeed() {
		Rigidbody rb = new GameObject("Body").AddComponent<Rigidbody>();
		rb.velocity = new Vector3(1, -3.14159f, 0);
		rb.angularVelocity = new Vector3(3, 4, 0);
		checker c = new GameObject("Readout").AddComponent<Text>().gameObject.AddComponent<checker>();
		c.rb = rb;
		Host.Frame(0.1f);
		// By default the text shows the angular speed |(3,4,0)| = 5, and with someBool set it
		// shows the vertical velocity, both to three decimals.
		Assert.Equal("5.000", c.GetComponent<Text>().text);
		c.someBool = true;
		Host.Frame(0.1f);
		Assert.Equal("-3.142", c.GetComponent<Text>().text);
	}

	[Fact]
	public void ShortDragClicksTheButtonUnderThePointer() {
		Button btn = new GameObject("Pick").AddComponent<Button>();
		int clicks = 0;
		btn.onClick.AddListener(() => clicks++);
		dragClickFix fix = new GameObject("List").AddComponent<dragClickFix>();
		GameObject label = new GameObject("Label");
		label.transform.parent = btn.transform;
		// Each drag starts at (100,100), lasts the given time and ends the given number of pixels
		// to the right, over the hit object.
		System.Action<float, float, GameObject> drag = (seconds, pixels, hit) => {
			fix.OnBeginDrag(new PointerEventData { position = new Vector2(100, 100) });
			Host.Frame(seconds);
			fix.OnEndDrag(new PointerEventData { position = new Vector2(100 + pixels, 100), pointerCurrentRaycast = new RaycastResult { gameObject = hit } });
		};
		drag(0.1f, 30, btn.gameObject);
		drag(0.3f, 30, btn.gameObject);
		drag(0.1f, 60, btn.gameObject);
		// Only the first drag clicks: 0.3 s is too long and 60 px too far.
		Assert.Equal(1, clicks);
		drag(0.1f, 30, label);
		// A hit on a child of the button still clicks it, and a null hit does not.
		Assert.Equal(2, clicks);
		drag(0.1f, 30, null);
		Assert.Equal(2, clicks);
	}

	[Fact]
	public void HideBoxClosesThenDisablesAfter07s() {
		hideBox box = new GameObject("Box").AddComponent<hideBox>();
		box.gameObject.AddComponent<Animator>().SetBool("isOn", true);
		box.hide();
		Assert.False(box.GetComponent<Animator>().GetBool("isOn"));
		Host.Frame(0.5f);
		Assert.True(box.gameObject.activeSelf);
		Host.Frame(0.25f);
		// The object is still active at 0.5 s and inactive at 0.75 s.
		Assert.False(box.gameObject.activeSelf);
	}

	[Fact]
	public void TestingLogsAtTheTimesItsCoroutinesWaitFor() {
		new GameObject("Test").AddComponent<testing>();
		// 24 frames of 0.5 s cover 12 seconds, and each logged line ends with the time at which it
		// was written.
		Frames(24, 0.5f);
		Assert.Equal(new[] { "Start 0.5", "Fire 2 1.5", "TEST 2 2.5", "Fire 3 3.5", "TEST 3 4.5", "Fire 4 6.5", "TEST 4 7.5", "dfsdf 7.5", "fsdfsd 9.5", "ewrf 9.5" },
			log.ToString().Split('\n', System.StringSplitOptions.RemoveEmptyEntries));
	}
}
