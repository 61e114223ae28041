// A plain stand-in for the Unity engine: it draws nothing. It holds the members that the scripts in
// src/ call, and the few that the host needs to build a scene, run frames and send clicks.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = ((GameObject) original).Copy(null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			return copy;
		}

		// Takes an object and its children out of the scene.
		public static void Destroy(Object obj) {
			GameObject go = (GameObject) obj;
			GameObject.scene.Remove(go);
			foreach (Transform child in go.transform.children) {
				Destroy(child.gameObject);
			}
		}

		public static Object FindObjectOfType(Type type) {
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type) {
			List<Object> found = new List<Object>();
			foreach (GameObject go in GameObject.scene) {
				found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			}
			Object[] typed = (Object[]) Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}
	}

	public class GameObject : Object {
		// The scene: every live object, in the order it was made.
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			scene.Add(this);
		}

		public static GameObject Find(string name) {
			return scene.Find(go => go.name == name);
		}

		public GUITexture guiTexture { get { return (GUITexture) GetComponent(typeof(GUITexture)); } }

		public Component GetComponent(Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component AddComponent(Type type) {
			Component c = (Component) Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string method) {
			foreach (Component c in components.ToArray()) {
				c.Call(method);
			}
		}

		internal GameObject Copy(Transform parent) {
			GameObject go = new GameObject(name);
			go.transform.parent = parent;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components) {
				go.components.Add(c.Copy(go));
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Copy(go.transform);
			}
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}

		// Calls the named method, whether it is public or not, where this component has one.
		internal void Call(string method) {
			MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (null != m) {
				m.Invoke(this, null);
			}
		}

		// A copy with the same field values, on another object, with engine state of its own.
		internal Component Copy(GameObject go) {
			Component c = (Component) MemberwiseClone();
			c.gameObject = go;
			MonoBehaviour m = c as MonoBehaviour;
			if (null != m) {
				m.started = false;
				m.invokes = new List<Repeating>();
			}
			return c;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
		internal List<Repeating> invokes = new List<Repeating>();

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			invokes.Add(new Repeating { method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	internal class Repeating {
		public string method;
		public float next, rate;
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		private Transform m_parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return m_parent; }
			set {
				m_parent = value;
				if (null != value) {
					value.children.Add(this);
				}
			}
		}

		// Parents only move their children; they do not turn or scale them.
		public Vector3 position {
			get { return null == m_parent ? localPosition : m_parent.position + localPosition; }
			set { localPosition = null == m_parent ? value : value + m_parent.position * -1; }
		}

		public Transform FindChild(string name) {
			return children.Find(t => t.gameObject.name == name);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class Renderer : Component {
		public Material material;
	}

	public class GUITexture : Component {
		public Texture texture;
		public Rect pixelInset;
	}

	public class Collider : Component {
	}

	public class Texture : Object {
	}

	public class Material : Object {
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Quaternion {
		public static Quaternion identity = new Quaternion();
	}

	public struct Rect {
		public float y;
	}

	public static class Random {
		private static System.Random s_random = new System.Random();

		public static int Range(int min, int max) {
			return s_random.Next(min, max);
		}

		public static float value { get { return (float) s_random.NextDouble(); } }
	}

	public static class Resources {
		private static Dictionary<string, Object> s_prefabs = new Dictionary<string, Object>();

		// Keeps a prefab, out of the scene, for Load to hand out under this path.
		public static void Register(string path, GameObject prefab) {
			Object.Destroy(prefab);
			s_prefabs[path] = prefab;
		}

		// There is no art: any path that holds no prefab gives a blank asset named by its path.
		public static Object Load(string path) {
			Object found;
			if (s_prefabs.TryGetValue(path, out found)) {
				return found;
			}
			found = path.StartsWith("Materials/") ? new Material() : (Object) new Texture();
			found.name = path;
			return found;
		}
	}

	public static class Physics {
		public static Collider[] OverlapSphere(Vector3 position, float radius) {
			return Array.FindAll((Collider[]) Object.FindObjectsOfType(typeof(Collider)), c => {
				Vector3 d = c.transform.position + position * -1;
				return d.x * d.x + d.y * d.y + d.z * d.z <= radius * radius;
			});
		}
	}

	public static class Input {
		public static Vector3 mousePosition;
		private static Dictionary<string, float> s_axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) {
			float value;
			s_axes.TryGetValue(axisName, out value);
			return value;
		}

		public static void SetAxis(string axisName, float value) {
			s_axes[axisName] = value;
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public static class Application {
		public static int loadedLevel;
		private static Dictionary<int, Action> s_levels = new Dictionary<int, Action>();

		public static void AddLevel(int level, Action load) {
			s_levels[level] = load;
		}

		public static void LoadLevel(int level) {
			GameObject.scene.Clear();
			loadedLevel = level;
			s_levels[level]();
		}

		// Starts the scripts that have not started, updates them all, then calls what is due.
		// Objects made during the frame start in the next.
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			MonoBehaviour[] scripts = (MonoBehaviour[]) Object.FindObjectsOfType(typeof(MonoBehaviour));
			foreach (MonoBehaviour m in scripts) {
				if (!m.started) {
					m.started = true;
					m.Call("Start");
				}
			}
			foreach (MonoBehaviour m in scripts) {
				m.Call("Update");
			}
			foreach (MonoBehaviour m in scripts) {
				foreach (Repeating r in m.invokes.ToArray()) {
					for (; r.next <= Time.time; r.next += r.rate) {
						m.Call(r.method);
					}
				}
			}
		}
	}
}
