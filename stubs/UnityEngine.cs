// Stand-in for the Unity engine: only the UnityEngine members that the game's scripts call, with
// Unity's names, plus Host, the host's side (not Unity's API) that registers scenes and prefabs,
// sets input and runs frames. Nothing is drawn, no sound is played and there is no Android device:
// those calls keep or print what was asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object tests as null and as false, as in Unity.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!a && !b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>
		/// Deep-copies a game object with its children and components into the scene, names it
		/// "X(Clone)" and points the copies' references inside the hierarchy at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			// The copies are made with MemberwiseClone, so private and unserialized fields carry
			// over too, while Unity copies only serialized state. Awake on the copies also waits
			// for the next Host.Frame, where Unity runs it during Instantiate for an active
			// object.
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			source.Copy(null, copies).name = source.name + "(Clone)";
			foreach (Object copy in copies.Values.Where(c => c is Component && !(c is Transform)))
			{
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(copy);
						Object mapped;
						if (value is Object && copies.TryGetValue((Object)value, out mapped))
						{
							f.SetValue(copy, mapped);
						}
						else if (value is Object[])
						{
							Object[] array = (Object[])((Object[])value).Clone();
							for (int i = 0; i < array.Length; i++)
							{
								if (!ReferenceEquals(array[i], null) && copies.TryGetValue(array[i], out mapped))
								{
									array[i] = mapped;
								}
							}
							f.SetValue(copy, array);
						}
					}
				}
			}
			return (T)copies[original];
		}

		/// <summary>Removes the object at once; a game object goes with its children, after OnDisable.</summary>
		public static void Destroy(Object obj)
		{
			// Unlike Unity, which destroys at the end of the current frame, the object tests false
			// right after this call, so later code in the same Update already sees it as null.
			if (!obj)
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component c = (Component)obj;
				Host.Disable(c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform t in go.transform.Tree().ToArray())
			{
				foreach (Component c in t.gameObject.components.ToArray())
				{
					Host.Disable(c);
					c.destroyed = true;
				}
				t.gameObject.destroyed = true;
				Host.objects.Remove(t.gameObject);
			}
			go.transform.parent = null;
		}

		public static void Destroy(Object obj, float t)
		{
			Host.Later(t, obj, () => Destroy(obj));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			go.dontDestroy = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.Live().OfType<T>().ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal bool active = true;
		internal bool dontDestroy;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag changes here: no OnEnable or OnDisable runs, unlike Unity, which calls
			// them when an object becomes active or inactive in the hierarchy.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>Active components of this object and its children, depth first.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			return transform.Tree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
			{
				Host.Call(c, methodName, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		internal GameObject Copy(Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.layer = layer;
			copy.active = active;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			copies[this] = copy;
			copies[transform] = copy.transform;
			foreach (Component c in components.Where(c => c != transform))
			{
				copies[c] = c.CopyTo(copy);
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(copy.transform, copies);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

		internal Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = copy.started = false;
			owner.components.Add(copy);
			return copy;
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub: setting it calls neither OnEnable nor OnDisable, as Unity
		/// does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine at once up to its first yield, then once a frame after Update.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// On an inactive game object, Step drops the routine at once and gives no message,
			// where Unity logs an error and does not start it.
			return Host.StartRoutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Host.Later(time, this, () => Host.Call(this, methodName));
		}
	}

	/// <summary>Position only: a parent moves its children, rotation and parent scale are not kept.</summary>
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>Keeps the world position, as Unity does.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				if (parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				position = p;
			}
		}

		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found == null)
				{
					return null;
				}
			}
			return found;
		}

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parent)
			{
				if (t == other)
				{
					return true;
				}
			}
			return false;
		}

		internal IEnumerable<Transform> Tree()
		{
			yield return this;
			foreach (Transform child in children.ToArray())
			{
				foreach (Transform t in child.Tree())
				{
					yield return t;
				}
			}
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>Screen and world share their units: the ray leaves the camera's plane along +z.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x, position.y, transform.position.z), Vector3.forward);
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No audio device: a played clip is printed.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("Sound " + clip.name + " at volume " + volume * volumeScale);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Coroutine
	{
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute
	{
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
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

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp(t, 0, 1); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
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

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float time;
		public static float deltaTime;
		public static float unscaledDeltaTime;
		public static int frameCount;
	}

	/// <summary>Keys, axes and pointer as the host set them for this frame.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> last = new HashSet<KeyCode>();
		internal static bool pointer;
		internal static bool lastPointer;
		public static Vector3 mousePosition;

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !last.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && last.Contains(key); }
		/// <summary>
		/// The button number is ignored: every button reads the one pointer state the host set,
		/// where Unity tracks each mouse button on its own.
		/// </summary>
		public static bool GetMouseButton(int button) { return pointer; }
		public static bool GetMouseButtonDown(int button) { return pointer && !lastPointer; }
		public static bool GetMouseButtonUp(int button) { return !pointer && lastPointer; }

		public static float GetAxis(string axisName)
		{
			float value;
			// An axis the host never set reads 0 here, where Unity throws an ArgumentException for
			// an axis that is not set up.
			Host.axes.TryGetValue(axisName, out value);
			return value;
		}
	}

	/// <summary>Unity's key numbers; codes without a name, such as 10, stay distinct values.</summary>
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		Alpha4 = 52,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		JoystickButton0 = 330,
		JoystickButton1 = 331
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
		}

		/// <summary>The nearest enabled box collider that the ray enters within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			// Boxes are treated as axis-aligned and there is no layer mask. Because near starts at
			// 0, a ray starting inside a box hits it at distance 0, where Unity ignores colliders
			// that contain the ray's origin.
			hitInfo = new RaycastHit();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled))
			{
				Vector3 center = box.transform.position + box.center;
				Vector3 half = Vector3.Scale(box.size, box.transform.localScale) * 0.5f;
				float near = 0, far = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float from = origin[i] - center[i];
					if (direction[i] == 0)
					{
						far = Math.Abs(from) > Math.Abs(half[i]) ? -1 : far;
						continue;
					}
					float t1 = (-half[i] - from) / direction[i], t2 = (half[i] - from) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && (hitInfo.collider == null || near < hitInfo.distance))
				{
					hitInfo.collider = box;
					hitInfo.distance = near;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class Application
	{
		public static string persistentDataPath = Path.GetFullPath("save");
		/// <summary>
		/// Only Chinese or English comes out, from the UI culture's two-letter code, where Unity
		/// reports many more languages.
		/// </summary>
		public static SystemLanguage systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English;

		/// <summary>The scene is built at the end of the frame, as in Unity.</summary>
		public static void LoadLevel(string name)
		{
			Host.sceneToLoad = name;
		}
	}

	/// <summary>Kept in PlayerPrefs.txt under Application.persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, string> prefs;

		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		private static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Prefs.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Prefs[key] = value.ToString();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	/// <summary>Prefabs that the host registered, else text files from the game's Resources folder.</summary>
	public static class Resources
	{
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab))
			{
				return prefab;
			}
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	/// <summary>No renderer: the level asked for is kept.</summary>
	public static class QualitySettings
	{
		private static int level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	/// <summary>The device's values; the host may set them.</summary>
	public static class SystemInfo
	{
		/// <summary>
		/// A fixed 1024 until the host changes it; in Unity the value is read from the device and
		/// cannot be set.
		/// </summary>
		public static int graphicsMemorySize = 1024;
	}

	/// <summary>No renderer: labels are not drawn.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text)
		{
		}
	}

	/// <summary>No Android device: calls are printed, and the activity's Exit ends the host's run.</summary>
	public class AndroidJavaObject
	{
		public T GetStatic<T>(string fieldName)
		{
			// The field name is ignored and a new, empty object comes back, where Unity reads the
			// named static Java field.
			return (T)(object)new AndroidJavaObject();
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args) + ")");
			if (methodName == "Exit")
			{
				Host.exited = true;
			}
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// The class name is ignored, where Unity would look up that Java class.
		/// </summary>
		public AndroidJavaClass(string className)
		{
		}
	}

	/// <summary>
	/// The host's side, not Unity's API: registers scenes and prefabs, holds the input of the next
	/// frame and runs frames (Awake, Start, Update, timers, coroutines, then a pending scene load).
	/// </summary>
	public static class Host
	{
		public static float frameTime = 1f / 30f;
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool pointer;
		/// <summary>Set when the Android activity's Exit was called.</summary>
		public static bool exited;
		/// <summary>Exceptions thrown by scripts: logged, and the frame goes on, as in Unity.</summary>
		public static int errors;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static string sceneToLoad;
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static List<Routine> routines = new List<Routine>();
		private static List<Timer> timers = new List<Timer>();

		private class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
		}

		private class Timer
		{
			public float due;
			public Object owner;
			public Action action;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Takes the object out of the scene and makes it loadable by its name.</summary>
		public static GameObject RegisterPrefab(GameObject prefab)
		{
			foreach (Transform t in prefab.transform.Tree())
			{
				objects.Remove(t.gameObject);
			}
			prefabs[prefab.name] = prefab;
			return prefab;
		}

		public static void Frame()
		{
			Input.last = Input.held;
			Input.held = new HashSet<KeyCode>(keys);
			Input.lastPointer = Input.pointer;
			Input.pointer = pointer;
			Time.frameCount++;
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Component[] live = Live().ToArray();
			foreach (Component c in live.Where(c => !c.awoken))
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (Behaviour b in Running(live).Where(b => !b.started))
			{
				b.started = true;
				IEnumerator routine = Call(b, "Start") as IEnumerator;
				if (routine != null)
				{
					StartRoutine((MonoBehaviour)b, routine);
				}
			}
			foreach (Behaviour b in Running(live).Where(b => b.started))
			{
				Call(b, "Update");
			}
			foreach (Timer t in timers.Where(t => Time.time >= t.due).ToArray())
			{
				timers.Remove(t);
				if (t.owner)
				{
					Run(t.action);
				}
			}
			foreach (Routine r in routines.ToArray())
			{
				Step(r, false);
			}
			if (sceneToLoad != null)
			{
				string scene = sceneToLoad;
				sceneToLoad = null;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToArray())
				{
					Object.Destroy(g);
				}
				scenes[scene]();
			}
		}

		/// <summary>Ends the run: OnApplicationQuit on every script, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			foreach (Component c in Live().ToArray())
			{
				Call(c, "OnApplicationQuit");
			}
			PlayerPrefs.Save();
		}

		internal static IEnumerable<Component> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components);
		}

		private static IEnumerable<Behaviour> Running(Component[] live)
		{
			return live.OfType<Behaviour>().Where(b => b && b.enabled && b.gameObject.activeInHierarchy);
		}

		internal static void Later(float delay, Object owner, Action action)
		{
			timers.Add(new Timer { due = Time.time + delay, owner = owner, action = action });
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Step(r, true);
			return new Coroutine();
		}

		private static void Step(Routine r, bool now)
		{
			if (!r.owner || !r.owner.gameObject.activeInHierarchy)
			{
				routines.Remove(r);
				return;
			}
			if (!now && (Time.frameCount < r.frame || Time.time < r.until))
			{
				return;
			}
			bool more = false;
			Run(() => more = r.body.MoveNext());
			if (!more)
			{
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			r.frame = Time.frameCount + 1;
		}

		internal static void Disable(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b && b.enabled && b.awoken && b.gameObject.activeInHierarchy)
			{
				Call(b, "OnDisable");
			}
		}

		/// <summary>Calls a script's message method (private ones too) if its class has one.</summary>
		internal static object Call(object target, string method, params object[] args)
		{
			string key = target.GetType().FullName + "." + method + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				}
				methods[key] = m;
			}
			object result = null;
			if (m != null)
			{
				Run(() => result = m.Invoke(target, args));
			}
			return result;
		}

		private static void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				errors++;
				Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
			}
		}
	}
}
