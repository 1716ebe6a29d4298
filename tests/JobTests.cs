/*
 * Checks the level's scripts through the stub Host. Each test gets a Level built anew, then drives
 * frames with mouse, keys or touches and asserts on time scale, audio, layout and drawing,
 * steering angles, wheel transforms, hitching, skid marks and crashes. Mouse and Escape each run
 * exactly one frame with their input set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Unity's state is static: the tests run one at a time, each on the level built anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// xUnit makes a new JobTests for each test, so every test starts from Level's reset scene.
	/// </summary>
	readonly Level level = new Level();

	static void Mouse(float x, float y, bool down = true)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseButtons[0] = down;
		Host.Frame();
	}

	static void Escape()
	{
		Input.keysDown.Add(KeyCode.Escape);
		Host.Frame();
	}

	/// <summary>
	/// Paused means time stopped, audio paused, controls hidden and the popup shown; unpaused is
	/// the reverse of each.
	/// </summary>
	void AssertPaused(bool paused)
	{
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused, AudioListener.pause);
		Assert.Equal(!paused, level.controls.activeSelf);
		Assert.Equal(paused, level.popup.activeSelf);
	}

	[Fact]
	public void SplashLoadsItsSceneAfterItsScaledTime()
	{
		// With timeScale 0 Host advances no time, so five frames move nothing; the 1 s frames
		// after it reach the splash's 2 s only on the second.
		Time.timeScale = 0;
		for (int i = 0; i < 5; i++)
			Host.Frame(1);
		Time.timeScale = 1;
		Host.Frame(1);
		Assert.Null(Application.loadedLevelName);
		Host.Frame(1);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void ClickOnPauseButtonPausesTheGame()
	{
		Host.Frame();
		// The first frame runs Start; the button's alpha is 0.2 at rest and 0.35 once pressed.
		Assert.Equal(0.2f, level.pause.color.a);
		AssertPaused(false);
		// Inside the pause button's inset, which spans x 420 to 468 and y 260 to 308.
		Mouse(440, 280);
		Assert.Equal(0.35f, level.pause.color.a);
		AssertPaused(true);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void EscapePausesOnEveryPlatform(RuntimePlatform platform)
	{
		Application.platform = platform;
		Host.Frame();
		Escape();
		AssertPaused(true);
	}

	[Fact]
	public void PhoneTouchOnPauseButtonPausesAndMouseDoesNot()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		Mouse(440, 280);
		AssertPaused(false);
		// On iPhone a held (Stationary) touch on the button pauses, while the mouse does not;
		// popup buttons instead ignore a held touch, as the test below checks.
		Input.touches = new[] { new Touch { position = new Vector2(440, 280), phase = TouchPhase.Stationary } };
		Host.Frame();
		AssertPaused(true);
	}

	[Fact]
	public void PopupButtonsResumeOrGoToTheMenu()
	{
		Escape();
		Host.Frame();
		// Inside the resume button, which spans x 140 to 220 and y 200 to 240.
		Mouse(160, 220);
		AssertPaused(false);
		Assert.Null(Application.loadedLevelName);

		Application.platform = RuntimePlatform.Android;
		Escape();
		// Inside the menu button, which spans x 260 to 340; the touch that is Began in this frame
		// resumes time and audio and loads main_menu.
		Input.touches = new[] { new Touch { position = new Vector2(280, 220), phase = TouchPhase.Began } };
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void HeldTouchOnPopupButtonDoesNothing()
	{
		Application.platform = RuntimePlatform.Android;
		Escape();
		Input.touches = new[] { new Touch { position = new Vector2(280, 220), phase = TouchPhase.Stationary } };
		Host.Frame();
		Host.Frame();
		Assert.Null(Application.loadedLevelName);
		AssertPaused(true);
	}

	[Fact]
	public void EscapeInPopupGoesToTheMenu()
	{
		Escape();
		Host.Frame();
		// A second Escape while the popup shows acts as the menu button.
		Escape();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void ResizeScalesPixelInsetToTheScreen()
	{
		level.pause.pixelInset = new Rect(40, 20, 64, 32);
		Screen.width = 800;
		Screen.height = 640;
		Host.Frame();
		// Expected: x and both sizes scale by 800/480 and y by 640/320, with fractions dropped:
		// 40→66, 64→106, 32→53, 20→40.
		Assert.Equal(new Rect(66, 40, 106, 53), level.pause.pixelInset);
	}

	[Fact]
	public void WheelIsLaidOutAndDrawnTurnedRoundItsCentre()
	{
		Screen.width = 800;
		Screen.height = 480;
		Mouse(233, 133);
		var drawn = GUI.drawn.Single();
		Assert.Equal(new Rect(26.5f, 240.5f, 213, 213), drawn.rect);
		Assert.Same(level.wheel.texture, drawn.texture);
		// The rect's top centre (133, 240.5) lands at (239.5, 347), 106.5 px right of the rect's
		// centre (133, 347): a quarter turn, with the mouse 100 px right of that centre in
		// bottom-up mouse coordinates (480 − 347 = 133).
		Vector3 top = drawn.matrix.MultiplyPoint(new Vector3(133, 240.5f, 0));
		Assert.Equal(239.5f, top.x, 3);
		Assert.Equal(347f, top.y, 3);
		// Drawing leaves GUI.matrix as it found it.
		Assert.Equal(Matrix4x4.identity, GUI.matrix);
	}

	[Fact]
	public void SteeringFollowsTheMouseInsideItsBoxAndEasesBack()
	{
		Mouse(130, 80);
		Assert.Equal(90f, level.steering.angle, 3);
		Mouse(30, 80);
		Assert.Equal(-90f, level.steering.angle, 3);
		Mouse(200, 80);
		// Outside its box the angle eases back by a factor of 0.96 a frame: −90 × 0.96 = −86.4,
		// then released −86.4 × 0.96 = −82.944.
		Assert.Equal(-86.4f, level.steering.angle, 3);
		Mouse(30, 80, false);
		Assert.Equal(-82.944f, level.steering.angle, 3);
	}

	[Theory]
	[InlineData(-1, "derecha")]
	[InlineData(1, "izquierda")]
	public void JumpPastTheBottomLocksTheWheel(int side, string lockSide)
	{
		// Below the pivot on one side, then crossing to the other, locks the wheel and holds its
		// angle; the first released frame gives ±180 × 0.96 = ±172.8 and clears the lock.
		Mouse(80 + side * 5, 30);
		float held = level.wheel.angle;
		Mouse(80 - side * 5, 30);
		Mouse(80 - side * 5, 30);
		Assert.Equal(lockSide, level.wheel.trabado);
		Assert.Equal(held, level.wheel.angle);
		Mouse(80, 80, false);
		Assert.Equal(side * 172.8f, level.steering.angle, 3);
		Assert.Null(level.wheel.trabado);
	}

	static Collision Hit(string name) => new Collision { collider = new GameObject(name).AddComponent<Collider>() };

	[Fact]
	public void CrashEndsTheGameOnce()
	{
		// Preset true so the test also proves LevelManager.Start clears the static before play.
		LevelManager.gameEnded = true;
		Host.Frame();
		// Two crashes in a row still give one sound and one label.
		level.trailer.OnCollisionEnter(Hit("Wall"));
		level.trailer.OnCollisionEnter(Hit("Rock"));
		Host.Frame();
		Assert.True(LevelManager.gameEnded);
		Assert.Single(level.trailer.audio.played, level.trailer.CrashSound);
		Assert.Equal("Oh no, you have crashed!", GUI.labels.Single());
	}

	[Fact]
	public void GroundRampTruckAndHitchDoNotCrash()
	{
		Host.Frame();
		// None of these names ends the game.
		foreach (string name in new[] { "Ground", "Subida", "Truck", "Acoplado" })
			level.trailer.OnCollisionEnter(Hit(name));
		Host.Frame();
		Assert.False(LevelManager.gameEnded);
		Assert.Empty(level.trailer.audio.played);
		Assert.Empty(GUI.labels);
	}

	[Theory]
	[InlineData(0f, 0.5f)]
	[InlineData(null, 0.4f)]
	public void WheelMeshFollowsItsCollider(float? ground, float y)
	{
		// The mesh is expected at height 0.5 over ground at 0 and at 0.4 with no ground; 60 rpm
		// over two 0.5 s frames is one full turn, 360 degrees.
		Physics.groundHeight = ground;
		var collider = level.truckWheel.CorrespondingCollider;
		collider.steerAngle = 20;
		collider.rpm = 60;
		Host.Frame(0.5f);
		Host.Frame(0.5f);
		Assert.Equal(y, level.truckWheel.transform.position.y, 3);
		Assert.Equal(Quaternion.Euler(180, 20, 0), level.truckWheel.transform.rotation);
		Assert.Equal(360f, level.truckWheel.RotationValue, 3);
	}

	[Fact]
	public void TrailerWheelIsLockedAndTurnedByTheTruckOnlyWhenHitched()
	{
		var wheel = level.trailerWheel;
		wheel.CorrespondingCollider.rpm = 30;
		level.truckWheel.CorrespondingCollider.rpm = 60;
		// A collider not named Acoplado leaves the hitch open.
		level.hitch.OnTriggerEnter(Hit("Wall").collider);
		Host.Frame(0.5f);
		Assert.Equal(ConfigurableJointMotion.Free, wheel.cfgJoint.zMotion);
		Assert.Equal(1000f, wheel.CorrespondingCollider.brakeTorque);
		// 30 rpm is 180 degrees a second, so 90 in 0.5 s; once hitched, the truck's 60 rpm adds
		// 180 more, reaching 270.
		Assert.Equal(90f, wheel.RotationValue, 3);
		level.hitch.OnTriggerEnter(level.acoplado);
		Host.Frame(0.5f);
		Assert.Equal(ConfigurableJointMotion.Locked, wheel.cfgJoint.zMotion);
		Assert.Equal(0f, wheel.CorrespondingCollider.brakeTorque);
		Assert.Equal(270f, wheel.RotationValue, 3);
	}

	[Theory]
	[InlineData(1.5f, 0)]
	[InlineData(2f, 2)]
	public void SlipOverOneAndAHalfLeavesASkidMarkEachFrame(float slip, int marks)
	{
		// Negative slips give the same counts as the example's positive ones.
		level.trailerWheel.CorrespondingCollider.sidewaysSlip = -slip;
		Host.Frame();
		Host.Frame();
		var skids = Host.scene.Where(o => o.name == "Skid(Clone)").ToList();
		Assert.Equal(marks, skids.Count);
		// The trailer collider's ray starts at (1, 0.7, −6) and meets ground 0.7 below, at (1, 0,
		// −6).
		Assert.All(skids, s => Assert.Equal(new Vector3(1, 0, -6), s.transform.position));
	}
}
