/*
 * Checks helper components added to a live scene, either with Scenes.Add or with the add command,
 * whose key=value pairs set fields. Add creates an object of the given name with one component,
 * named by its type, and returns it cast to that type. The tests cover shortcut buttons and the
 * remote trigger driven by clicks and touches. They also cover the three-second tip, tutorials,
 * tip destroyers, camera moves between frames, wheel collision effects, bike parts and the line
 * renderer controller.
 */
using UnityEngine;
using Xunit;

public class SceneHelperTests : GameTest
{
	static T Add<T>(string name) where T : Component { return (T)Scenes.Add(name, typeof(T).Name); }

	[Fact]
	public void Buttons()
	{
		ToMenu();
		Run("add back UIShortcut", "add back UIPanelButton target=options");
		// The shortcut ignores Space. Escape opens its target, options.
		Assert.DoesNotContain("options\n", Show("key Space"));
		Assert.Contains("options\n", Show("key Escape"));
		UIButtonTrigger t = Add<UIButtonTrigger>("b");
		Run("press b");
		Assert.True(t.pressed);
		// Deactivating and reactivating the object clears pressed.
		t.gameObject.SetActive(false);
		t.gameObject.SetActive(true);
		Assert.False(t.pressed);
	}

	[Fact]
	public void RemoteTrigger()
	{
		ToMenu();
		Run("add t UIPanelButton target=options", "add r UIRemoteTrigger target=t fireMethod=OnClick cam=Main Camera");
		GameObject t = Commands.Find("t");
		// Clicks while the target is inactive print no missing-receiver message.
		t.SetActive(false);
		Assert.DoesNotContain("no receiver", Run("click", "click"));
		t.SetActive(true);
		// A held or moving finger is no tap; the touch fires when it ends.
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary } };
		Assert.DoesNotContain("options\n", Show("wait 0.2", "drag 5"));
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
		// The Ended touch fires within 0.04s. With touches cleared, a click opens options again.
		Assert.Contains("options\n", Show("wait 0.04"));
		Input.touches = null;
		Assert.Contains("options\n", Show("open menu", "click"));
	}

	[Fact]
	public void ThreeSec()
	{
		ToMenu();
		GameObject go = new GameObject("tip");
		go.SetActive(false);
		UIThreeSec t = go.AddComponent<UIThreeSec>();
		// Fill runs before activation, and the test then uses the component's glow.
		Scenes.Fill(t);
		t.glow.alpha = 0.5f;
		go.SetActive(true);
		// After 1.3s the glow has a Rotation. Nine seconds later its alpha is 0.5 and the tip's
		// scale is 1.
		Run("wait 1.3");
		Assert.NotNull(t.glow.GetComponent<Rotation>());
		Run("wait 9");
		Assert.Equal(0.5f, t.glow.alpha, 3);
		Assert.Equal(1, go.transform.localScale.x, 3);
	}

	UITutorial Tutorial(string name, bool accelerometerOnly)
	{
		UITutorial t = Add<UITutorial>(name);
		// Fields are set while the object is inactive and take effect when it is activated.
		t.gameObject.SetActive(false);
		t.affectedByButtonSize = true;
		t.accelerometerOnly = accelerometerOnly;
		t.gameObject.SetActive(true);
		return t;
	}

	[Fact]
	public void Tutorials()
	{
		Ride();
		// With large buttons on, tutorial a is gone within 0.1s and b is scaled to 0.75. The
		// finish removes b, and c, added after the finish, is removed at once.
		UserPrefs.Set(UserPrefs.Options.LargeButton, true);
		Tutorial("a", true);
		UITutorial b = Tutorial("b", false);
		Run("wait 0.1");
		Assert.Null(Commands.Find("a"));
		Assert.Equal(0.75f, b.transform.localScale.x);
		Run("touch Finish");
		Assert.Null(Commands.Find("b"));
		Tutorial("c", false);
		Run("wait 0.1");
		Assert.Null(Commands.Find("c"));
	}

	[Fact]
	public void Tips()
	{
		ToMenu();
		// fb goes once FacebookAutoConnect is on, and coins only once IsUserBuyCoins is also set.
		// Deactivating the ads evader resets its localPosition to zero.
		GSApp.FacebookAutoConnect = true;
		Add<FacebookTipDestroyer>("fb");
		Add<GetMoreCoinsDestroyer>("coins");
		UIAdsEvader e = Add<UIAdsEvader>("ads");
		e.transform.localPosition = Vector3.one;
		e.gameObject.SetActive(false);
		Assert.Equal(Vector3.zero, e.transform.localPosition);
		Run("wait 0.1");
		Assert.Null(Commands.Find("fb"));
		Assert.NotNull(Commands.Find("coins"));
		GSApp.IsUserBuyCoins = true;
		Add<GetMoreCoinsDestroyer>("coins2");
		Run("wait 0.1");
		Assert.Null(Commands.Find("coins2"));
	}

	[Fact]
	public void CameraMoves()
	{
		ToMenu();
		// The frames near and far are moved to z 3 and -1. options moves the camera to near over
		// 0.5s, and statistics moves it to far.
		Run("add near UIFrame", "move near 3", "add far UIFrame", "move far -1");
		Run("add options UIFrame duration=0.5 cameraPos=near", "add options UICameraRotator ReturnTime=0.3", "add statistics UIFrame cameraPos=far");
		Transform cam = Camera.main.transform;
		Assert.Contains("position (0.00, 0.00, 3.00), rotation (0.00, 0.00, 0.00)", Run("open options", "wait 1", "where Main Camera"));
		// In options the camera hangs under a RotationPivot clone. A drag makes its y rotation
		// non-zero, and opening statistics unparents it.
		Assert.Equal("RotationPivot(Clone)", cam.parent.name);
		Assert.Matches(@"rotation \(0\.00, [1-9]", Run("drag 5", "where Main Camera"));
		Run("open statistics", "wait 1");
		Assert.Null(cam.parent);
		Assert.Contains("position (0.00, 0.00, -1.00)", Run("where Main Camera"));
	}

	[Fact]
	public void Wheel()
	{
		Ride();
		GSWheel w = Commands.Find("Rider/RearWheel").GetComponent<GSWheel>();
		w.rigidbody.velocity = new Vector3(0, 0, 2);
		// A hit with an upward normal and an impact force of 30 turns on dust and trail at the
		// emissions checked below. It squashes the wheel to 0.7, which grows back within 0.1s.
		Collision hit = new Collision { contacts = new[] { new ContactPoint { normal = Vector3.up } }, impactForceSum = new Vector3(0, 30, 0) };
		w.SendMessage("OnCollisionEnter", hit);
		Assert.True(w.inContact && w.dust.emit && w.trail.emit);
		Assert.Equal(20, w.dust.minEmission, 3);
		Assert.Equal(40, w.trail.minEmission, 3);
		Assert.Equal(60, w.trail.maxEmission, 3);
		Assert.Equal(0.7f, w.transform.localScale.x, 3);
		Run("wait 0.1");
		Assert.InRange(w.transform.localScale.x, 0.75f, 1);
		w.SendMessage("OnCollisionExit", hit);
		Assert.False(w.dust.emit || w.trail.emit);
		// BecameShadow removes the hinge joint and the Dust child.
		w.SendMessage("BecameShadow");
		Run("wait 0.1");
		Assert.Null(w.GetComponent<HingeJoint>());
		Assert.Null(Commands.Find("Rider/RearWheel/Dust"));
	}

	[Fact]
	public void BikeParts()
	{
		ToMenu();
		WheelRotation r = Add<WheelRotation>("wr");
		// Spinning at speed 2 about the local up axis turns the object and plays smoke. Smoke has
		// stopped by 3s, and reactivation resets the rotation.
		r.speed = 2;
		r.axis = Vector3.up;
		r.localy = true;
		Run("wait 1");
		Assert.True(r.smoke.isPlaying);
		Assert.True(Quaternion.Angle(r.transform.localRotation, Quaternion.identity) > 1);
		Run("wait 2");
		Assert.False(r.smoke.isPlaying);
		r.gameObject.SetActive(false);
		r.gameObject.SetActive(true);
		Assert.Equal(0, Quaternion.Angle(r.transform.localRotation, Quaternion.identity), 3);
		Ride();
		ActileBarr b = Add<ActileBarr>("bar");
		// The collider lets the touch command hit the barrier, which clears barBar.
		b.gameObject.AddComponent<Collider>();
		Run("touch bar");
		Assert.False(b.barBar);
	}

	LineRenderer Line(float z, float angle)
	{
		LineRenderer l = Add<LineRenderer>("l" + z);
		l.transform.position = new Vector3(0, 0, z);
		l.transform.rotation = Quaternion.AngleAxis(angle, Vector3.right);
		return l;
	}

	[Fact]
	public void Lines()
	{
		Ride();
		LinkedLineRenderer a = new LinkedLineRenderer { LR = Line(10, 0), LengthZ = 10 };
		LinkedLineRenderer b = new LinkedLineRenderer { LR = Line(30, 60), LengthZ = 10 };
		Add<temp_LineRendererController>("lines").LinkedLineRenderers = new[] { a, b };
		// With the rider at 15, line a has drawn 5 of its 10, b has not started, and b ends at 35.
		// At 32 a is full and b has drawn 4.
		Run("wait 0.1", "move Rider 15", "wait 0.1");
		Assert.Equal(5, a.LR.GetPosition(1).z, 3);
		Assert.Equal(0, b.LR.GetPosition(1).z, 3);
		Assert.Equal(35, b.End, 3);
		Run("move Rider 32", "wait 0.1");
		Assert.Equal(10, a.LR.GetPosition(1).z, 3);
		Assert.Equal(4, b.LR.GetPosition(1).z, 3);
		Run("move Rider 40", "wait 0.1", "move Rider 15", "wait 0.1");
		Assert.Equal(10, b.LR.GetPosition(1).z, 3); // lines past the partly drawn one keep their state
		// Key R leads to MainMenu after a second, with no exception printed.
		Assert.DoesNotContain("Exception", Run("key R", "wait 1"));
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}
}
