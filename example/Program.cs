/*
 * Runs the level through Host frames and prints what the scripts computed for each job. Covered
 * are the splash, the pause button's layout, the steering wheel's drawing, angle and lock, the
 * pause and popup flow, the truck wheel with and without ground, the trailer wheel around
 * hitching, skid marks and crashes. Screen is set after Level because Host.Reset puts it back to
 * 480x320.
 */
using System;
using System.Linq;
using UnityEngine;

// Plays one level as Unity would, on the screen size given (width height; 480 320 by default),
// and prints what the scripts computed for each job.
var level = new Level();
// Both sizes are needed: with only one argument the defaults stay.
Screen.width = args.Length > 1 ? int.Parse(args[0]) : 480;
Screen.height = args.Length > 1 ? int.Parse(args[1]) : 320;

float waited = 0;
// waited grows only after each frame past the first, so it counts from that first frame, in which
// every behaviour gets Start.
for (Host.Frame(0.5f); Application.loadedLevelName == null; waited += 0.5f)
	Host.Frame(0.5f);
Console.WriteLine($"splash: \"{Application.loadedLevelName}\" loaded {waited} s after it started (its time: {level.splash.time} s)");
// Cleared so that the menu line below shows only the load its button asks for.
Application.loadedLevelName = null;

var resize = level.pause.gameObject.GetComponent<ResizeGUI>();
Console.WriteLine($"pause button at {Screen.width}x{Screen.height}: pixelInset {level.pause.pixelInset}, laid out for 480x320 as x {resize.imageX} y {resize.imageY} {resize.imageWidth}x{resize.imageHeight}");

Vector2 pivot = level.steering.pivotPoint, size = level.wheel.size;
Mouse(pivot.x + size.x * 0.4f, pivot.y, true);
// Host clears GUI.drawn before each OnGUI pass, and Single throws unless the wheel is the one
// texture drawn this frame.
var drawn = GUI.drawn.Single();
Vector3 top = drawn.matrix.MultiplyPoint(new Vector3(drawn.rect.x + size.x / 2, drawn.rect.y, 0));
Console.WriteLine($"wheel: {size.x}x{size.y} px at {drawn.rect} (RotableGui.angle {level.wheel.angle}): its top drawn at {top}; GUI.matrix restored: {GUI.matrix.Equals(Matrix4x4.identity)}");
Console.WriteLine($"mouse {Input.mousePosition} right of the pivot {pivot}: steering angle {level.steering.angle}");
Console.WriteLine($"mouse below-right: angle {Mouse(pivot.x + size.x * 0.05f, pivot.y - size.y * 0.5f, true)}");
for (int i = 0; i < 2; i++)
	Console.WriteLine($"mouse past the bottom, below-left: angle {Mouse(pivot.x - size.x * 0.05f, pivot.y - size.y * 0.5f, true)}, lock \"{level.wheel.trabado}\", wheel held at {level.wheel.angle}");
Mouse(pivot.x, pivot.y, false);
// The string is built left to right, so the angle and lock are read before the two released frames
// run.
Console.WriteLine($"released: angle {level.steering.angle}, lock \"{level.wheel.trabado}\"; easing back: {Mouse(pivot.x, pivot.y, false)}, {Mouse(pivot.x, pivot.y, false)}");

Input.keysDown.Add(KeyCode.Escape);
Host.Frame();
State("Escape");
// Behaviours shown during a frame's Update first run in the next frame; this one gives the popup's
// buttons that frame before the click.
Host.Frame();
Click(level.resume);
State("resume clicked");
Click(level.pause);
State("pause button clicked");
Click(level.menu);
State($"menu clicked: \"{Application.loadedLevelName}\" loaded");

var truck = level.truckWheel.CorrespondingCollider;
truck.rpm = 60;
truck.steerAngle = 20;
// At 60 rpm, one turn a second, this 0.5 s frame adds 180 degrees of spin.
Host.Frame(0.5f);
Console.WriteLine($"truck wheel on the ground: at {level.truckWheel.transform.position}, facing {level.truckWheel.transform.rotation * new Vector3(0, 0, 1)}, spin {level.truckWheel.RotationValue} degrees after 0.5 s at {truck.rpm} rpm");
Physics.groundHeight = null;
Host.Frame(0.5f);
Console.WriteLine($"no ground below: hangs at {level.truckWheel.transform.position}, spin {level.truckWheel.RotationValue}");
// Set back because GetGroundHit finds no contact while groundHeight is null, and the trailer jobs
// below need ground.
Physics.groundHeight = 0;

var trailerCollider = level.trailerWheel.CorrespondingCollider;
trailerCollider.rpm = 30;
// The tests expect the unhitched wheel free, with brakeTorque 1000 and turning at its own 30 rpm
// (+90 in 0.5 s), and the hitched one locked, with no brake, at the truck's 60 rpm (+180).
Wheel("trailer unhitched");
level.hitch.OnTriggerEnter(level.acoplado);
Wheel($"hitched (enganchado {level.hitch.enganchado})");

foreach (float slip in new[] { 1.5f, 2f })
{
	trailerCollider.sidewaysSlip = slip;
	// Instantiate names each copy after the prefab with "(Clone)" appended, so this counts copies
	// of the Skid object.
	int before = Host.scene.Count(o => o.name == "Skid(Clone)");
	Host.Frame();
	Host.Frame();
	Console.WriteLine($"sideways slip {slip}: {Host.scene.Count(o => o.name == "Skid(Clone)") - before} skid marks in 2 frames, last at {Host.scene.LastOrDefault(o => o.name == "Skid(Clone)")?.transform.position}");
}

foreach (string name in new[] { "Ground", "Wall", "Rock" })
{
	// Ground ends nothing; Wall ends the game and plays the crash sound; Rock then adds no second
	// sound, as the tests expect the game to end once.
	level.trailer.OnCollisionEnter(new Collision { collider = new GameObject(name).AddComponent<Collider>() });
	// The frame lets LevelManager.OnGUI record its message, since Host clears GUI.labels each
	// frame.
	Host.Frame();
	Console.WriteLine($"trailer hits {name}: game ended {LevelManager.gameEnded}, crash sounds {level.trailer.audio.played.Count}, on screen \"{string.Join(", ", GUI.labels)}\"");
}

float Mouse(float x, float y, bool down)
{
	Input.mousePosition = new Vector3(x, y, 0);
	Input.mouseButtons[0] = down;
	Host.Frame();
	return level.steering.angle;
}

void Click(GUITexture button)
{
	Rect r = button.pixelInset;
	Mouse(r.x + r.width / 2, r.y + r.height / 2, true);
	// Released after the frame so that the next frame does not see the button still held.
	Input.mouseButtons[0] = false;
}

void State(string what) => Console.WriteLine($"{what}: timeScale {Time.timeScale}, audio paused {AudioListener.pause}, controls shown {level.controls.activeSelf}, popup shown {level.popup.activeSelf}, pause button alpha {level.pause.color.a}");

void Wheel(string what)
{
	float spin = level.trailerWheel.RotationValue;
	Host.Frame(0.5f);
	Console.WriteLine($"{what}: zMotion {level.trailerWheel.cfgJoint.zMotion}, brakeTorque {level.trailerWheel.CorrespondingCollider.brakeTorque}, spin +{level.trailerWheel.RotationValue - spin} in 0.5 s (own collider {level.trailerWheel.CorrespondingCollider.rpm} rpm, truck's {truck.rpm} rpm)");
}
