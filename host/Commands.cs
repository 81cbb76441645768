/*
 * Turns each text command into an action on the running game. Execute splits a line into words and
 * lets the first word pick a case. The input cases then let the engine run frames so their effects
 * land before the next command is read. Tap, Key, Set and Show are public and can also be called
 * directly. Set and Show look objects up by the names SceneBuilder gives them, such as
 * 1.AppController and MainCharacter. A missing word, an unparsable number or key name, or an
 * absent object or field is written to the output instead of ending the run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The commands the start program reads, one a line; the tests drive the game through them too.
	/// </summary>
	public static class Commands
	{
		// Runs one command; false once the run should end.
		public static bool Execute(string line, TextWriter output)
		{
			// Empty entries are dropped, so runs of spaces do not make empty words: "  tap
			// BtnBack " gives ["tap", "BtnBack"].
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
				return true;
			try
			{
				switch (words[0])
				{
					case "tap":
						// A missing second word throws IndexOutOfRangeException, which the filter
						// below turns into a "bad command" line.
						if (!Tap(words[1]))
							output.WriteLine("no button: " + words[1]);
						break;
					case "key":
						// Parsing ignores case, so "key space" and "key Space" both give
						// KeyCode.Space; an unknown name throws ArgumentException.
						Key((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
						break;
					case "touch":
						Engine.Touch();
						Engine.Step();
						break;
					case "wait":
						// The invariant culture makes "0.5" always mean half a second, whatever
						// the system locale.
						Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
						break;
					case "pause":
					case "focus":
						// Only the exact word "on" sends true; any other second word sends false.
						Engine.SendToAll(words[0] == "pause" ? "OnApplicationPause" : "OnApplicationFocus", words[1] == "on");
						Engine.Step();
						break;
					case "set":
						Set(words[1], words[2], words[3], words[4]);
						break;
					case "show":
						Show(output);
						break;
					case "quit":
						return false;
					default:
						output.WriteLine("unknown command: " + words[0]);
						break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is MissingMemberException)
			{
				output.WriteLine("bad command: " + line + " (" + e.Message + ")");
			}
			// The game may ask to quit while a command runs, and then this returns false even
			// though the command was not quit.
			return !Engine.quitRequested;
		}

		// Press, release and click the UI button of the active object at path.
		public static bool Tap(string path)
		{
			// GameObject.Find only finds active objects, so a button on a hidden screen counts as
			// missing.
			GameObject go = GameObject.Find(path);
			tk2dUIItem item = go == null ? null : go.GetComponent<tk2dUIItem>();
			if (item == null)
				return false;
			// One frame is stepped after the click so its messages are handled before the next
			// command.
			item.Click();
			Engine.Step();
			return true;
		}

		// Down for one frame, up on the next.
		public static void Key(KeyCode key)
		{
			Engine.PressKey(key);
			Engine.Step();
			Engine.Step();
		}

		// As Unity's inspector sets a public field.
		public static void Set(string path, string component, string field, string value)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
				throw new ArgumentException("no object " + path);
			// Matches the type's short name and takes the first component with that name.
			Component c = Array.Find(go.GetComponents<Component>(), x => x.GetType().Name == component);
			// Only public instance fields are found, not properties; if the component is missing,
			// this stays null and the same MissingMemberException is thrown.
			FieldInfo f = c == null ? null : c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			if (f == null)
				throw new MissingMemberException(component, field);
			// The text is converted with the invariant culture, so "2.5" becomes 2.5f for a float
			// field and "true" becomes true for a bool.
			f.SetValue(c, Convert.ChangeType(value, f.FieldType, CultureInfo.InvariantCulture));
		}

		// The current screen and its texts, a shown message, and in play the dot.
		public static void Show(TextWriter output)
		{
			AppController app = GameObject.Find("1.AppController").GetComponent<AppController>();
			// Drops the seven characters of the "_eScene" prefix, so _eSceneGame prints as "Game".
			output.WriteLine("screen: " + app._eActualScene.ToString().Substring(7));
			foreach (EasyFontTextMesh text in app._scrActualScene.GetComponentsInChildren<EasyFontTextMesh>())
				output.WriteLine("  " + text.name + ": " + text.Text + (text.Size > 0f ? " (size " + text.Size + ")" : string.Empty));
			foreach (string window in new[] { "WinMessage", "WinMessageSecond" })
			{
				GameObject message = GameObject.Find(window);
				// A window that is inactive is not found by Find and prints nothing; otherwise its
				// first text mesh is read, which is the "Text" label SceneBuilder makes.
				string text = message == null ? string.Empty : message.GetComponentsInChildren<EasyFontTextMesh>()[0].Text;
				if (text != string.Empty)
					output.WriteLine("message: " + text);
			}
			if (app._eActualScene == AppController.eScenes._eSceneGame)
			{
				DotController dot = GameObject.Find("MainCharacter").GetComponent<DotController>();
				// Substring(2) drops "_e", so _eRed prints as "Red"; F2 rounds the height, so
				// 1.237 prints as "1.24".
				output.WriteLine(string.Format(CultureInfo.InvariantCulture, "dot: {0} at {1:F2}", dot._eActualColor.ToString().Substring(2),
					dot.transform.position.y));
			}
		}
	}
}
