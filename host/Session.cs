/*
 * Runs one game session from text commands. The constructor resets StandIn with the data folder,
 * sends output there, registers the scenes and loads Splash. Each line given to Execute becomes
 * one command that changes input or objects. Most commands then advance the game by one
 * StandIn.Step, while run steps for a span of seconds. Objects are found by name through
 * StandIn.Find, or by scanning StandIn.Live. Show prints the visible state and empties
 * StandIn.Played, so each show lists only the sounds played since the one before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sh.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// One run of the game from the Splash scene, driven by a player's commands, one a line.
	/// </summary>
	public class Session
	{
		readonly TextWriter output;

		public Session(string dataPath, TextWriter output)
		{
			this.output = output;
			StandIn.Reset(dataPath);
			StandIn.Output = output;
			Scenes.Register();
			StandIn.LoadScene(Jaltetec.Game.Scene.SCENE_SPLASH);
		}

		public bool Ended { get { return StandIn.QuitRequested; } }

		public void Run(float seconds)
		{
			// The step count is seconds divided by FixedStep, rounded to the nearest whole number;
			// zero or negative seconds run no steps. The loop stops early once the game asks to
			// quit.
			for (int i = (int)Math.Round(seconds / StandIn.FixedStep); i > 0 && !Ended; i--)
				StandIn.Step();
		}

		public void Execute(string line)
		{
			// The first word picks the command. Lines that are empty or start with # are skipped.
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				return;
			// rest is everything after the first word with its inner spaces kept, so "click Main
			// menu" clicks "Main menu".
			string rest = line.Trim().Substring(words[0].Length).Trim();
			try
			{
				Command(words, rest);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
			{
				output.WriteLine("Cannot do '" + line.Trim() + "': " + e.Message);
			}
		}

		void Command(string[] words, string rest)
		{
			switch (words[0])
			{
				// run, axis, press, release, put, velocity, show and unknown commands return
				// without the trailing Step.
				case "run":
					Run(Number(words[1]));
					return;
				case "click":
					Click(rest);
					break;
				case "key":
					StandIn.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
					break;
				case "axis":
					StandIn.Axes[words[1]] = Number(words[2]);
					return;
				case "press":
				case "release":
					Scenes.Holds[words[1]][words[0] == "press" ? 0 : 1]();
					return;
				case "tap":
					Vector2 point = Camera.main.WorldToScreenPoint(Get(rest).transform.position);
					StandIn.Touches.Add(new Touch { phase = TouchPhase.Began, position = point });
					// The extra Step between Began and Ended puts the two touch phases in separate
					// steps, and the break adds one more step after Ended.
					StandIn.Step();
					StandIn.Touches.Add(new Touch { phase = TouchPhase.Ended, position = point });
					break;
				case "drag":
					StandIn.Touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(words[1]), Number(words[2])) });
					break;
				case "contact":
					StandIn.BeginContact(Get(words[1]), Get(words[2]));
					break;
				case "part":
					StandIn.EndContact(Get(words[1]), Get(words[2]));
					break;
				case "put":
					Get(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]));
					return;
				case "velocity":
					Get(words[1]).GetComponent<Rigidbody2D>().velocity = new Vector2(Number(words[2]), Number(words[3]));
					return;
				case "pause":
				case "resume":
					StandIn.Broadcast("OnApplicationPause", words[0] == "pause");
					break;
				case "send":
					Get(words[1]).SendMessage(words[2]);
					break;
				case "show":
					Show();
					return;
				default:
					output.WriteLine("Unknown command '" + words[0] + "'. Commands: run S, click NAME, key Escape, axis NAME V, press NAME, release NAME, tap NAME, drag DX DY, contact A B, part A B, put NAME X Y, velocity NAME VX VY, pause, resume, send NAME METHOD, show");
					return;
			}
			StandIn.Step();
		}

		static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		static GameObject Get(string name)
		{
			GameObject go = StandIn.Find(name);
			if (go == null)
				throw new ArgumentException("no object named " + name);
			return go;
		}

		/// <summary>
		/// A depth of 1 checks only the object's own Text and the Texts of its direct children.
		/// </summary>
		static bool HasText(GameObject go, string text, int depth = int.MaxValue)
		{
			Text label = go.GetComponent<Text>();
			if (label != null && label.text == text)
				return true;
			foreach (Transform child in go.transform)
				if (depth > 0 && HasText(child.gameObject, text, depth - 1))
					return true;
			return false;
		}

		/// <summary>
		/// Clicks the first active button named NAME or showing the text NAME; "ENTRY/NAME" takes
		/// the one inside the entry that shows the text ENTRY itself or in a label of its own, not
		/// in a list of entries, e.g. "PISTOL/Select".
		/// </summary>
		static void Click(string target)
		{
			// "PISTOL/Select" gives entry "PISTOL" and name "Select". A target without a slash
			// gives slash -1, so name is the whole target and entry is null.
			int slash = target.LastIndexOf('/');
			string entry = slash < 0 ? null : target.Substring(0, slash);
			string name = target.Substring(slash + 1);
			foreach (GameObject go in StandIn.Live())
			{
				Button button = go.GetComponent<Button>();
				if (button == null || !go.activeInHierarchy || (go.name != name && !HasText(go, name)))
					continue;
				Transform inside = go.transform;
				// The search walks up from the button to the first ancestor showing the entry
				// text. A button with no such ancestor ends with inside null and is skipped.
				while (entry != null && inside != null && !HasText(inside.gameObject, entry, 1))
					inside = inside.parent;
				if (inside == null)
					continue;
				button.onClick.Invoke();
				return;
			}
			throw new ArgumentException("no active button " + target);
		}

		/// <summary>
		/// Prints what the screen shows: the scene, active texts and buttons, bars, the map's
		/// levels, the player, sounds played since the last show and the textures drawn.
		/// </summary>
		void Show()
		{
			output.WriteLine("Scene " + StandIn.SceneName + (Time.timeScale == 0 ? " (time frozen)" : string.Empty));
			List<string> buttons = new List<string>();
			foreach (GameObject go in StandIn.Live())
			{
				if (!go.activeInHierarchy)
					continue;
				Text text = go.GetComponent<Text>();
				if (text != null && text.text.Length > 0)
					output.WriteLine("  " + go.transform.parent.name + "/" + go.name + ": " + text.text.Replace("\n", " / "));
				if (go.GetComponent<Button>() != null)
					buttons.Add(go.name);
				if ((go.name == "Health" || go.name == "Shield") && go.GetComponent<Image>() != null)
					output.WriteLine("  " + go.name + " bar: " + ((RectTransform)go.transform).sizeDelta.x);
				if (go.name == "WeaponIcon")
					output.WriteLine("  Weapon icon: " + go.GetComponent<Image>().sprite);
				MapLevel node = go.GetComponent<MapLevel>();
				if (node != null)
				{
					int stars = 0;
					for (int s = 1; s <= 3; s++)
						stars += node.transform.Find("Star_" + s).gameObject.activeSelf ? 1 : 0;
					// The avatar counts as standing on a node when their x positions differ by
					// less than 0.01.
					bool avatar = Mathf.Abs(Map._map.PlayerAvatar.transform.position.x - go.transform.position.x) < 0.01f;
					output.WriteLine("  " + go.name + ": " + (node.transform.Find("lock").gameObject.activeSelf ? "locked" : stars + " stars") + (avatar ? ", avatar here" : string.Empty));
				}
				if (go.name == "Earned")
					output.WriteLine("  Stars: " + (go.transform.childCount - go.transform.Cast<Transform>().Count(star => !star.gameObject.activeSelf)));
				if (go.tag == "Player" && go.GetComponent<Rigidbody2D>() != null)
					output.WriteLine("  Player at " + go.transform.position + ", velocity " + go.GetComponent<Rigidbody2D>().velocity);
			}
			if (Map._map != null)
				output.WriteLine("  Map at " + Map._map.transform.position);
			if (BGCamera._bg != null)
				output.WriteLine("  Background offset: " + BGCamera._bg.GetComponent<Renderer>().material.mainTextureOffset);
			output.WriteLine("  Buttons: " + string.Join(", ", buttons));
			output.WriteLine("  Played: " + string.Join(", ", StandIn.Played));
			// The list is cleared after printing, so the next show lists only newer sounds.
			StandIn.Played.Clear();
			if (StandIn.Drawn.Count > 0)
				output.WriteLine("  Drawn: " + string.Join(", ", StandIn.Drawn));
		}
	}
}
