// The start: does Unity's part for this game and no more. It builds each scene in code when the game
// loads it (Scenes.cs), runs the frames, and reads typed commands from standard input, one a line:
//   send <object name> <method> [argument]   the engine's SendMessage, as a tapped button's event would call
//   type <object name> <text>                puts the text into the object's input, as the keyboard does
//   wait <seconds>                           runs frames, so requests, tweens and timers finish
//   screen                                   prints the open screens and the text of their active labels
//   quit
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.Install();
			SceneManager.LoadScene("Start");
			Wait(0.5f);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Execute(line.Trim())) break;
			}
			return 0;
		}

		/// <summary>Runs one typed command; false on quit.</summary>
		public static bool Execute(string line)
		{
			string[] parts = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return true;
			switch (parts[0])
			{
				case "quit":
					return false;
				case "wait":
					Wait(parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1f);
					break;
				case "screen":
					Console.Write(Scenes.Describe());
					break;
				case "type":
					string[] typed = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
					GameObject field = typed.Length < 3 ? null : Scenes.FindAny(typed[1], typeof(UIInput));
					UIInput input = field == null ? null : field.GetComponent<UIInput>();
					if (input == null) { Console.WriteLine("usage: type <object with an input> <text>"); break; }
					input.value = typed[2];
					Engine.Frame();
					break;
				case "send":
					if (parts.Length < 3) { Console.WriteLine("usage: send <object name> <method> [argument]"); break; }
					Send(parts[1], parts[2], parts.Length > 3 ? parts[3] : null);
					Engine.Frame();
					break;
				default:
					Console.WriteLine("commands: send <object> <method> [argument] | type <object> <text> | wait <seconds> | screen | quit");
					break;
			}
			return true;
		}

		/// <summary>Runs the frames of that much game time; a request in flight lands before the next frame (up to 10 s).</summary>
		public static void Wait(float seconds)
		{
			for (float t = 0f; t < seconds; t += Engine.FixedStep)
			{
				Engine.Frame();
				for (int waited = 0; Engine.RequestsInFlight > 0 && waited < 10000; waited++) Thread.Sleep(1);
			}
		}

		static void Send(string objectName, string method, string argument)
		{
			GameObject target = Scenes.FindAny(objectName);
			if (target == null) { Console.WriteLine("no object named " + objectName); return; }
			if (argument == null) { target.SendMessage(method); return; }
			foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
			{
				for (Type t = mb.GetType(); t != null; t = t.BaseType)
				{
					MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
					if (m == null) continue;
					target.SendMessage(method, Convert(argument, m.GetParameters()[0].ParameterType));
					return;
				}
			}
			target.SendMessage(method, argument);
		}

		static object Convert(string text, Type type)
		{
			if (type == typeof(GameObject)) return Scenes.FindAny(text);
			if (type.IsEnum) return Enum.Parse(type, text, true);
			if (type == typeof(string) || type == typeof(object)) return text;
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
	}
}
