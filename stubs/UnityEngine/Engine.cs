// A stand-in for Unity's engine: objects, components, values, sound, animation, UI and scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// At the frame's end.
		public static void Destroy(GameObject obj) => PlayerLoop.destroyed.Add(obj);

		public static void DontDestroyOnLoad(Component target) => target.gameObject.kept = true;

		// A prefab is kept inactive; its copy is active.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, where a copy of an inactive object stays inactive, every copy here
			// starts active.
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			copy.transform.position = position;
			foreach (var component in original.components.Where(c => c is not Transform))
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		internal List<Component> components = new();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			PlayerLoop.objects.Add(this);
		}

		/// <summary>
		/// This only sets the flag, whereas Unity also calls OnEnable and OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => PlayerLoop.objects.Find(g => g.activeSelf && g.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();

		/// <summary>
		/// A method that no behaviour has is skipped silently here, where Unity by default logs an
		/// error for a message with no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);

		internal void Call(string method, object value = null)
		{
			var found = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			found?.Invoke(this, found.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		/// <summary>
		/// This is always world up, whatever the rotation, unlike Unity's transform.up.
		/// </summary>
		public Vector3 up => Vector3.up;

		public void Translate(Vector3 translation) => position += translation;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 right => new(1, 0, 0);
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 down => new(0, -1, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b + a * -1) * Math.Clamp(t, 0, 1);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);

		public static Vector2 down => new(0, -1);
	}

	public struct Quaternion
	{
		public static Quaternion identity => default;
	}

	public struct Bounds
	{
		public Vector3 center, extents;
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public static class Random
	{
		static System.Random random = new();

		public static void InitState(int seed) => random = new(seed);

		/// <summary>
		/// NextDouble stays below 1, so the maximum is never returned, though Unity's float Range
		/// can return it.
		/// </summary>
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Time
	{
		internal static float time;
		public static float unscaledDeltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Space
	}

	public static class Input
	{
		public static HashSet<KeyCode> held = new();

		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate = -1;

		public static bool quitRequested { get; private set; }

		public static void Quit() => quitRequested = true;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public class SpriteRenderer : Component
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;
	}

	public class AudioClip : Object
	{
	}

	// Prints what would be heard.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		/// <summary>
		/// Prints the clip name instead of playing sound, as does PlayOneShot, which also ignores
		/// volumeScale.
		/// </summary>
		public void Play() => Debug.Log("♪ " + clip.name);

		public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("♪ " + clip.name);
	}

	// Sends its clip's events, listed by the host, at their times after the object became active.
	public class Animator : MonoBehaviour
	{
		public List<(float time, string function, object argument)> events = new();
		Dictionary<string, bool> bools = new();
		float playing;

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.GetValueOrDefault(name);

		void Update()
		{
			foreach (var clipEvent in events.Where(e => e.time >= playing && e.time < playing + Time.unscaledDeltaTime))
			{
				gameObject.SendMessage(clipEvent.function, clipEvent.argument);
			}
			playing += Time.unscaledDeltaTime;
		}
	}
}

namespace UnityEngine.Audio
{
	class AudioMixer
	{
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Slider : Component
	{
		public float minValue, maxValue = 1;

		public float value
		{
			get => field;
			set => field = Math.Clamp(value, minValue, maxValue);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		public static List<(string name, Action build)> buildList = new();
		static Scene active;
		static int? loading;

		public static Scene GetActiveScene() => active;

		public static void LoadScene(int sceneBuildIndex) => loading = sceneBuildIndex;

		public static void LoadScene(string sceneName) => loading = buildList.FindIndex(s => s.name == sceneName);

		// At the frame's end.
		internal static void EndOfFrame()
		{
			if (loading is int index)
			{
				loading = null;
				PlayerLoop.objects.RemoveAll(g => !g.kept);
				active = new() { buildIndex = index, name = buildList[index].name };
				buildList[index].build();
			}
		}
	}
}
