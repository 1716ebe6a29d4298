// Stands in for the Unity engine, which is not rebuilt: the scene and the frame loop that runs the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly List<(IEnumerator routine, float resumeAt)> coroutines = new List<(IEnumerator, float)>();
		static float time;

		// Unity's state is static: this empties the scene and sets it back as a fresh start finds it.
		public static void Reset()
		{
			scene.Clear(); started.Clear(); coroutines.Clear(); time = 0;
			Input.mousePosition = new Vector3(); Input.mouseButtons = new bool[3]; Input.touches = new Touch[0]; Input.keysDown.Clear();
			Application.platform = RuntimePlatform.LinuxPlayer; Application.isEditor = false; Application.loadedLevelName = null;
			Screen.width = 480; Screen.height = 320;
			Time.timeScale = 1; Time.deltaTime = 0; AudioListener.pause = false;
			GUI.matrix = Matrix4x4.identity; GUI.drawn.Clear(); GUI.labels.Clear();
			Physics.groundHeight = null;
		}

		// One frame as Unity runs it: Start once before a behaviour's first Update, then Update,
		// then the coroutines whose wait is over, then OnGUI.
		public static void Frame(float seconds = 0.02f)
		{
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			foreach (var b in Behaviours().Where(started.Add))
				Call(b, "Start");
			foreach (var b in Behaviours().Where(started.Contains))
				Call(b, "Update");
			foreach (var c in coroutines.Where(c => time >= c.resumeAt).ToList())
			{
				coroutines.Remove(c);
				StartCoroutine(c.routine);
			}
			GUI.drawn.Clear();
			GUI.labels.Clear();
			foreach (var b in Behaviours().Where(started.Contains))
				Call(b, "OnGUI");
			Input.keysDown.Clear();
		}

		static List<MonoBehaviour> Behaviours() =>
			scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

		static void Call(MonoBehaviour behaviour, string message) =>
			((Action)Delegate.CreateDelegate(typeof(Action), behaviour, message, false, false))?.Invoke();

		// Runs the routine to its next yield; a WaitForSeconds holds it for that much scaled time.
		internal static void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
				coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}
