// Stand-in for the game engine's runtime services: Time, Input (fed by the host), Resources
// (what the host registered, else a blank placeholder), Application, PlayerPrefs (a file under
// persistentDataPath), Debug and Ping (a real echo of the given address).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;

		public static float time { get { return StandIn.GameTime; } }

		public static float deltaTime { get { return StandIn.FixedStep * timeScale; } }
	}

	public enum KeyCode
	{
		Escape
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return StandIn.KeysDown.Contains(key);
		}

		public static float GetAxis(string axisName)
		{
			float value;
			return StandIn.Axes.TryGetValue(axisName, out value) ? value : 0f;
		}

		public static int touchCount { get { return StandIn.Touches.Count; } }

		public static Touch GetTouch(int index)
		{
			return StandIn.Touches[index];
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Returns what the host registered under the path; missing art or sound is a blank
		/// placeholder named by its path, and a missing prefab is null.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			Object found;
			if (!StandIn.Assets.TryGetValue(path, out found))
			{
				if (typeof(T) == typeof(GameObject))
					return null;
				found = (Object)Activator.CreateInstance(typeof(T));
				found.name = path;
				StandIn.Assets[path] = found;
			}
			return found as T;
		}
	}

	public static class Application
	{
		public static string persistentDataPath { get { return StandIn.DataPath; } }

		public static string loadedLevelName { get { return StandIn.SceneName; } }

		public static int loadedLevel { get { return StandIn.SceneIndex; } }

		/// <summary>
		/// The scene is built at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			StandIn.PendingScene = name;
		}

		public static void Quit()
		{
			StandIn.QuitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		static string FilePath { get { return Path.Combine(StandIn.DataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Read()
		{
			Dictionary<string, string> prefs = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int at = line.IndexOf('=');
					prefs[line.Substring(0, at)] = line.Substring(at + 1);
				}
			return prefs;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value.ToString();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in prefs)
				lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			StandIn.Write(Convert.ToString(message));
		}

		public static void LogError(object message)
		{
			StandIn.Errors.Add(Convert.ToString(message));
			StandIn.Write("Error: " + message);
		}
	}

	public sealed class Ping
	{
		public readonly bool isDone;

		/// <summary>
		/// Sends one echo request and waits up to a second for the answer; an address that can't be
		/// pinged is never done.
		/// </summary>
		public Ping(string address)
		{
			try
			{
				isDone = new System.Net.NetworkInformation.Ping().Send(address, 1000).Status == System.Net.NetworkInformation.IPStatus.Success;
			}
			catch (Exception e) when (e is System.Net.NetworkInformation.PingException || e is ArgumentException)
			{
				isDone = false;
			}
		}
	}
}
