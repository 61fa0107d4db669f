// A stand-in for the Unity engine: the members of UnityEngine that the scripts in src/ call, doing their plain work.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Components are copied shallowly, so a field pointing into the original hierarchy still
		/// points there, whereas Unity redirects such references to the copies.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
		{
			GameObject copy = original.Copy(parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes the object and its children at once, whereas Unity destroys them at the end of
		/// the frame.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.Remove();
		}

		internal Object Clone()
		{
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool inScene = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>()
		{
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			foreach (Component component in components)
			{
				Component clone = (Component)component.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal void Remove()
		{
			inScene = false;
			Engine.objects.Remove(this);
			foreach (Transform child in transform.children)
				child.gameObject.Remove();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string tag
		{
			get => gameObject.tag;
			set => gameObject.tag = value;
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		// A critically damped spring toward target, solved exactly over one frame.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / smoothTime;
			float decay = (float)Math.Exp(-omega * Time.deltaTime);
			Vector3 offset = current - target;
			Vector3 drift = (currentVelocity + offset * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - drift * omega) * decay;
			return target + (offset + drift) * decay;
		}
	}

	public struct Quaternion
	{
		/// <summary>
		/// Ignores the angles and returns the default value, whereas Unity builds the rotation they
		/// describe.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color yellow => new Color(1, 1, 0, 1);
		public static Color black => new Color(0, 0, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);

		public static float Round(float f) => (float)Math.Round(f);

		public static float Floor(float f) => (float)Math.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// A fixed 60 frames a second scaled by timeScale, whereas Unity measures the real frame
		/// time; at timeScale 0 both give 0.
		/// </summary>
		public static float deltaTime => timeScale / 60f;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<string> pressed = new HashSet<string>();
		static HashSet<string> pressing = new HashSet<string>();

		public static void Press(string buttonName)
		{
			pressing.Add(buttonName);
		}

		internal static void NextFrame()
		{
			pressed = pressing;
			pressing = new HashSet<string>();
		}

		public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;

		public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

		/// <summary>
		/// True on the same frame as GetButtonDown, the frame after Press, whereas Unity reports
		/// the frame the button is released.
		/// </summary>
		public static bool GetButtonUp(string buttonName) => pressed.Contains(buttonName);
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class RenderSettings
	{
		public static float fogDensity;
	}

	public static class Application
	{
		public static event Action quitting;

		public static void Quit()
		{
			quitting?.Invoke();
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string file;

		public static int GetInt(string key) => prefs.TryGetValue(key, out object value) && value is int i ? i : 0;

		public static float GetFloat(string key) => prefs.TryGetValue(key, out object value) && value is float f ? f : 0f;

		public static string GetString(string key) => prefs.TryGetValue(key, out object value) && value is string s ? s : "";

		public static void SetInt(string key, int value) => prefs[key] = value;

		public static void SetFloat(string key, float value) => prefs[key] = value;

		public static void SetString(string key, string value) => prefs[key] = value;

		public static bool HasKey(string key) => prefs.ContainsKey(key);

		public static void DeleteKey(string key) => prefs.Remove(key);

		public static void DeleteAll() => prefs.Clear();

		// The launch reads the saved keys from path, one "key type value" line a key, and Save writes them back there.
		public static void Load(string path)
		{
			file = path;
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] part = line.Split(' ', 3);
				prefs[part[0]] = part[1] == "int" ? int.Parse(part[2]) : part[1] == "float" ? float.Parse(part[2], CultureInfo.InvariantCulture) : part[2];
			}
		}

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, prefs.Select(p => p.Key + " " + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool useGravity = true;

		/// <summary>
		/// The mode is ignored and the vector goes straight into velocity, as VelocityChange does
		/// in Unity; the stub has no mass.
		/// </summary>
		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			velocity = velocity + new Vector3(x, y, z);
		}
	}

	/// <summary>
	/// Every collider here is an axis-aligned box of this size; Unity keeps size on BoxCollider,
	/// not on Collider.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly HashSet<string> triggers = new HashSet<string>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

		/// <summary>
		/// A trigger stays in the set once set, whereas in Unity the transition it fires consumes
		/// it.
		/// </summary>
		public void SetTrigger(string name) => triggers.Add(name);
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool isPlaying;
		float level = 1f;
		bool paused;

		public float volume
		{
			get => level;
			set => level = Mathf.Clamp(value, 0f, 1f);
		}

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Pause()
		{
			paused = isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = isPlaying || paused;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = paused = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class RectTransform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;
	}
}
