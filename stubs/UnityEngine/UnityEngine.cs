// A plain stand-in for the Unity engine, a host that can't be had here. It holds only the members
// that the scripts in src/ call, what the start and the tests need to build a scene, and the
// player's frame loop (Player).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Unity's operator also gives false for an object that has been destroyed; this stub
		/// checks only for null.
		/// </summary>
		public static implicit operator bool (Object o) { return (object)o != null; }
	}

	public class GameObject : Object {
		public readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject Find (string name) { return Player.objects.Find(o => o.activeSelf && o.name == name); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		/// <summary>Runs the named method, private ones too, to its first yield at once.</summary>
		public void StartCoroutine (string methodName) {
			Player.Resume((IEnumerator)GetType().GetMethod(methodName, Player.any).Invoke(this, null));
		}
	}

	public class Canvas : Behaviour { }

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Unity starts nothing and leaves isPlaying false when no clip is set, and clears
		/// isPlaying when a clip that does not loop ends. Here Play always sets it, and it stays
		/// true until Stop.
		/// </summary>
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles;
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			eulerAngles = new Vector3(Degrees(Math.Atan2(-d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Degrees(Math.Atan2(d.x, d.z)), 0);
		}

		public Vector3 InverseTransformDirection (Vector3 direction) {
			Quaternion r = Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
			r.q = N.Quaternion.Inverse(r.q);
			return r * direction;
		}

		static float Degrees (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion {
		internal N.Quaternion q;

		/// <summary>Degrees; z turns first, then x, then y, as in Unity.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			const float r = (float)Math.PI / 180;
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r) };
		}

		public static Vector3 operator * (Quaternion rotation, Vector3 v) {
			N.Vector3 t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), rotation.q);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

		/// <summary>Lerp that goes the shortest way round the circle.</summary>
		public static float LerpAngle (float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}

	public static class Time {
		/// <summary>
		/// Unity measures deltaTime anew each frame; here it stays fixed at one step, so each frame
		/// counts as 1/64 of a second.
		/// </summary>
		public static float deltaTime = Player.step, time;
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { return ints.GetValueOrDefault(key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Application {
		public static string loadedLevelName;

		/// <summary>The level changes at the end of the current frame.</summary>
		public static void LoadLevel (string name) { Player.pending = name; }

		/// <summary>
		/// Unity hands the address to the system browser; this stub only prints it.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
	}

	/// <summary>A real HTTP GET through HttpClient.DefaultProxy, done when it is made.</summary>
	public class WWW {
		public string error;

		public WWW (string url) {
			try {
				using HttpClient client = new HttpClient();
				client.Send(new HttpRequestMessage(HttpMethod.Get, url)).EnsureSuccessStatusCode();
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	/// <summary>The player's part: the loaded scene, level loads, coroutines and the frame loop.</summary>
	public static class Player {
		public const float step = 1 / 64f;
		internal const BindingFlags any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static string pending;
		static readonly List<(IEnumerator routine, float due)> routines = new List<(IEnumerator, float)>();

		/// <summary>Drops the old scene's objects and builds the one registered under name.</summary>
		public static void Load (string name) {
			pending = null;
			objects.Clear();
			routines.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
		}

		public static void Frame () {
			Time.time += step;
			foreach (MonoBehaviour s in Scripts().Where(s => !s.started)) {
				s.started = true;
				Send(s, s.GetType().GetMethod("Start", any));
			}
			// Unity applies gravity to a Rigidbody by default and runs its physics after
			// FixedUpdate. This stub only moves each body by velocity times one step, before
			// FixedUpdate.
			foreach (Rigidbody body in objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Rigidbody>())
				body.transform.position += body.velocity * step;
			Each("FixedUpdate");
			foreach (var r in routines.Where(r => r.due <= Time.time).ToList()) {
				routines.Remove(r);
				Resume(r.routine);
			}
			Each("Update");
			Each("LateUpdate");
			if (pending != null)
				Load(pending);
		}

		/// <summary>Calls a public method of the loaded scene's scripts, as a UI button would.</summary>
		public static bool Click (string method) {
			foreach (MonoBehaviour s in Scripts()) {
				MethodInfo m = s.GetType().GetMethod(method, Type.EmptyTypes);
				if (m != null) {
					Send(s, m);
					return true;
				}
			}
			return false;
		}

		internal static void Resume (IEnumerator routine) {
			try {
				if (routine.MoveNext())
					routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? step)));
			} catch (Exception e) {
				Console.WriteLine("coroutine: " + e.Message);
			}
		}

		static List<MonoBehaviour> Scripts () {
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.enabled).ToList();
		}

		static void Each (string method) {
			foreach (MonoBehaviour s in Scripts())
				Send(s, s.GetType().GetMethod(method, any));
		}

		/// <summary>Like Unity, an exception from one script is printed and the frame goes on.</summary>
		static void Send (MonoBehaviour s, MethodInfo m) {
			try {
				m?.Invoke(s, null);
			} catch (TargetInvocationException e) {
				Console.WriteLine(s.GetType().Name + "." + m.Name + ": " + e.InnerException.Message);
			}
		}
	}
}

namespace UnityEngine.UI {

	public class RawImage : Behaviour { }

	public class Text : Behaviour {
		public string text;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager { }
}
