// Stands in for the Unity engine, which is not rebuilt: scene objects, components and plain physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		// An object used as a bool is true when it is there.
		public static implicit operator bool(Object o) => o is not null;

		// A copy of the prefab's object, placed where it is asked.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag;
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		// By name, or by a path of parent names such as "GUIElements/GameControls"; active objects only.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			return Host.scene.FirstOrDefault(o => o.activeInHierarchy && o.IsAt(path));
		}

		bool IsAt(string[] path)
		{
			Transform t = transform;
			for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.gameObject.name != path[i])
					return false;
			return true;
		}

		public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public string name => gameObject.name;
		public Transform transform => gameObject.transform;
		public GUITexture guiTexture => gameObject.GetComponent<GUITexture>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 up => rotation * Vector3.up;
		public Vector3 TransformPoint(Vector3 p) => position + rotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine_Auto(IEnumerator routine) => Host.StartCoroutine(routine);
	}

	public class GUITexture : Component
	{
		public Color color;
		public Rect pixelInset;

		// The point inside pixelInset, offset by the transform's position as a fraction of the screen.
		public bool HitTest(Vector3 screenPosition) =>
			new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
	}

	public class Texture2D : Object { }
	public class AudioClip : Object { }

	// Plays nothing: it records each clip it was asked to play.
	public class AudioSource : Component
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) => played.Add(clip);
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
	}

	public enum ConfigurableJointMotion { Locked, Free }

	public class ConfigurableJoint : Component
	{
		public ConfigurableJointMotion zMotion;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	// Holds what Unity's physics would compute (rpm, sideways slip), set by the host.
	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius, suspensionDistance, steerAngle, rpm, brakeTorque, sidewaysSlip;

		// The contact point where the wheel's ray meets the ground, with the slip there.
		public bool GetGroundHit(out WheelHit wheelHit)
		{
			wheelHit = new WheelHit();
			if (!Physics.Raycast(transform.TransformPoint(center), -transform.up, out RaycastHit hit, suspensionDistance + radius))
				return false;
			wheelHit.point = hit.point;
			wheelHit.sidewaysSlip = sidewaysSlip;
			return true;
		}
	}

	// No simulation: one flat ground at the height the host sets, or none when null.
	public static class Physics
	{
		public static float? groundHeight;

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			if (groundHeight == null || direction.y >= 0)
				return false;
			float distance = (origin.y - groundHeight.Value) / -direction.y;
			if (distance < 0 || distance > maxDistance)
				return false;
			hit.point = origin + direction * distance;
			return true;
		}
	}
}
