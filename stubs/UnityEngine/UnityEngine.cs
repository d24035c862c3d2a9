// A stand-in for the Unity engine: the members that the scripts, the example and the tests call,
// and a frame loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Space, UpArrow, RightArrow }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 { public float x, y, z; }

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public class Object {
		public string name;

		/// <summary>
		/// Removal takes effect at once here, while Unity destroys the object only after the
		/// current Update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component component) {
				component.gameObject.components.Remove(component);
			}
			Engine.objects.Remove(obj as GameObject);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject(original.name) { transform = { position = position, rotation = rotation } };
			copy.components = ((GameObject)original).components.Select(c => (Component)c.MemberwiseClone()).ToList();
			copy.components.ForEach(c => c.gameObject = copy);
			return copy;
		}
	}

	public class GameObject : Object {
		public Transform transform = new();
		internal List<Component> components = new();
		internal bool started;

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
		}

		public void AddComponent(System.Type type) {
			var component = (Component)System.Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		/// <summary>
		/// A message that no component takes is silently ignored here, unlike Unity, which by
		/// default logs an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var component in components.ToArray()) {
				var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				Engine.coroutines.Add(routine);
			}
		}
	}

	/// <summary>
	/// position is a field here, so its x can be set in place; Unity's Transform.position is a
	/// property that returns a copy.
	/// </summary>
	public class Transform { public Vector3 position; public Quaternion rotation; }
	public class Sprite : Object { }

	public class SpriteRenderer : Component { public Sprite sprite; }

	public class Collider2D : Component { }
	public class Collision2D { public GameObject gameObject; }

	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce(Vector2 force) {
			velocity.x += force.x * Engine.frameTime;
			velocity.y += force.y * Engine.frameTime;
		}
	}

	public class AudioClip : Object { public void LoadAudioData() { } }

	public class AudioSource : Component {
		public List<AudioClip> played = new();

		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}

	public class GUIStyle { }
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random {
		public static float Range(float min, float max) { return min + System.Random.Shared.NextSingle() * (max - min); }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
	}

	public static class Input {
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return GetKey(key) && !Engine.heldBefore.Contains(key); }
	}

	public static class Application {
		public static int loadedLevel;

		/// <summary>
		/// The level switches at once, with a fresh object list; Unity loads it only at the start
		/// of the next frame.
		/// </summary>
		public static void LoadLevel(int index) {
			loadedLevel = index;
			Engine.objects = new();
			Engine.coroutines.Clear();
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Values live only in memory for the process, unlike Unity, which saves them between runs.
		/// </summary>
		static Dictionary<string, int> ints = new();

		public static int GetInt(string key, int defaultValue) { return ints.GetValueOrDefault(key, defaultValue); }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	// The frame loop. A level that loads gets a new objects list.
	public static class Engine {
		public const float frameTime = 1f / 60;
		public static List<GameObject> objects = new();
		internal static List<IEnumerator> coroutines = new();
		internal static KeyCode[] held = { }, heldBefore = { };
		static HashSet<(Collider2D, Collider2D)> contacts = new();
		static HashSet<SpriteRenderer> invisible = new();

		public static void Frame(params KeyCode[] keys) {
			heldBefore = held;
			held = keys;
			foreach (var o in objects.Where(o => !o.started).ToArray()) {
				o.started = true;
				o.SendMessage("Start");
			}
			foreach (var o in objects.ToArray()) {
				o.SendMessage("Update");
			}
			foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) {
				body.transform.position.x += body.velocity.x * frameTime;
				body.transform.position.y += body.velocity.y * frameTime;
			}
			var colliders = objects.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
			// Circles of radius 0.5 touch when their centres are less than 1 apart.
			var touching = (from a in colliders from b in colliders
				let dx = a.transform.position.x - b.transform.position.x
				let dy = a.transform.position.y - b.transform.position.y
				where a != b && dx * dx + dy * dy < 1
				select (a, b)).ToHashSet();
			foreach (var (a, b) in touching.Except(contacts)) {
				a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
			}
			contacts = touching;
			// The view is fixed around the origin: |x| up to 10, |y| up to 5.
			foreach (var o in objects.ToArray()) {
				Vector3 p = o.transform.position;
				if ((p.x * p.x > 100 || p.y * p.y > 25) && o.GetComponent<SpriteRenderer>() is SpriteRenderer r && invisible.Add(r)) {
					o.SendMessage("OnBecameInvisible");
				}
			}
			foreach (var routine in coroutines.ToArray()) {
				var wait = routine.Current as WaitForSeconds;
				if (wait != null && (wait.seconds -= frameTime) > 0) {
					continue;
				}
				if (!routine.MoveNext()) {
					coroutines.Remove(routine);
				}
			}
		}
	}
}
