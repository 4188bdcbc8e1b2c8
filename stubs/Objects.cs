// Stand-in for the game engine's object model (namespace UnityEngine): only the members the
// scripts in src/ call, plus the few the console host needs to build scenes and drive them.
// There is no renderer: objects live in one scene list that the host walks each frame.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		internal virtual bool alive { get { return !destroyed; } }

		public static implicit operator bool(Object o) {
			return (object)o != null && o.alive;
		}

		public static bool operator ==(Object a, Object b) {
			if (!a || !b)
				return !a && !b;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object o) {
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Clones a GameObject with its components, or a component with its GameObject, returning
		/// the clone of what was given. References inside the clone to the original object or its
		/// components point at the clone's own.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject(source.name + "(Clone)");
			clone.tag = source.tag;
			clone.activeSelf = source.activeSelf;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			var map = new Dictionary<object, object> { { source, clone }, { source.transform, clone.transform } };
			foreach (Component c in source.components) {
				Component copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[c] = copy;
			}
			foreach (Component copy in clone.components) {
				for (var type = copy.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = field.GetValue(copy);
						if (value != null && map.ContainsKey(value))
							field.SetValue(copy, map[value]);
					}
				}
			}
			return (Object)map[original];
		}

		public static void Destroy(Object o) {
			o.destroyed = true;
			GameObject.scene.Remove(o as GameObject);
		}
	}

	public class GameObject : Object {
		/// <summary>Every live GameObject of the open scene, in the order they were made.</summary>
		public static readonly List<GameObject> scene = new List<GameObject>();

		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			scene.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		/// <summary>
		/// Calls the named method, private ones too, on every enabled component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray())
				if (!(c is Behaviour) || ((Behaviour)c).enabled)
					Component.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool alive { get { return !destroyed && gameObject.alive; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal static void Call(Component c, string methodName, object value) {
			MethodInfo method = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try {
				method.Invoke(c, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class Behaviour : Component {
		bool isEnabled = true;

		/// <summary>Turning a script on or off calls its OnEnable or OnDisable.</summary>
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
	}

	public class AddComponentMenu : System.Attribute {
		public AddComponentMenu(string menuName) {
		}
	}

	/// <summary>Position and rotation only; objects have no parents, so local is world.</summary>
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

		public void LookAt(Transform target) {
			LookAt(target.position);
		}

		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			double yaw = System.Math.Atan2(d.x, d.z) * Mathf.Rad2Deg;
			double pitch = -System.Math.Atan2(d.y, System.Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler((float)pitch, (float)yaw, 0);
		}

		public void Rotate(float x, float y, float z) {
			rotation = rotation * Quaternion.Euler(x, y, z);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return InverseTransformDirection(point - position);
		}

		public Vector3 InverseTransformDirection(Vector3 direction) {
			return Quaternion.Inverse(rotation) * direction;
		}
	}
}
