// Stand-in for the Facebook SDK (namespace Facebook), a sign-in service that can't be had here.
// Init completes at once, Login signs in one local stand-in user, FB.API answers from a small
// in-memory graph (the user, stored scores; posted scores are stored) and Feed keeps the post.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod
	{
		GET,
		POST
	}

	public class FBResult
	{
		public FBResult(string text, string error = null, Texture2D texture = null)
		{
			Text = text;
			Error = error;
			Texture = texture;
		}

		public string Text { get; private set; }
		public string Error { get; private set; }
		public Texture2D Texture { get; private set; }
	}

	public static class FB
	{
		const string StandInUserId = "100000000000001";
		static bool loggedIn;
		static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		/// <summary>The posts that Feed made, newest last.</summary>
		public static readonly List<string> Posts = new List<string>();

		/// <summary>
		/// This stub returns a fixed app id, while the real SDK returns the app id it was
		/// configured with.
		/// </summary>
		public static string AppId { get { return "stand-in-app"; } }

		public static bool IsLoggedIn { get { return loggedIn; } }

		public static string UserId { get { return loggedIn ? StandInUserId : string.Empty; } }

		/// <summary>Signs out and forgets the graph; for tests.</summary>
		internal static void Reset()
		{
			loggedIn = false;
			scores.Clear();
			Posts.Clear();
		}

		/// <summary>
		/// The stub calls onInitComplete at once and never calls onHideUnity, which the real SDK
		/// calls when its overlay hides or shows the game.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback = null)
		{
			loggedIn = true;
			Debug.Log("Facebook: logged in as the stand-in user");
			if (callback != null)
				callback(new FBResult(JsonConvert.SerializeObject(new { user_id = StandInUserId })));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
		{
			// The callback runs before API returns, unlike the real SDK, which answers after a
			// network request.
			callback(Answer(query, method, formData));
		}

		static FBResult Answer(string query, HttpMethod method, Dictionary<string, string> formData)
		{
			if (!loggedIn)
				return new FBResult(null, "Not logged in");
			if (query.StartsWith("/me?fields="))
				return new FBResult(JsonConvert.SerializeObject(new { id = StandInUserId, first_name = "Player" }));
			if (query.StartsWith("/me/picture"))
				return new FBResult(string.Empty, null, new Texture2D(128, 128) { name = "profile picture" });
			if (query == "/me/scores" && method == HttpMethod.POST)
			{
				scores[StandInUserId] = long.Parse(formData["score"]);
				return new FBResult("true");
			}
			if (query == "/me/scores" || query.StartsWith("/app/scores"))
			{
				List<object> data = new List<object>();
				foreach (KeyValuePair<string, long> entry in scores)
					if (query.StartsWith("/app") || entry.Key == StandInUserId)
						data.Add(new { score = entry.Value, user = new { id = entry.Key, name = "Player" } });
				return new FBResult(JsonConvert.SerializeObject(new { data = data }));
			}
			return new FBResult(null, "Unsupported query " + query);
		}

		public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
		{
			Posts.Add(linkName + " " + link);
			Debug.Log("Facebook: posted \"" + linkName + "\" with " + link);
			if (callback != null)
				callback(new FBResult(JsonConvert.SerializeObject(new { id = StandInUserId + "_" + Posts.Count })));
		}
	}
}
