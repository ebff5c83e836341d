// Stand-in for the Unity engine's objects, components and physics, not the engine: a flat list of scene
// objects, Euler-angle transforms, axis-aligned boxes and a point-sized character controller.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return o != null && !o.destroyed;
		}

		/// <summary>
		/// Destruction is immediate and also takes the children, unlike Unity, which destroys at
		/// the end of the frame.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			if (o is GameObject g) {
				Engine.objects.Remove(g);
				foreach (var c in g.transform.children) {
					Destroy(c.gameObject);
				}
			}
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var g = Copy(original, null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			Console.WriteLine($"shown: {g.name} at ({position.x}, {position.y}, {position.z})");
			return g;
		}

		static GameObject Copy(GameObject o, Transform parent) {
			// The copy keeps the original's name, unlike Unity, which appends (Clone); components
			// are shallow copies, so their references into the original hierarchy are not remapped
			// to the copy as Unity does.
			var g = new GameObject(o.name) { tag = o.tag, activeSelf = o.activeSelf };
			g.components = o.components.Select(c => {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				return k;
			}).ToList();
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			g.transform.parent = parent;
			foreach (var c in o.transform.children) {
				Copy(c.gameObject, g.transform);
			}
			return g;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		/// <summary>
		/// A settable field here, unlike Unity, where activeSelf is read-only and changes through
		/// SetActive.
		/// </summary>
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value) {
			if (value != activeSelf) {
				Console.WriteLine((value ? "shown: " : "hidden: ") + name);
			}
			activeSelf = value;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindWithTag(string tag) {
			return Engine.objects.Find(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(routine, this);
		}
	}

	public class Transform : Component {
		Vector3 offset;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;

		public Vector3 position {
			get => up == null ? offset : up.position + offset;
			set => offset = up == null ? value : value - up.position;
		}

		public Quaternion rotation {
			get => new Quaternion { eulerAngles = eulerAngles };
			set => eulerAngles = value.eulerAngles;
		}

		public Transform parent {
			get => up;
			set {
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
			}
		}

		public Transform Find(string name) {
			return children.Find(c => c.gameObject.name == name);
		}

		public void LookAt(Transform target) {
			if (!target) {
				return;
			}
			var d = target.position - position;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0f);
		}

		public void Translate(Vector3 translation) {
			position = position + TransformDirection(translation);
		}

		public Vector3 TransformDirection(Vector3 v) {
			(v.x, v.y) = Turn(v.x, v.y, eulerAngles.z);
			(v.y, v.z) = Turn(v.y, v.z, eulerAngles.x);
			(v.z, v.x) = Turn(v.z, v.x, eulerAngles.y);
			return v;
		}

		public Vector3 TransformVector(Vector3 v) {
			return TransformDirection(v);
		}

		static (float, float) Turn(float a, float b, float degrees) {
			double r = degrees * Math.PI / 180;
			return ((float)(a * Math.Cos(r) - b * Math.Sin(r)), (float)(a * Math.Sin(r) + b * Math.Cos(r)));
		}
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public bool isTrigger;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Boxes stay axis-aligned and ignore rotation, unlike Unity, whose box colliders turn with
		/// their transform.
		/// </summary>
		internal bool Holds(Vector3 p, bool height) {
			var d = p - transform.position;
			return Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.z) <= size.z / 2 && (!height || Math.Abs(d.y) <= size.y / 2);
		}
	}

	public class CharacterController : Collider {
		public bool isGrounded;
		internal HashSet<BoxCollider> inside = new HashSet<BoxCollider>();

		/// <summary>
		/// Only a fall onto a solid box's top is stopped and sideways motion passes through, unlike
		/// Unity, which blocks and slides the controller along every collider.
		/// </summary>
		public void Move(Vector3 motion) {
			var from = transform.position;
			var to = from + motion;
			GameObject ground = null;
			foreach (var box in Engine.Active<BoxCollider>().Where(b => !b.isTrigger)) {
				float top = box.transform.position.y + box.size.y / 2;
				if (box.Holds(to, false) && from.y >= top && to.y < top) {
					to.y = top;
					ground = box.gameObject;
				}
			}
			transform.position = to;
			isGrounded = ground != null;
			if (isGrounded) {
				Engine.SendAll(gameObject, "OnControllerColliderHit", new ControllerColliderHit { gameObject = ground });
			}
		}
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (var box in Engine.Active<BoxCollider>()) {
				float enter = float.NegativeInfinity, leave = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float low = (box.transform.position[i] - box.size[i] / 2 - origin[i]) / direction[i];
					float high = (box.transform.position[i] + box.size[i] / 2 - origin[i]) / direction[i];
					enter = Math.Max(enter, Math.Min(low, high));
					leave = Math.Min(leave, Math.Max(low, high));
				}
				if (enter > 0 && enter <= leave && enter < nearest) {
					nearest = enter;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class AudioSource : Component {
		public float volume = 1f;
		public AudioClip clip;

		public void Play() {
			Console.WriteLine("sound: " + gameObject.name + " plays " + clip?.name);
		}
	}

	public class SpriteRenderer : Component {
		public Color color;
	}

	public class RectTransform : Component {
		public Vector2 sizeDelta;
	}

	public class Material : Object {
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) {
			return new Sprite { name = texture.name };
		}
	}

	public class Texture2D : Object {
		public int width, height;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}
}
