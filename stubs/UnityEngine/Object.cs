// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): plain objects in one static world that Host runs frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;
		internal bool destroyed;

		public string name
		{
			get { return Owner().objectName; }
			set { Owner().objectName = value; }
		}

		Object Owner()
		{
			Component component = this as Component;
			return (object)component != null ? component.gameObject : this;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj)
		{
			Host.doomed.Add(obj);
		}

		/// <summary>
		/// Marks the root of the target's hierarchy as persistent, so a child keeps its whole tree;
		/// Unity accepts only root objects and their components.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target.Owner()).transform.root.gameObject.persistent = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// Only components of objects active in the hierarchy are searched, so unlike Unity asking
		/// for GameObject finds nothing.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Host.objects)
			{
				if (g.activeInHierarchy)
				{
					foreach (Component c in g.components)
					{
						if (c is T t)
						{
							found.Add(t);
						}
					}
				}
			}
			return found.ToArray();
		}

		public static Object Instantiate(Object original)
		{
			// The cast lets only a GameObject be cloned here; Unity also takes a component and
			// returns that component's copy.
			Transform from = ((GameObject)original).transform;
			return Instantiate(original, from.position, from.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> made = new List<Component>();
			GameObject copy = Clone((GameObject)original, null, map, made);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<object, object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					Serializer.CopyFields(pair.Key, pair.Value, map);
				}
			}
			foreach (Component c in made)
			{
				Host.Wake(c);
			}
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> made)
		{
			GameObject copy = new GameObject(original.objectName);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			Transform from = original.transform;
			Transform to = copy.transform;
			map[from] = to;
			to.parent = parent;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			foreach (Component c in original.components)
			{
				if (!ReferenceEquals(c, from))
				{
					Component n = copy.Attach(c.GetType());
					map[c] = n;
					made.Add(n);
				}
			}
			foreach (Transform child in from.children)
			{
				Clone(child.gameObject, to, map, made);
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool persistent;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			objectName = name;
			transform = (Transform)Attach(typeof(Transform));
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		internal bool activeInHierarchy
		{
			get { return activeSelf && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Matches the whole name only, whereas Unity reads a name containing '/' as a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
			{
				if (g.objectName == name && g.activeInHierarchy)
				{
					return g;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets only the flag; unlike Unity, no OnEnable or OnDisable is called from here.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t)
				{
					return t;
				}
			}
			return null;
		}

		/// <summary>
		/// Unlike Unity, which runs Awake before AddComponent returns, the new component is only
		/// queued in Host.awaiting.
		/// </summary>
		public T AddComponent<T>() where T : Component
		{
			Component c = Attach(typeof(T));
			Serializer.Fill(c, 0);
			Host.awaiting.Add(c);
			return (T)c;
		}

		internal Component Attach(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Rigidbody rigidbody
		{
			get { return GetComponent<Rigidbody>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : Component
		{
			foreach (Component c in t.gameObject.components)
			{
				if (c is T match)
				{
					found.Add(match);
				}
			}
			foreach (Transform child in t.children)
			{
				if (child.gameObject.activeSelf)
				{
					Collect(child, found);
				}
			}
		}

		public void SendMessage(string methodName)
		{
			Host.Message(gameObject, methodName, null, true);
		}

		public void SendMessage(string methodName, object value)
		{
			Host.Message(gameObject, methodName, new object[] { value }, true);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.now + time, repeat = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Host.now + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(v => v.owner == this && v.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine, frame = Host.frame };
			if (routine.MoveNext())
			{
				Host.routines.Add(coroutine);
			}
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			Host.routines.RemoveAll(r => r.owner == this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position
		{
			// The parent's scale is ignored here, whereas in Unity a parent's scale also stretches
			// a child's local position.
			get { return (object)parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return (object)parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = (object)parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if ((object)parentTransform != null)
				{
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if ((object)value != null)
				{
					value.children.Add(this);
				}
				position = p;
				rotation = r;
			}
		}

		public Transform root
		{
			get { return (object)parentTransform == null ? this : parentTransform.root; }
		}

		public Vector3 forward
		{
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void LookAt(Transform target)
		{
			rotation = Quaternion.LookRotation(target.position - position);
		}
	}
}
