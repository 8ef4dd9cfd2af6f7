// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's scripts and the start call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// Clones the whole hierarchy with its scripts' field values; references inside it point at the clones.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = Copy(source, null, map);
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)).ToList())
			{
				Remap(c, map);
			}
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (clone.activeSelf)
			{
				Engine.Activate(clone, true);
			}
			return (Object)map[original];
		}

		public static void Destroy(Object obj)
		{
			// Passing a component fails the cast here, whereas Unity destroys just that component.
			Engine.dying.Add((GameObject)obj);
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer, activeSelf = source.activeSelf };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localEulerAngles = source.transform.localEulerAngles;
			go.transform.SetParent(parent);
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				var n = (Component)c.MemberwiseClone();
				n.gameObject = go;
				n.awake = n.on = n.started = false;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				Copy(child.gameObject, go.transform, map);
			}
			return go;
		}

		static void Remap(object obj, Dictionary<object, object> map)
		{
			for (System.Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(obj, Fix(f.GetValue(obj), map));
				}
			}
		}

		// Serializable classes of the game are copied, as the inspector's values are; engine objects are remapped.
		static object Fix(object value, Dictionary<object, object> map)
		{
			if (value == null)
			{
				return null;
			}
			if (map.TryGetValue(value, out object clone))
			{
				return clone;
			}
			System.Type t = value.GetType();
			if (value is Object || value is System.Delegate || t.IsValueType || !t.IsDefined(typeof(System.SerializableAttribute), false) || t.Assembly == typeof(object).Assembly)
			{
				return value;
			}
			clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
			map[value] = clone;
			Remap(clone, map);
			return clone;
		}

		public override string ToString() => name;
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;
		public readonly Transform transform;
		public int layer;

		/// A new object joins the running scene; Engine.Prefab takes a prefab out of it.
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Animation animation => GetComponent<Animation>();
		public Renderer renderer => GetComponent<Renderer>();

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy && !destroyed)
			{
				Engine.Activate(this, value);
			}
		}

		/// <summary>
		/// The name must match exactly, whereas Unity also accepts a slash-separated path.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		internal bool awake, on, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in gameObject.components.ToList())
			{
				received |= Engine.Call(c, methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Time.time + time));
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(i => i.target == this);
		}
	}

	/// Rotations are kept as Euler angles; a child's angles add to its parent's.
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition, localEulerAngles;
		Transform up;

		Vector3 euler => up == null ? localEulerAngles : up.euler + localEulerAngles;

		internal void SetParent(Transform value)
		{
			up?.children.Remove(this);
			up = value;
			value?.children.Add(this);
		}

		public Transform parent
		{
			get => up;
			set
			{
				Vector3 p = position, e = euler;
				SetParent(value);
				position = p;
				eulerAngles = e;
			}
		}

		public Vector3 position
		{
			// The parent's scale is ignored, whereas Unity applies it to the local position.
			get => up == null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up == null ? value : up.rotation.Undo(value - up.position);
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => localEulerAngles = up == null ? value : value - up.euler;
		}

		public Quaternion rotation
		{
			get => Quaternion.Euler(euler);
			set => eulerAngles = value.eulerAngles;
		}

		public Vector3 forward => rotation * Vector3.forward;
		public Transform GetChild(int index) => children[index];
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
		public void Translate(Vector3 translation) => position += rotation * translation;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
