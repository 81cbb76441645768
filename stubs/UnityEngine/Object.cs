// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private static int _lastId;
		private string _name = string.Empty;
		internal bool _destroyed;
		// Creation order, which keeps the order of trigger messages the same from run to run.
		internal readonly int _id = ++_lastId;

		public virtual string name { get { return _name; } set { _name = value; } }

		private static bool alive(Object o) { return (object)o != null && !o._destroyed; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a) || !alive(b))
				return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return alive(o); }
		/// <summary>
		/// Compares by reference only, so a destroyed object's Equals(null) is false here, while
		/// Unity's Equals follows the same destroyed-equals-null rule as its == operator.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Instantiate(original, position, rotation, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = Engine.CloneHierarchy(source);
			GameObject clone = (GameObject)map[source];
			clone.name = source.name + "(Clone)";
			Engine.Place(clone, parent, position, rotation);
			return (T)map[original];
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (alive(obj))
				Engine.ScheduleDestroy(obj);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			Transform t = new Transform();
			t._gameObject = this;
			_components.Add(t);
			if (register)
				Engine.AddRoot(this);
		}

		public Transform transform { get { return (Transform)_components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			Engine.ActiveChanged(this, was);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in _components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in _components)
				if (c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		// Inactive objects are left out unless asked for, as in Unity.
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go._components)
				if (c is T)
					found.Add((T)(object)c);
			foreach (Transform child in go.transform._children)
				collect(child.gameObject, includeInactive, found);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in req._types)
					if (!_components.Exists(c => needed.IsInstanceOfType(c)))
						AddComponent(needed);
			Component c = Engine.Attach(this, type);
			if (activeInHierarchy)
				Engine.Wake(this);
			return c;
		}

		// Calls the named method, public or private, with none or one argument, on every script here.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in _components.ToArray())
				if (c is MonoBehaviour)
					Engine.Call((MonoBehaviour)c, methodName, value);
		}

		// Searches active objects; "a/b" names b under a parent named a.
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Engine.AllActive())
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.gameObject.name == parts[i])
				{
					t = t._parent;
					i--;
				}
				if (i < 0 && (!path.StartsWith("/") || t == null))
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				if (this is MonoBehaviour && _gameObject.activeInHierarchy)
					Engine.EnabledChanged((MonoBehaviour)this);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool _awoken, _live, _started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, routine); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
	}

	public class ScriptableObject : Object
	{
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		private Vector3 _localPosition;
		private Quaternion _localRotation = Quaternion.identity;
		private Vector3 _localScale = Vector3.one;

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			// Multiplies the parents' scales axis by axis and ignores rotation, unlike Unity,
			// whose lossyScale takes account of how the parents are rotated.
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (_parent == newParent)
				return;
			bool was = gameObject.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (_parent == null)
				Engine.RemoveRoot(gameObject);
			else
				_parent._children.Remove(this);
			_parent = newParent;
			if (newParent == null)
				Engine.AddRoot(gameObject);
			else
				newParent._children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				_localScale = new Vector3(divide(scale.x, ps.x, _localScale.x), divide(scale.y, ps.y, _localScale.y), divide(scale.z, ps.z, _localScale.z));
			}
			Engine.ActiveChanged(gameObject, was);
		}

		private static float divide(float a, float b, float fallback) { return b == 0f ? fallback : a / b; }

		public Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(divide(local.x, s.x, 0f), divide(local.y, s.y, 0f), divide(local.z, s.z, 0f));
		}

		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int index) { return _children[index]; }
	}
}
