/*
 * Controls the main-menu scene. Start registers the static instance, loads stored settings, hides
 * the settings and info panels, shows the main menu, starts music and requests an interstitial ad.
 * IsMainMenu, IsSettings and IsInfo record which panels are up so the Escape key can back out.
 * Pressing Play the first time shows the info panel; after ShowMap stores the "Info" PlayerPrefs
 * flag, later Play presses go straight to the map through the loading scene. Settings are saved on
 * pause, on quit and before leaving for the map.
 */
using UnityEngine;
using UnityEngine.UI;
using Sh.Generic;

namespace Jaltetec.Game{
	public class MenuControl : MonoBehaviour {
		/// <summary>
		/// These values are the indexes OnMenuItemClick receives from menu buttons; any other index
		/// does nothing.
		/// </summary>
		private const int MM_PLAY=0;

		private const int MM_SETTINGS=1;

		private const int MM_FSHARE=2;


		public static MenuControl _menuControl;

		public Sh.Generic.UISettings _uiSettings;

		[SerializeField]
		private GameObject Princess;

		[SerializeField]
		private GameObject MainMenu;


		[SerializeField]
		private GameObject SettingsMenu;


		[SerializeField]
		private GameObject InfoMenu;

		[SerializeField]
		private Text InfoText;



		[HideInInspector]
		public bool IsMainMenu;

		
		[HideInInspector]
		public bool IsSettings;

		[HideInInspector]
		public bool IsInfo;

		/// <summary>
		/// Mirrors the "Info" PlayerPrefs key, which ShowMap sets to 1.
		/// </summary>
		private bool infoshown; 

		// Use this for initialization
		void Start(){
			_menuControl = this;
			GetMenuData ();
			HideSettingsMenu ();
			HideInfoMenu ();

			ShowMainMenu ();
			Audio._audio.PlayMusic();
			AdmobAds._ads.ShowInterstitial ();
		}



		private void GetMenuData(){
			BinaryStorage._storage.LoadMenuData ();
			Audio._audio.SetBools ();
			// Any nonzero stored value counts as true, and a missing key defaults to 0, which is
			// false.
			infoshown = PlayerPrefs.GetInt ("Info", 0) != 0;
		}

		public void SaveMenuData(){
			BinaryStorage._storage.soundEnabled=Audio._audio.IsSoundEnabled();
			BinaryStorage._storage.musicEnabled=Audio._audio.IsMusicEnabled();
			BinaryStorage._storage.SaveMenuData();
		}

		void OnApplicationPause(bool pause){
			if (pause)
				SaveMenuData();
		}

		public void HideMainMenu(){
			Princess.SetActive (false);			
			IsMainMenu=false;
			MainMenu.SetActive (false);

		}

		public void ShowMainMenu(){
			Princess.SetActive (true);
			IsMainMenu = true;			
			MainMenu.SetActive (true);

		}


		public void HideSettingsMenu(){
			// This turns the princess on even when the main menu is hidden, which is why
			// ShowInfoMenu turns it off again afterwards.
			Princess.SetActive (true);			
			IsSettings = false;
			SettingsMenu.SetActive (false);

		}

		public void ShowSettingsMenu(){
			Princess.SetActive (false);

			_uiSettings.PopulateSettingsItems ();
			IsSettings = true;			
			SettingsMenu.SetActive (true);

		}
		public void HideInfoMenu(){
			Princess.SetActive (true);

			IsInfo = false;
			InfoMenu.SetActive (false);

		}

		public void ShowInfoMenu(){
			HideMainMenu ();
			HideSettingsMenu ();
			// This has to follow HideSettingsMenu, which just turned the princess back on.
			Princess.SetActive (false);			
			IsInfo = true;
			InfoText.text = Strings.STR_THEME;
			InfoMenu.SetActive (true);

		}


		void Update(){
			if (Input.GetKeyDown (KeyCode.Escape)) {
				MenuNavigation();
			}
		}


		public void MenuNavigation(){
			// IsMainMenu stays true while settings are open, because ShowSettingsMenu doesn't
			// clear it. So Escape first closes settings, and a second press saves and quits. From
			// the info panel, Escape returns to the main menu; in any other state it does nothing.
			if (IsMainMenu) {
				if (IsSettings) {
						HideSettingsMenu ();
				} else {
					SaveMenuData();
					Application.Quit ();
				}
			} else if (IsInfo) {
				HideInfoMenu ();
				ShowMainMenu ();
			}
		}

		public void OnMenuItemClick(int index){
			switch (index) {
			case MM_PLAY:
				if(infoshown){
					ShowMap ();
				}else{
					ShowInfoMenu();
				}
				break;
			case MM_FSHARE:		
				ShareOnFacebook();		
				break;				
			case MM_SETTINGS:		
				ShowSettingsMenu();		
				break;
			default:
				break;
			}
		}



		public void ShareOnFacebook(){
			Debug.Log ("F share button pressed");
			// The share only runs when an FBSocial instance has registered itself.
			if (FBSocial._fbSocial != null) {
				FBSocial._fbSocial.CheckAndShare( true);
			}
		}

		public void UpdateReward(){
		}


		public void ShowMap(){
			// The flag and settings are saved before the scene switch, and the next scene is set
			// before "Loading" is loaded.
			PlayerPrefs.SetInt ("Info", 1);
			SaveMenuData ();
			//set next scene and start loading screen
			Scene.SetNextScene ("Map");
			Scene.LoadScene ("Loading");

		}

	}//class

}//namespace
