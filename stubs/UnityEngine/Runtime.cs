// Stand-in for the Unity engine: time, input, screen, application, logging, preferences,
// resources, coroutine yields and inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Space, Escape, M }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> _down = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
		internal static bool _touch;

		public static bool GetKeyDown(KeyCode key) { return _down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return _up.Contains(key); }
		public static int touchCount { get { return _touch ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the touch is always in the Began phase, unlike Unity, which
		/// returns the touch at that index and throws when the index is out of range.
		/// </summary>
		public static Touch GetTouch(int index) { return new Touch { phase = TouchPhase.Began }; }
	}

	public static class Screen
	{
		// Set by the start program.
		public static int width { get; set; } = 1280;
	}

	public enum SystemLanguage { Dutch, English, French, German, Italian, Portuguese, Slovak, Spanish, Unknown }

	public static class Application
	{
		// From the current UI culture's language.
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				while (!c.IsNeutralCulture && !c.Parent.Equals(CultureInfo.InvariantCulture) && !c.Equals(CultureInfo.InvariantCulture))
					c = c.Parent;
				SystemLanguage lang;
				return Enum.TryParse(c.EnglishName, out lang) ? lang : SystemLanguage.Unknown;
			}
		}

		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	// Kept in the file the start program names; written on Save and when the program ends.
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store _store = new Store();
		private static string _file;

		internal static void Open(string file)
		{
			_file = file;
			_store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return _store.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return _store.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return _store.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { _store.ints[key] = value; }
		public static void SetFloat(string key, float value) { _store.floats[key] = value; }
		public static void SetString(string key, string value) { _store.strings[key] = value; }

		public static void Save()
		{
			if (_file != null)
				File.WriteAllText(_file, JsonSerializer.Serialize(_store));
		}
	}

	// Reads Resources/<path>.json and fills the object's public fields by name.
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(Engine.resourcesFolder, path + ".json");
			if (!File.Exists(file))
				return null;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				return (Object)read(doc.RootElement, systemTypeInstance);
		}

		private static object read(JsonElement e, Type type)
		{
			if (type == typeof(string)) return e.GetString();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type == typeof(int)) return e.GetInt32();
			if (type == typeof(float)) return e.GetSingle();
			if (type.IsEnum) return Enum.ToObject(type, e.GetInt32());
			if (type.IsArray)
			{
				Array a = Array.CreateInstance(type.GetElementType(), e.GetArrayLength());
				for (int i = 0; i < a.Length; i++)
					a.SetValue(read(e[i], type.GetElementType()), i);
				return a;
			}
			object result = Activator.CreateInstance(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				JsonElement v;
				if (e.TryGetProperty(f.Name, out v))
					f.SetValue(result, read(v, f.FieldType));
				else if (f.FieldType.IsArray)
					f.SetValue(result, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			}
			return result;
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float _seconds;

		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal System.Collections.IEnumerator _root;
		internal Stack<System.Collections.IEnumerator> _stack = new Stack<System.Collections.IEnumerator>();
		internal bool _done, _endOfFrame;
		internal int _readyFrame;
		internal float _readyTime;
		internal Coroutine _waitFor;
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped, where Unity keeps it in the attribute's header field.
		/// </summary>
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute
	{
	}

	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] _types;

		public RequireComponent(Type requiredComponent) { _types = new[] { requiredComponent }; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { _types = new[] { requiredComponent, requiredComponent2 }; }
	}
}
