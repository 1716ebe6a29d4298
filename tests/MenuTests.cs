using System.Linq;
using UnityEngine;
using Xunit;

// Unity's state is static: the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	GameObject controls, popup;
	GUITexture pauseTexture;

	public MenuTests()
	{
		Host.Reset();
		new GameObject("LevelManager").AddComponent<LevelManager>();
		var elements = new GameObject("GUIElements");
		controls = new GameObject("GameControls");
		controls.transform.parent = elements.transform;
		var pause = new GameObject("Pause");
		pauseTexture = pause.AddComponent<GUITexture>();
		pauseTexture.pixelInset = new Rect(400, 250, 60, 60);
		popup = new GameObject("PopupMenu");
		pause.AddComponent<PopupMenuButton>().GUIPopupMenu = popup;
	}

	PopupMenuButtons PopupButton(Button type, Rect inset)
	{
		var button = new GameObject(type.ToString());
		button.transform.parent = popup.transform;
		button.AddComponent<GUITexture>().pixelInset = inset;
		var script = button.AddComponent<PopupMenuButtons>();
		script.buttonType = type;
		script.GUIGameControls = controls;
		return script;
	}

	void AssertPaused(bool paused)
	{
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused, AudioListener.pause);
		Assert.Equal(!paused, controls.activeSelf);
		Assert.Equal(paused, popup.activeSelf);
	}

	[Fact]
	public void SplashLoadsItsSceneAfterItsTime()
	{
		var splash = new GameObject("Splash").AddComponent<SceneLoad>();
		splash.time = 3;
		splash.sceneName = "main_menu";
		for (int i = 0; i < 3; i++)
		{
			Host.Frame(1);
			Assert.Null(Application.loadedLevelName);
		}
		Host.Frame(1);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void SplashStallsWhileTimeIsStopped()
	{
		var splash = new GameObject("Splash").AddComponent<SceneLoad>();
		splash.time = 3;
		splash.sceneName = "main_menu";
		Time.timeScale = 0;
		for (int i = 0; i < 10; i++)
			Host.Frame(1);
		Assert.Null(Application.loadedLevelName);
	}

	[Fact]
	public void ClickOnPauseButtonPausesTheGame()
	{
		popup.SetActive(false);
		Host.Frame();
		Assert.Equal(0.2f, pauseTexture.color.a);
		AssertPaused(false);
		Input.mousePosition = new Vector3(430, 280, 0);
		Input.mouseButtons[0] = true;
		Host.Frame();
		Assert.Equal(0.35f, pauseTexture.color.a);
		AssertPaused(true);
	}

	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer)]
	[InlineData(RuntimePlatform.Android)]
	public void EscapePausesOnEveryPlatform(RuntimePlatform platform)
	{
		Application.platform = platform;
		popup.SetActive(false);
		Host.Frame();
		Input.keysDown.Add(KeyCode.Escape);
		Host.Frame();
		AssertPaused(true);
	}

	[Fact]
	public void PhoneTouchOnPauseButtonPausesAndMouseDoesNot()
	{
		Application.platform = RuntimePlatform.IPhonePlayer;
		popup.SetActive(false);
		Input.mousePosition = new Vector3(430, 280, 0);
		Input.mouseButtons[0] = true;
		Host.Frame();
		AssertPaused(false);
		Input.touches = new[] { new Touch { position = new Vector2(430, 280), phase = TouchPhase.Stationary } };
		Host.Frame();
		AssertPaused(true);
	}

	[Fact]
	public void PopupButtonsResumeOrGoToTheMenu()
	{
		PopupButton(Button.resume, new Rect(100, 100, 50, 50));
		PopupButton(Button.menu, new Rect(200, 100, 50, 50));
		Time.timeScale = 0;
		AudioListener.pause = true;
		controls.SetActive(false);
		Host.Frame();
		Input.mousePosition = new Vector3(120, 120, 0);
		Input.mouseButtons[0] = true;
		Host.Frame();
		AssertPaused(false);
		Assert.Null(Application.loadedLevelName);

		popup.SetActive(true);
		Time.timeScale = 0;
		Application.platform = RuntimePlatform.Android;
		Input.touches = new[] { new Touch { position = new Vector2(220, 120), phase = TouchPhase.Began } };
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void HeldTouchOnPopupButtonDoesNothing()
	{
		Application.platform = RuntimePlatform.Android;
		PopupButton(Button.menu, new Rect(200, 100, 50, 50));
		Time.timeScale = 0;
		Input.touches = new[] { new Touch { position = new Vector2(220, 120), phase = TouchPhase.Stationary } };
		Host.Frame();
		Host.Frame();
		Assert.Null(Application.loadedLevelName);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void EscapeInPopupGoesToTheMenu()
	{
		PopupButton(Button.moreGames, new Rect(200, 100, 50, 50));
		Time.timeScale = 0;
		AudioListener.pause = true;
		Host.Frame();
		Input.keysDown.Add(KeyCode.Escape);
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal("main_menu", Application.loadedLevelName);
	}

	[Fact]
	public void ResizeScalesPixelInsetToTheScreen()
	{
		pauseTexture.gameObject.AddComponent<ResizeGUI>();
		pauseTexture.pixelInset = new Rect(40, 20, 64, 32);
		Screen.width = 800;
		Screen.height = 640;
		Host.Frame();
		Assert.Equal(new Rect(66, 40, 106, 53), pauseTexture.pixelInset);
		Screen.width = 480;
		Host.Frame();
		Assert.Equal(new Rect(40, 40, 64, 32), pauseTexture.pixelInset);
	}
}
