using System;
using System.IO;
using Facebook;
using Host;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test plays from the start in the host, with its own data folder and reset stand-ins.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		protected Session Session;

		protected GameTest()
		{
			StoreEvents.Reset();
			FB.Reset();
			Start();
		}

		/// <summary>Starts the game again at Splash, keeping the saved data.</summary>
		protected void Start()
		{
			Session = new Session(DataPath, TextWriter.Null);
		}

		public void Dispose()
		{
			Directory.Delete(DataPath, true);
		}

		protected void Do(params string[] commands)
		{
			foreach (string command in commands)
				Session.Execute(command);
		}

		/// <summary>From Splash to the menu.</summary>
		protected void ToMenu()
		{
			Do("run 3.5");
			Assert.Equal("Menu", StandIn.SceneName);
		}

		/// <summary>From Splash through the menu, the story screen and the map into a level, objective closed.</summary>
		protected void ToLevel(int n = 1)
		{
			ToMenu();
			EnterLevel(n);
		}

		/// <summary>From the menu through the story screen and the map into a level, objective closed.</summary>
		protected void EnterLevel(int n = 1)
		{
			Do("click Play", "click Continue", "run 0.1", "tap Level" + n, "run 0.1", "click Start");
			Assert.Equal("Level" + n, StandIn.SceneName);
		}

		protected static GameObject Get(string name)
		{
			return StandIn.Find(name);
		}

		protected static string Text(string path)
		{
			int slash = path.IndexOf('/');
			Transform t = Get(path.Substring(0, slash < 0 ? path.Length : slash)).transform;
			return (slash < 0 ? t : t.Find(path.Substring(slash + 1))).GetComponent<Text>().text;
		}

		protected static bool Active(string name)
		{
			GameObject go = Get(name);
			return go != null && go.activeInHierarchy;
		}
	}
}
