/*
 * Builds a fresh scene in Host and wires the level's objects together as the scripts expect to
 * find them. The steering wheel's RotableGui and SteeringWheel refer to each other, and the pause
 * button opens an inactive popup that holds resume and menu buttons. The level also holds truck
 * and trailer wheels over their colliders, a hitch, a trailer with a child collider named
 * Acoplado, and a splash that loads main_menu. The readonly fields hand these pieces to the
 * example program and the tests, which drive them through Host.Frame.
 */
using UnityEngine;

// The host's part: the level's objects, built and joined as Unity would load them from the scene.
public class Level
{
	public readonly GameObject controls, popup;
	public readonly GUITexture pause, resume, menu;
	public readonly RotableGui wheel;
	public readonly SteeringWheel steering;
	public readonly WheelAlignment truckWheel, trailerWheel;
	public readonly EngancheCamion hitch;
	public readonly Collider acoplado;
	public readonly Trailer trailer;
	public readonly SceneLoad splash;

	public Level()
	{
		// Must run first: each GameObject adds itself to Host.scene when it is constructed, so
		// objects of an earlier Level would otherwise still get frames.
		Host.Reset();
		var manager = new GameObject("LevelManager") { tag = "LevelManager" };
		manager.AddComponent<LevelManager>();
		var elements = new GameObject("GUIElements");
		// A child of GUIElements, so it is active only while that parent is, and the path
		// "GUIElements/GameControls" finds it.
		controls = Child("GameControls", elements);
		wheel = controls.AddComponent<RotableGui>();
		steering = controls.AddComponent<SteeringWheel>();
		wheel.ScreenpointToAlign = AlignmentScreenpoint.BottomLeft;
		wheel.texture = new Texture2D();
		wheel.steeringWheelScript = steering;
		steering.rotableGUIScript = wheel;

		// On the default 480x320 screen this inset spans x 420 to 468 and y 260 to 308; the
		// transform sits at zero, so HitTest uses the inset alone.
		pause = Texture(Child("PauseButton", elements), new Rect(420, 260, 48, 48));
		pause.gameObject.AddComponent<ResizeGUI>();
		popup = new GameObject("PopupMenu");
		// Inactive, so the popup's buttons get no frames until something shows it.
		popup.SetActive(false);
		pause.gameObject.AddComponent<PopupMenuButton>().GUIPopupMenu = popup;
		resume = PopupButton(Button.resume, new Rect(140, 200, 80, 40));
		menu = PopupButton(Button.menu, new Rect(260, 200, 80, 40));

		// Ground at 0 lies 0.7 below the wheel colliders, within their ray length of radius 0.5
		// plus suspension 0.3.
		Physics.groundHeight = 0;
		var skid = new GameObject("Skid");
		truckWheel = Wheel("TruckWheel", 0, skid);
		trailerWheel = Wheel("TrailerWheel", -6, skid);
		hitch = new GameObject("Hitch").AddComponent<EngancheCamion>();
		trailerWheel.acoplado = true;
		trailerWheel.engancheAcoplado = hitch;
		trailerWheel.CorrespondingColliderRotation = truckWheel.CorrespondingCollider;
		trailerWheel.cfgJoint = trailerWheel.gameObject.AddComponent<ConfigurableJoint>();

		var trailerObject = new GameObject("Trailer");
		trailerObject.AddComponent<AudioSource>();
		trailer = trailerObject.AddComponent<Trailer>();
		trailer.CrashSound = new AudioClip();
		// EngancheCamion sets enganchado only for a collider whose object is named Acoplado, so
		// this child is what the hitch must meet.
		acoplado = Child("Acoplado", trailerObject).AddComponent<Collider>();

		splash = new GameObject("Splash").AddComponent<SceneLoad>();
		splash.time = 2;
		splash.sceneName = "main_menu";
	}

	static GameObject Child(string name, GameObject parent)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GUITexture Texture(GameObject owner, Rect inset)
	{
		var texture = owner.AddComponent<GUITexture>();
		texture.pixelInset = inset;
		return texture;
	}

	GUITexture PopupButton(Button type, Rect inset)
	{
		// A child of the popup, so it stays inactive with it; its object is named after the enum
		// value.
		var texture = Texture(Child(type.ToString(), popup), inset);
		var button = texture.gameObject.AddComponent<PopupMenuButtons>();
		button.buttonType = type;
		button.GUIGameControls = controls;
		return texture;
	}

	static WheelAlignment Wheel(string name, float z, GameObject skid)
	{
		// The collider and the mesh are separate objects; only the collider is placed here, at x
		// 1, height 0.7 and the given z.
		var collider = new GameObject(name + "Collider").AddComponent<WheelCollider>();
		collider.transform.position = new Vector3(1, 0.7f, z);
		collider.radius = 0.5f;
		collider.suspensionDistance = 0.3f;
		var mesh = new GameObject(name).AddComponent<WheelAlignment>();
		mesh.CorrespondingCollider = collider;
		mesh.SlipPrefab = skid;
		return mesh;
	}
}
