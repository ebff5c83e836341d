// Stand-in for the Unity engine's player loop, not the engine: Engine is the host's side. It registers scene
// builders by name, steps frames at a fixed deltaTime and holds the devices' input for the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static HashSet<string> pressed = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static int taps;
		public static bool quit;
		internal static string scene, next;
		internal static double time;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();

		class Routine {
			public IEnumerator e;
			public MonoBehaviour owner;
			public double at;
		}

		public static void Load(string name) {
			foreach (var o in objects) {
				o.destroyed = true;
			}
			objects.Clear();
			scene = name;
			next = null;
			Console.WriteLine("scene: " + name);
			scenes[name]();
		}

		public static GameObject Prefab(GameObject g) {
			objects.Remove(g);
			foreach (var c in g.transform.children) {
				Prefab(c.gameObject);
			}
			return g;
		}

		public static void Step() {
			time += Time.deltaTime;
			var live = Active<MonoBehaviour>().ToList();
			foreach (var b in live.Where(b => !b.started)) {
				b.started = true;
				if (Send(b, "Start") is IEnumerator e) {
					StartCoroutine(e, b);
				}
			}
			foreach (var b in live.Where(Live)) {
				Send(b, "Update");
			}
			foreach (var r in routines.Where(r => time + 1e-4 >= r.at).ToList()) {
				Advance(r);
			}
			// Triggers are checked after Update and coroutines, whereas Unity sends trigger
			// messages in its physics step before Update.
			foreach (var cc in Active<CharacterController>().ToList()) {
				foreach (var box in Active<BoxCollider>().Where(b => b.isTrigger).ToList()) {
					// The controller is inside only while its position point lies in the box,
					// unlike Unity, which tests the controller's capsule.
					bool inside = box.Holds(cc.transform.position, true);
					if (inside && cc.inside.Add(box)) {
						SendAll(box.gameObject, "OnTriggerEnter", cc);
					} else if (inside) {
						SendAll(box.gameObject, "OnTriggerStay", cc);
					} else if (cc.inside.Remove(box)) {
						SendAll(box.gameObject, "OnTriggerExit", cc);
					}
				}
			}
			pressed.Clear();
			taps = 0;
			if (next != null) {
				Load(next);
			}
		}

		public static void StartCoroutine(IEnumerator e, MonoBehaviour owner = null) {
			var r = new Routine { e = e, owner = owner };
			routines.Add(r);
			Advance(r);
		}

		static void Advance(Routine r) {
			if (r.owner != null && !Live(r.owner) || !r.e.MoveNext()) {
				routines.Remove(r);
				return;
			}
			r.at = time + (r.e.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
		}

		static bool Live(Component c) {
			return c.gameObject && c.gameObject.activeInHierarchy;
		}

		internal static IEnumerable<T> Active<T>() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
		}

		static object Send(MonoBehaviour b, string name, params object[] args) {
			var m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}

		internal static void SendAll(GameObject g, string name, object arg) {
			foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) {
				Send(b, name, arg);
			}
		}
	}
}
