// Stand-in for the Unity engine's built-in components: Camera, Physics raycasts against boxes,
// Rigidbody, renderers, TextMesh, AudioSource, Animation and Animator. Values are kept; nothing is
// drawn, heard, animated or simulated.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;
		public float depth;

		public static Camera main
		{
			get { return Host.Cameras().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		// The camera-space point at distance z ahead of the screen point.
		Vector3 Local(Vector3 p, float z)
		{
			float aspect = (float)Screen.width / Screen.height;
			float nx = p.x / Screen.width * 2 - 1, ny = p.y / Screen.height * 2 - 1;
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;
			return new Vector3(nx * h * aspect, ny * h, z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			if (orthographic) return new Ray(transform.position + transform.rotation * Local(p, 0), transform.forward);
			return new Ray(transform.position, transform.rotation * Local(p, 1));
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return transform.position + transform.rotation * Local(p, p.z); }

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			Vector3 unit = Local(new Vector3(Screen.width, Screen.height, 0), orthographic ? 1 : c.z);
			return new Vector3((c.x / unit.x + 1) / 2 * Screen.width, (c.y / unit.y + 1) / 2 * Screen.height, c.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point, normal;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			// Only enabled BoxColliders are tested, as axis-aligned boxes at the object's position
			// with no rotation, scale or layer filtering; Unity's Raycast tests every collider
			// type, applies rotation and scale, and skips the Ignore Raycast layer by default.
			foreach (BoxCollider box in Host.objects.SelectMany(o => o.GetComponents<BoxCollider>()).Where(b => b.enabled))
			{
				Vector3 min = box.transform.position + box.center - box.size / 2, max = min + box.size;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				int axis = 0;
				for (int i = 0; i < 3; i++)
				{
					float o = Get(ray.origin, i), d = Get(ray.direction, i);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < Get(min, i) || o > Get(max, i)) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (Get(min, i) - o) / d, t2 = (Get(max, i) - o) / d;
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				// A box that holds the ray's origin is not hit, as in Unity.
				if (near > far || near < 0 || near > best) continue;
				best = near;
				Vector3 normal = Vector3.zero;
				Set(ref normal, axis, -Math.Sign(Get(ray.direction, axis)));
				hit = new RaycastHit { transform = box.transform, point = ray.origin + ray.direction * near, normal = normal };
			}
			return hit.transform != null;
		}

		static float Get(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		static void Set(ref Vector3 v, int i, float f)
		{
			if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f;
		}

		/// <summary>
		/// Does nothing here, as nothing collides; in Unity it stops the two colliders from
		/// colliding.
		/// </summary>
		public static void IgnoreCollision(Collider a, Collider b) { }
	}

	public class Collider : Behaviour { }

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		internal override Component CloneTo(GameObject owner)
		{
			Renderer r = (Renderer)base.CloneTo(owner);
			r.material = new Material { color = material.color };
			return r;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		/// <summary>
		/// The delay is ignored and isPlaying turns true at once; Unity starts the clip after the
		/// delay.
		/// </summary>
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public string clip = "";
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Play(string animation)
		{
			clip = animation;
			isPlaying = true;
		}

		public bool IsPlaying(string name) { return isPlaying && clip == name; }
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public float length;
	}

	// States: a bool set true makes "Base Layer.<name>" current; set false while its state is
	// current, "Base Layer.idle" comes back; a trigger holds its state for one length (1 s).
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		const float stateLength = 1;
		public float speed = 1;
		Dictionary<int, bool> bools = new Dictionary<int, bool>();
		string state = "Base Layer.idle";
		string beforeTrigger;
		float triggerEnd;

		public static int StringToHash(string name)
		{
			int hash = 17;
			foreach (char c in name) hash = hash * 31 + c;
			names[hash] = name;
			return hash;
		}

		string Current()
		{
			if (beforeTrigger != null && Time.time >= triggerEnd)
			{
				state = beforeTrigger;
				beforeTrigger = null;
			}
			return state;
		}

		void Enter(string name)
		{
			Current();
			beforeTrigger = null;
			state = "Base Layer." + name;
		}

		public void SetBool(int id, bool value)
		{
			bool was;
			bools.TryGetValue(id, out was);
			bools[id] = value;
			if (value && !was) Enter(names[id]);
			else if (!value && Current() == "Base Layer." + names[id]) Enter("idle");
		}

		public void SetTrigger(int id)
		{
			Current();
			beforeTrigger = beforeTrigger ?? state;
			state = "Base Layer." + names[id];
			triggerEnd = Time.time + stateLength;
		}

		/// <summary>
		/// Switches state at once, ignoring transitionDuration; Unity blends over that time.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Enter(stateName); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = StringToHash(Current()), length = stateLength };
		}

		internal override Component CloneTo(GameObject owner)
		{
			Animator a = (Animator)base.CloneTo(owner);
			a.bools = new Dictionary<int, bool>(bools);
			return a;
		}
	}
}
