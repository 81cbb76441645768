// Stand-in for the Unity engine: the small player loop the start program and the tests drive.
// It wakes objects, runs frames (Start, physics with trigger messages, Update, coroutines,
// LateUpdate, end-of-frame destroys), clones hierarchies and feeds one-frame input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every Step advances Time.time by exactly this amount, with no real clock, unlike Unity,
		/// where frame time follows real time.
		/// </summary>
		private const float _frameTime = 1f / 60f;

		public static string resourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool quitRequested;
		public static Exception lastException;

		private static int _frame;
		private static bool _inEndPhase;
		private static readonly List<GameObject> _roots = new List<GameObject>();
		private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		private static readonly List<Object> _toDestroy = new List<Object>();
		private static List<(Collider, Collider)> _contacts = new List<(Collider, Collider)>();
		private static HashSet<KeyCode> _pendingKeys = new HashSet<KeyCode>();
		private static bool _pendingTouch;
		private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

		// A fresh start: no objects, time zero, no input, preferences read from the named file.
		public static void Reset(string prefsFile)
		{
			foreach (GameObject go in _roots.ToArray())
				markDestroyed(go);
			_roots.Clear();
			_behaviours.Clear();
			_coroutines.Clear();
			_toDestroy.Clear();
			_contacts.Clear();
			_pendingKeys.Clear();
			_pendingTouch = false;
			Input._down.Clear();
			Input._up.Clear();
			Input._touch = false;
			_frame = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			quitRequested = false;
			lastException = null;
			PlayerPrefs.Open(prefsFile);
		}

		// The key is down on the next frame and up on the one after.
		public static void PressKey(KeyCode key) { _pendingKeys.Add(key); }

		// A touch begins on the next frame.
		public static void Touch() { _pendingTouch = true; }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / _frameTime);
			for (int i = 0; i < frames && !quitRequested; i++)
				Step();
		}

		public static void Step()
		{
			_frame++;
			Time.deltaTime = _frameTime;
			Time.time = (float)(_frame * (double)_frameTime);
			Input._up = Input._down;
			Input._down = _pendingKeys;
			_pendingKeys = new HashSet<KeyCode>();
			Input._touch = _pendingTouch;
			_pendingTouch = false;

			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._live && mb._enabled && !mb._started)
				{
					mb._started = true;
					Call(mb, "Start", null);
				}
			// Physics runs once per frame at the frame time, and no FixedUpdate message is ever
			// sent, unlike Unity, which runs FixedUpdate and physics on their own fixed step.
			physicsStep();
			callAll("Update");
			runCoroutines();
			callAll("LateUpdate");
			_inEndPhase = true;
			runCoroutines();
			_inEndPhase = false;
			foreach (Object o in _toDestroy.ToArray())
				destroyNow(o);
			_toDestroy.Clear();
		}

		// Sends a message such as OnApplicationPause to every running script.
		public static void SendToAll(string methodName, object value)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._live)
					Call(mb, methodName, value);
		}

		private static void callAll(string methodName)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (mb._live && mb._enabled && mb._started)
					Call(mb, methodName, null);
		}

		internal static void Call(MonoBehaviour mb, string methodName, object value)
		{
			MethodInfo m = findMethod(mb.GetType(), methodName);
			if (m == null)
				return;
			try
			{
				object result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
				if (result is IEnumerator)
					StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				report(e.InnerException);
			}
		}

		private static void report(Exception e)
		{
			lastException = e;
			Debug.LogError(e);
		}

		private static MethodInfo findMethod(Type type, string methodName)
		{
			MethodInfo found;
			if (_methods.TryGetValue((type, methodName), out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
			_methods[(type, methodName)] = found;
			return found;
		}

		// ---- hierarchy and life cycle ----

		internal static void AddRoot(GameObject go) { _roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { _roots.Remove(go); }

		internal static IEnumerable<GameObject> AllActive()
		{
			Stack<GameObject> stack = new Stack<GameObject>();
			for (int i = _roots.Count - 1; i >= 0; i--)
				stack.Push(_roots[i]);
			while (stack.Count > 0)
			{
				GameObject go = stack.Pop();
				if (!go._activeSelf || go._destroyed)
					continue;
				yield return go;
				for (int i = go.transform._children.Count - 1; i >= 0; i--)
					stack.Push(go.transform._children[i].gameObject);
			}
		}

		internal static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = go;
			fillDefaults(c);
			go._components.Add(c);
			if (c is MonoBehaviour)
				_behaviours.Add((MonoBehaviour)c);
			return c;
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (now && !was)
				Wake(go);
			else if (was && !now)
				sleep(go);
		}

		// Awake and OnEnable, in hierarchy order, for the scripts of every active object under go.
		internal static void Wake(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb._destroyed)
					continue;
				if (!mb._awoken)
				{
					mb._awoken = true;
					Call(mb, "Awake", null);
				}
				if (mb._enabled && !mb._live && go.activeInHierarchy)
				{
					mb._live = true;
					Call(mb, "OnEnable", null);
				}
			}
			foreach (Transform child in go.transform._children.ToArray())
				Wake(child.gameObject);
		}

		private static void sleep(GameObject go)
		{
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || !mb._live)
					continue;
				mb._live = false;
				StopCoroutines(mb, null);
				Call(mb, "OnDisable", null);
			}
			foreach (Transform child in go.transform._children.ToArray())
				sleep(child.gameObject);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb._enabled && !mb._live)
			{
				mb._live = true;
				Call(mb, "OnEnable", null);
			}
			else if (!mb._enabled && mb._live)
			{
				mb._live = false;
				Call(mb, "OnDisable", null);
			}
		}

		internal static void ScheduleDestroy(Object o) { _toDestroy.Add(o); }

		private static void destroyNow(Object o)
		{
			if (o._destroyed)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (c is MonoBehaviour && ((MonoBehaviour)c)._live)
				{
					((MonoBehaviour)c)._live = false;
					Call((MonoBehaviour)c, "OnDisable", null);
				}
				c.gameObject._components.Remove(c);
				markComponent(c);
				return;
			}
			if (go.activeInHierarchy)
				sleep(go);
			if (go.transform._parent == null)
				_roots.Remove(go);
			else
				go.transform._parent._children.Remove(go.transform);
			markDestroyed(go);
		}

		private static void markDestroyed(GameObject go)
		{
			go._destroyed = true;
			foreach (Component c in go._components)
				markComponent(c);
			foreach (Transform child in go.transform._children)
				markDestroyed(child.gameObject);
		}

		/// <summary>
		/// No OnDestroy message is sent when an object or component is destroyed, unlike Unity,
		/// which calls it.
		/// </summary>
		private static void markComponent(Component c)
		{
			c._destroyed = true;
			if (c is MonoBehaviour)
			{
				_behaviours.Remove((MonoBehaviour)c);
				StopCoroutines((MonoBehaviour)c, null);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { _owner = owner, _root = routine };
			c._stack.Push(routine);
			_coroutines.Add(c);
			advance(c);
			return c;
		}

		// routine null stops them all; otherwise the one started with that enumerator or handle.
		internal static void StopCoroutines(MonoBehaviour owner, object routine)
		{
			foreach (Coroutine c in _coroutines)
				if (c._owner == (object)owner && (routine == null || routine == c._root || routine == c))
					c._done = true;
		}

		private static void advance(Coroutine c)
		{
			while (!c._done)
			{
				IEnumerator top = c._stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					report(e);
					c._done = true;
					return;
				}
				if (!more)
				{
					c._stack.Pop();
					c._done = c._stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					c._stack.Push((IEnumerator)y);
					continue;
				}
				c._endOfFrame = y is WaitForEndOfFrame;
				c._readyFrame = c._endOfFrame && !_inEndPhase ? _frame : _frame + 1;
				c._readyTime = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y)._seconds : 0f;
				c._waitFor = y as Coroutine;
				return;
			}
		}

		private static void runCoroutines()
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (!c._done && c._endOfFrame == _inEndPhase && _frame >= c._readyFrame && Time.time >= c._readyTime
					&& (c._waitFor == null || c._waitFor._done))
					advance(c);
			_coroutines.RemoveAll(c => c._done);
		}

		// ---- physics ----

		private static void physicsStep()
		{
			// Only box colliders take part, and every overlap counts as a trigger. There is no
			// collision response and no OnCollision message, unlike Unity, where non-trigger
			// colliders push each other apart.
			List<BoxCollider> colliders = new List<BoxCollider>();
			foreach (GameObject go in AllActive().ToList())
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && !rb.isKinematic)
				{
					if (rb.useGravity)
						rb.velocity += new Vector3(0f, -9.81f, 0f) * _frameTime;
					go.transform.position += rb.velocity * _frameTime;
				}
				foreach (BoxCollider b in go.GetComponents<BoxCollider>())
					if (b.enabled)
						colliders.Add(b);
			}

			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			HashSet<(Collider, Collider)> seen = new HashSet<(Collider, Collider)>();
			Vector3[] min = new Vector3[colliders.Count], max = new Vector3[colliders.Count];
			for (int i = 0; i < colliders.Count; i++)
				colliders[i].GetBounds(out min[i], out max[i]);
			for (int i = 0; i < colliders.Count; i++)
			{
				if (colliders[i].GetComponent<Rigidbody>() == null)
					continue;
				for (int j = 0; j < colliders.Count; j++)
				{
					if (colliders[i].gameObject == colliders[j].gameObject)
						continue;
					if (min[i].x <= max[j].x && max[i].x >= min[j].x && min[i].y <= max[j].y && max[i].y >= min[j].y
						&& min[i].z <= max[j].z && max[i].z >= min[j].z && seen.Add(pair(colliders[i], colliders[j])))
						now.Add(pair(colliders[i], colliders[j]));
				}
			}

			HashSet<(Collider, Collider)> before = new HashSet<(Collider, Collider)>(_contacts);
			foreach ((Collider, Collider) p in now)
				trigger(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach ((Collider, Collider) p in _contacts)
				if (!seen.Contains(p))
					trigger(p, "OnTriggerExit");
			_contacts = now;
		}

		private static (Collider, Collider) pair(Collider a, Collider b)
		{
			return a._id < b._id ? (a, b) : (b, a);
		}

		private static bool touchable(Collider c)
		{
			return c && c.enabled && c.gameObject.activeInHierarchy;
		}

		private static void trigger((Collider, Collider) p, string message)
		{
			Collider[] sides = { p.Item1, p.Item2 };
			for (int s = 0; s < 2; s++)
				foreach (Component c in sides[s].gameObject._components.ToArray())
					if (c is MonoBehaviour && touchable(p.Item1) && touchable(p.Item2))
						Call((MonoBehaviour)c, message, sides[1 - s]);
		}

		// ---- cloning ----

		// Copies source and its children with their components; the serialisable fields are copied
		// and references into the copied hierarchy point at the copies. Nothing wakes yet.
		internal static Dictionary<Object, Object> CloneHierarchy(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			cloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> kv in map.ToArray())
				if (kv.Key is Component && !(kv.Key is Transform))
					copyFields(kv.Key, kv.Value, map);
			return map;
		}

		private static void cloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go._activeSelf = src._activeSelf;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (parent != null)
			{
				go.transform._parent = parent;
				parent._children.Add(go.transform);
			}
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src._components)
			{
				if (c is Transform)
					continue;
				Component copy = Attach(go, c.GetType());
				if (c is Behaviour)
					((Behaviour)copy)._enabled = ((Behaviour)c)._enabled;
				map[c] = copy;
			}
			foreach (Transform child in src.transform._children)
				cloneTree(child.gameObject, go.transform, map);
		}

		internal static void Place(GameObject clone, Transform parent, Vector3 position, Quaternion rotation)
		{
			if (parent == null)
				_roots.Add(clone);
			else
			{
				clone.transform._parent = parent;
				parent._children.Add(clone.transform);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Wake(clone);
		}

		private static void copyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in serialisedFields(src.GetType()))
			{
				object value;
				if (cloneValue(f.GetValue(src), f.FieldType, map, out value))
					f.SetValue(dst, value);
			}
		}

		// Unity's serialisable kinds only; anything else is left as the new object made it.
		private static bool cloneValue(object v, Type type, Dictionary<Object, Object> map, out object result)
		{
			result = v;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object copy;
				if (v != null && map.TryGetValue((Object)v, out copy))
					result = copy;
				return true;
			}
			if (type.IsValueType || type == typeof(string))
				return true;
			bool array = type.IsArray && type.GetArrayRank() == 1;
			if (!array && !isList(type) && !isSerializable(type))
				return false;
			if (v == null)
				return true;
			if (isSerializable(type))
			{
				result = Activator.CreateInstance(type);
				copyFields(v, result, map);
				return true;
			}
			Type element = array ? type.GetElementType() : type.GetGenericArguments()[0];
			List<object> items = new List<object>();
			foreach (object item in (IEnumerable)v)
			{
				object e;
				if (!cloneValue(item, element, map, out e))
					return false;
				items.Add(e);
			}
			IList list = array ? (IList)Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < items.Count; i++)
				if (array)
					list[i] = items[i];
				else
					list.Add(items[i]);
			result = list;
			return true;
		}

		// Unity never leaves a serialised array, list or serialisable class field null.
		private static void fillDefaults(object o)
		{
			foreach (FieldInfo f in serialisedFields(o.GetType()))
			{
				Type type = f.FieldType;
				if (f.GetValue(o) != null || typeof(Object).IsAssignableFrom(type))
					continue;
				if (type.IsArray && type.GetArrayRank() == 1)
					f.SetValue(o, Array.CreateInstance(type.GetElementType(), 0));
				else if (isList(type) || isSerializable(type))
				{
					object value = Activator.CreateInstance(type);
					f.SetValue(o, value);
					if (isSerializable(type))
						fillDefaults(value);
				}
			}
		}

		private static IEnumerable<FieldInfo> serialisedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
						yield return f;
		}

		private static bool isList(Type type) { return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>); }

		private static bool isSerializable(Type type)
		{
			return type.IsClass && type.Assembly != typeof(object).Assembly && type.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
