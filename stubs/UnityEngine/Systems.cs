// Stands in for the Unity engine, which is not rebuilt: input, screen, time, audio and GUI as the host sets them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Stationary }
	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool[] mouseButtons = new bool[3];
		public static Touch[] touches = new Touch[0];
		// Keys that went down this frame; the host loop clears them after the frame.
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetMouseButton(int button) => mouseButtons[button];
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static bool isEditor;
		public static string loadedLevelName;

		// Loads nothing: it records the level that it was asked to load.
		public static void LoadLevel(string name) => loadedLevelName = name;
	}

	public static class Screen
	{
		public static int width = 480, height = 320;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class ExecuteInEditMode : Attribute { }

	// Renders nothing: it records what it was asked to draw this frame, and where.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color;
		public static readonly List<(Rect rect, Texture2D texture, Matrix4x4 matrix)> drawn = new List<(Rect, Texture2D, Matrix4x4)>();
		public static readonly List<string> labels = new List<string>();

		public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((position, image, matrix));
		public static void Label(Rect position, string text) => labels.Add(text);
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Quaternion turn = Quaternion.Euler(0, 0, angle);
			Vector3 pivot = pivotPoint;
			GUI.matrix = new Matrix4x4 { rotation = turn, translation = pivot - turn * pivot } * GUI.matrix;
		}
	}
}
