/*
 * Coordinates the Facebook SDK from one persistent instance. At startup, a ping with a two-second
 * timeout decides between initializing Facebook and showing the main menu directly. Login, score
 * and share requests set pending flags (DoLogin, UpdateLb, IsFeed, IsAppFeed). When the SDK is not
 * ready, the request starts initialization, and SetInit and the Login callback finish the pending
 * action later. Scores are read from and posted to /me/scores through FB.API. The game's time
 * scale is paused while Facebook hides the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook;
namespace Sh.Generic {
public class FBSocial : MonoBehaviour {
	public static FBSocial _fbSocial;
	
	private bool Internet;
	private bool Initialized = false;
	
	/// <summary>
	/// Name of a method on this component that SetInit calls through Unity's Invoke after
	/// initialization. Null means no call.
	/// </summary>
	public string CallbackMethod = null;
	
	private bool DoLogin = false;

	private bool UpdateLb = false;
	private bool IsFeed = false;
	private bool IsAppFeed = false;
	/// <summary>
	/// Seconds CheckConnectionAndProceed waits for the ping before treating the device as offline.
	/// </summary>
	private float ConnectionTimeOut = 2.0f;
	public string PingAddress = "8.8.8.8";
	void Awake() {
		if(_fbSocial == null) {
			DontDestroyOnLoad(gameObject);
			_fbSocial = this;
		} else if(_fbSocial != this){
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () {
		Initialized = false;
		DoLogin = false;
		IsFeed = false;
		IsAppFeed = false;
	}
	
	public bool IsFBInitialized() {
		return Initialized;
	}
	
	
	private void ShowMainMenu() {
		if(Jaltetec.Game.Splash._splash != null) {
			Jaltetec.Game.Splash._splash.ShowMenu();
		}
	}
		
	/// <summary>
	/// This must be started as a coroutine. It checks once per frame and calls Proceed exactly
	/// once: online when the ping finishes, offline once more than ConnectionTimeOut seconds pass.
	/// </summary>
	public IEnumerator CheckConnectionAndProceed() {
		float startTime = Time.time;
		Ping ping = new Ping (PingAddress);

		while (true) {
			if (ping.isDone) {
				Internet = true;
				Proceed();
				break;
			} else if (Time.time - startTime > ConnectionTimeOut) {
				Internet = false;
				Proceed();
				break;
			}
			yield return new WaitForEndOfFrame();
		}
				
	}
		
		private void Proceed() {
			if(Internet) {
				InitFacebook(null);
			}
			else {
				ShowMainMenu();
			}

		}
	
	/// <summary>
	/// SetInit runs when FB.Init completes. OnHideUnity runs when Facebook shows or hides the game.
	/// </summary>
	public void InitFacebook(string method) {
		CallbackMethod = method;
		FB.Init(SetInit, OnHideUnity);
	}
	
	/// <summary>
	/// A pending login starts first, then the menu is shown, then the optional callback runs.
	/// </summary>
	private void SetInit() {
		Debug.Log ("FB init done");
		Initialized = true;
		if(DoLogin) {
			Login();
		}
		
		ShowMainMenu();
		
		if(CallbackMethod != null) {
			// A delay of 0 means the named method on this MonoBehaviour is invoked by name through
			// Unity's Invoke.
			Invoke(CallbackMethod,0); 
		}
	
	}

	/// <summary>
	/// Time.timeScale 0 stops time-scaled updates while Facebook hides the game, and 1 restores
	/// normal speed.
	/// </summary>
	private void OnHideUnity(bool isGameShown)
	{
		if (!isGameShown)
		{
			// pause the game - we will need to hide
			Time.timeScale = 0;
		}
		else
		{
			// start the game back up - we're getting focus again
			Time.timeScale = 1;
		}
	}
	
	public bool IsLoggedIn() {
		if(IsFBInitialized()) {
			return FB.IsLoggedIn;
		}
		return false;
	}
	
	public string GetUserId() {
		if(IsLoggedIn()) {
			return FB.UserId;
		}
		return null;
	}
	
	public string GetAppId() {
		return FB.AppId;
	}

	/// <summary>
	/// After the login callback, a pending share (IsFeed) is posted, pending scores (UpdateLb) are
	/// fetched and the flags cleared; the result is not checked first.
	/// </summary>
	public void Login() {
		FB.Login("email", (FBResult result) =>
        {
			if(IsFeed) {
				ShareOnFb (IsAppFeed);		
			}
			if(UpdateLb) {
				GetScore ();
			}
			IsFeed = false;
			UpdateLb = false;
        });
	}
	
	/// <summary>
	/// Setting UpdateLb makes the Login callback fetch scores. If the SDK is not ready, DoLogin
	/// makes SetInit log in first.
	/// </summary>
	public void LoginAndGetScores() {
		UpdateLb = true;
		IsFeed = false;
		DoLogin = false;
		
		if(Initialized) {
			Login();
		} else {
			DoLogin = true;
			InitFacebook(null);
		}
	}
	
	/// <summary>
	/// Adds CurrentScore to each stored score and submits the sum. For example, a stored 300 plus a
	/// CurrentScore of 50 submits 350, and with no stored entry it submits 50. Nothing happens when
	/// not logged in.
	/// </summary>
	public void GetAndUpdateScore(long CurrentScore) {
		UpdateLb = false;
		IsFeed = false;
		DoLogin = false;
		
		bool found = false;
		if(IsLoggedIn()) {
			FB.API("/me/scores",HttpMethod.GET, (FBResult result) =>
			{
				found = false;
				List<object> list = Util.DeserializeScores(result.Text);
				if(list.Count > 0) {
					foreach (object obj in list)
					{
						Dictionary<string, object> entry = (Dictionary<string, object>) obj;
						found = true;
						
						// long.Parse throws if the stored score text is not an integer.
						SubmitScore(CurrentScore + long.Parse(entry["score"].ToString()));
					}
				}			
				if(!found) {
					Debug.Log ("Score not found in facebook for hurdle runner, so submitting for first time");
					SubmitScore(CurrentScore);
				}
			});
		}
	}
	
	
	public void UserData () {
		GetUserName();
		GetScore ();
		GetProfilePicture();
	}
	
	public void GetUserName() {
		FB.API("/me?fields=id,first_name",HttpMethod.GET, (FBResult result) =>
			{
				if(result.Error != null) {
					Debug.Log ("problem with getting profile picture");
				} else {
					Dictionary<string,object> User_data = Util.DeserializeJSONProfile_MAP(result.Text);
				}
				
				
			});
	}
	
	public void GetProfilePicture() {
		FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, (FBResult result) =>
		{
			if(result.Error != null) {
				Debug.Log ("problem with getting profile picture");
			} else {
				Sprite profilePictureSprite = Sprite.Create(result.Texture, new Rect(0, 0, 128, 128), new Vector2(0, 0));
				
			}
			
		});
	}
	
	/// <summary>
	/// Each returned score is passed to SetUIScores. With none, 0 is shown and posted, and the app
	/// scores are queried after the post completes.
	/// </summary>
	public void GetScore() {
		FB.API("/me/scores",HttpMethod.GET, (FBResult result) =>
		{
			bool found = false;
			long finalscore =0;
			Debug.Log (result.Text);
			List<object> list = Util.DeserializeScores(result.Text);
			if(list.Count > 0) {
				foreach (object obj in list)
				{
					Dictionary<string, object> entry = (Dictionary<string, object>) obj;
					found = true;
					
					SetUIScores(entry["score"].ToString());
				}
			}			
			if(!found) {
				Debug.Log ("Score not found in facebook for hurdle runner, so submitting for first time");
				SetUIScores(finalscore.ToString());
				SubmitAndQueryScores(finalscore);
			}

			
		});
	}
	
	private void SetUIScores(string totalscore) {
	}
	
	/// <summary>
	/// Posts the score as the form field "score". The response is only logged.
	/// </summary>
	public void SubmitScore(long score)
	{	
		Dictionary<string, string> scoreData = new Dictionary<string, string>();
		scoreData["score"] = score.ToString();
		
		FB.API("/me/scores",HttpMethod.POST, (FBResult result) =>
		{
			Debug.Log("Score submit result: " + result.Text);
			
		},scoreData);
	}
	
	/// <summary>
	/// QueryScores runs inside the post callback, so the query follows the submission.
	/// </summary>
	public void SubmitAndQueryScores(long score)
	{	
		Dictionary<string, string> scoreData = new Dictionary<string, string>();
		scoreData["score"] = score.ToString();
		
		FB.API("/me/scores",HttpMethod.POST, (FBResult result) =>
		{
			Debug.Log("Score submit result: " + result.Text);
			QueryScores();
			
		},scoreData);
	}
	
	
	 
	public void QueryScores()
	{
		  FB.API("/app/scores?fields=score,user.limit(20)",HttpMethod.GET, (FBResult result) =>
         {
				List<object> list = Util.DeserializeScores(result.Text);
         });
    }
	
	/// <summary>
	/// Three paths: if initialized and logged in, share now. If initialized but logged out, Login's
	/// callback shares because IsFeed is set. If not initialized, initialize with DoLogin so
	/// SetInit logs in.
	/// </summary>
	public void CheckAndShare(bool app) {
		IsAppFeed = app;
		IsFeed = true;
		UpdateLb = false;
		DoLogin = false;

		if(Initialized) {

			if(IsLoggedIn()) {
				ShareOnFb(app);
			} else {
				Login();
			}
			
		} else {
			DoLogin = true;
			InitFacebook(null);
		}

	}

	/// <summary>
	/// When app is true, the post uses the caption and the try-game text. Otherwise it uses the
	/// title and the challenge text with '%' replaced by the completed level, which requires
	/// BinaryStorage._storage to exist.
	/// </summary>
	private void ShareOnFb(bool app) {
		
		
		string title = (app ? Jaltetec.Game.Strings.STR_CAPTION : Jaltetec.Game.Strings.STR_TITLE);
		// The callback returns when a post id is present and ignores a missing key. It has no
		// other effect.
		FacebookDelegate callback = delegate(FBResult result) {
			try {
				Dictionary<string,string> post_id = Util.DeserializeJSONPostId(result.Text);
				if(post_id["id"] != null) {
					return;
				}				
			} catch (KeyNotFoundException ) {
				
			}
		};
		FB.Feed(
			string.Empty,
			Jaltetec.Game.Strings.STR_PLAYLINK,
			(app ? Jaltetec.Game.Strings.STR_TRYGAME : Jaltetec.Game.Strings.GetReplacedString(Jaltetec.Game.Strings.STR_CHALLENGE,Jaltetec.Game.BinaryStorage._storage.completedLevel.ToString(),'%')),
			title,
			string.Empty,
			Jaltetec.Game.Strings.STR_ICONLINK,
			string.Empty,
			string.Empty,
			string.Empty,
			string.Empty,
			null,
			callback
		);
	}

}
}
