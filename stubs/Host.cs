// Host side of the Unity engine stand-in, for example/ and tests/ only: scenes and prefabs, frames
// of a fixed real step, the player's input, and a plain list of what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		internal static readonly List<string> gui = new List<string>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building;
		internal static string pending;
		internal static AsyncOperation loading;
		static int frame;

		public static string scene { get; private set; }

		// Scripts' exceptions are logged, as Unity does, and counted.
		public static int errors { get; private set; }

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void AddLayer(string name) { LayerMask.layers.Add(name); }

		// Takes an object (and its children) out of the scene; a resource is what Resources.Load finds.
		public static GameObject Prefab(GameObject go, bool resource = false)
		{
			go.inScene = false;
			objects.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
			if (resource) resources[go.name] = go;
			return go;
		}

		public static void Start(string name = null)
		{
			Time.time = 0;
			Time.timeScale = 1;
			Input.acceleration = Vector3.zero;
			loading = null;
			Load(name ?? scenes[0].Key);
		}

		public static void Frames(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
		}

		public static void Key(string key)
		{
			Input.key = key;
			Frame();
		}

		public static void Tilt(float z)
		{
			Input.acceleration = new Vector3(0, 0, z);
			Frame();
		}

		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			Input.clicked = true;
			Frame();
		}

		// Clicks the named object where a camera shows it, preferring a camera whose ray meets it.
		public static bool Click(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null) return false;
			BoxCollider box = go.GetComponent<BoxCollider>();
			Vector3 at = go.transform.position + (box != null ? box.center : Vector3.zero);
			for (int pass = 0; pass < 2; pass++)
			{
				foreach (Camera cam in Cameras())
				{
					Vector3 p = cam.WorldToScreenPoint(at);
					RaycastHit hit;
					if (p.z <= 0 || p.x < 0 || p.x > Screen.width || p.y < 0 || p.y > Screen.height) continue;
					if (pass == 1 || Physics.Raycast(cam.ScreenPointToRay(p), out hit) && hit.transform == go.transform)
					{
						Click(p.x, p.y);
						return true;
					}
				}
			}
			return false;
		}

		public static string Show()
		{
			StringBuilder text = new StringBuilder("scene " + scene + "\n");
			foreach (GameObject o in objects)
			{
				Renderer r = o.GetComponent<Renderer>();
				if (r == null || !r.enabled) continue;
				TextMesh t = o.GetComponent<TextMesh>();
				SpriteRenderer s = r as SpriteRenderer;
				text.Append(o.name + " " + o.transform.position + (t != null ? " \"" + t.text + "\"" + (t.color != Color.white ? " " + t.color : "") : "")
					+ (s != null && s.sprite != null ? " [" + s.sprite.name + "]" : "") + "\n");
			}
			foreach (string g in gui) text.Append(g + "\n");
			return text.ToString();
		}

		static void Load(string name)
		{
			pending = null;
			foreach (GameObject o in objects) o.destroyed = true;
			objects.Clear();
			doomed.Clear();
			RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
			RenderSettings.fogDensity = 0.05f;
			scene = name;
			building = true;
			scenes.First(s => s.Key == name).Value();
			building = false;
			foreach (Component c in objects.ToList().SelectMany(o => o.components.ToList()))
				Call(c, "Awake");
		}

		static void Frame()
		{
			frame++;
			// Every frame lasts a fixed 0.02 s scaled by timeScale, whatever real time passes,
			// whereas Unity's deltaTime follows the measured frame time.
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			RaycastHit hit;
			if (Input.clicked)
			{
				foreach (Camera cam in Cameras())
				{
					if (!Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit)) continue;
					foreach (MonoBehaviour mb in hit.transform.GetComponents<MonoBehaviour>().Where(b => b.enabled))
						Call(mb, "OnMouseDown");
					break;
				}
			}
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.enabled && !b.started))
			{
				mb.started = true;
				Call(mb, "Start");
			}
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.enabled && mb.started && !mb.gone) Call(mb, "Update");
			foreach (MonoBehaviour mb in Behaviours())
				foreach (Coroutine c in mb.coroutines.ToList())
					if (!mb.gone && frame > c.yieldFrame && Time.time + 1e-4f >= c.resumeAt) Step(c);
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.GetComponent<Animator>() != null))
				Call(mb, "OnAnimatorMove");
			gui.Clear();
			foreach (MonoBehaviour mb in Behaviours().Where(b => b.enabled))
				Call(mb, "OnGUI");
			foreach (KeyValuePair<Object, float> d in doomed.ToList())
			{
				if (d.Value > Time.time + 1e-4f) continue;
				doomed.Remove(d);
				Kill(d.Key);
			}
			if (loading != null)
			{
				// Progress climbs 0.1 a frame and stops at 0.9, the value Unity also holds while
				// allowSceneActivation is false; once activation is allowed at 0.9, the new scene
				// loads at the end of this frame.
				loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
				if (loading.progress >= 0.9f && loading.allowSceneActivation)
				{
					loading.isDone = true;
					pending = loading.scene;
					loading = null;
				}
			}
			if (pending != null) Load(pending);
			Input.clicked = false;
			Input.key = null;
		}

		internal static IEnumerable<Camera> Cameras()
		{
			return objects.SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled).OrderByDescending(c => c.depth).ToList();
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		}

		static void Kill(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null)) return;
			objects.Remove(go);
			foreach (Transform child in go.transform) Kill(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			foreach (Component c in source.components.Skip(1)) go.components.Add(c.CloneTo(go));
			foreach (Transform child in source.transform) Clone(child.gameObject, go.transform);
			return go;
		}

		internal static void Step(Coroutine c)
		{
			bool more = false;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Error(e);
			}
			if (!more)
			{
				c.owner.coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any other yielded value, such as null or a Coroutine, resumes on the next frame,
			// where Unity waits for a yielded Coroutine to finish.
			c.resumeAt = Time.time + (wait != null ? wait.seconds : 0);
			c.yieldFrame = frame;
		}

		// Calls a script's method by name, public or private, passing the value when it takes one.
		internal static bool Call(Component c, string name, object value = null)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return false;
			string key = mb.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = mb.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			if (m == null) return false;
			try
			{
				m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
			return true;
		}

		static void Error(Exception e)
		{
			errors++;
			Debug.Log(e);
		}
	}
}
