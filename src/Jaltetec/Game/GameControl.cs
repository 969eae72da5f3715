/*
 * Central controller of a level scene, reachable through the static m_control set in Awake. Start
 * finds the Player-tagged object and loads saved coins, lives, shield and stars from
 * BinaryStorage. It then initializes level, weapon, UI, shield, health and checkpoints, and
 * freezes time behind the objective screen. Each frame it handles Escape, refreshes the UI
 * counters and runs level logic. Modal states (pause, objective, shop, weapon menu, resurrect,
 * game over) are booleans that gate player input, and most of them set Time.timeScale to 0.
 */
using UnityEngine;
using Sh.Generic;

namespace Jaltetec.Game {
	public class GameControl : MonoBehaviour {
		#region Variable Declaration
		public static GameControl m_control;
		public const int          GUN_COUNT = GameConstants.WEAPON_COUNT;
		public Level              m_level;
		public GameUI             m_gameUi;
		public Weapon             m_weapon;
		private bool              m_gameOver;
		private bool              IsPaused;
		[HideInInspector]
		public bool               IsShop;
		private bool              IsWpSelection;
		private bool              IsObjectiveActive;
		private bool              IsSuccess;
		private bool              InResurrect;
		[HideInInspector]
		public bool               IsUpdatingCamera;

		private long              userCoins;
		[HideInInspector]
		public long               userLives;
		private long              currentScore;
		private float             m_PlayerHealth;
		private long              reqLivesToResurrect;
		[HideInInspector]
		public bool               shieldEnabled;
		[HideInInspector]
		public int                shieldHealth;

		private PlayerCharacter2D mCharacter;
		
		/// <summary>
		/// One flag per checkpoint id, sized CP_COUNT, so ids outside 0 to CP_COUNT-1 throw when
		/// indexed.
		/// </summary>
		private bool[]            checkpoints;
		/// <summary>
		/// The checkpoint entered last, not the furthest one; HideResurrect moves the player here.
		/// </summary>
		private int               currentCheckpoint;
		/// <summary>
		/// Shield value at the last init or pickup, used as the 100 percent base of the shield bar.
		/// </summary>
		private int               initialShield;
		#endregion
		
		#region Unity Functions
		void Awake () {
			m_control = this;
		}
		/// <summary>
		/// mCharacter must be found before InitGame, because InitShield calls UpdateShieldGraphic
		/// on it.
		/// </summary>
		void Start () {
			Audio._audio.StopSound ();
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			mCharacter = player.transform.GetComponent<PlayerCharacter2D> ();
			InitGame ();
			ShowObjective ();
			AdmobAds._ads.RequestInterstitial ();
		}
		/// <summary>
		/// GetData runs first because InitShield reads the shieldHealth it loads.
		/// </summary>
		void InitGame () {
			GetData ();
			m_level.InitLevel ();
			m_weapon.Init ();
			m_gameUi.InitUI (m_level.LevelNumber);
			InitShield ();
			ResetHealth ();
			InitCheckpoints ();
		}
		void GetData () {
			BinaryStorage._storage.InitStorage ();
			BinaryStorage._storage.LoadData ();
			userCoins    = BinaryStorage._storage.CoinsCount;
			userLives    = BinaryStorage._storage.LifesCount;
			shieldHealth = BinaryStorage._storage.ShieldHealth;
			// LevelNumber is used as the index here, before m_level.InitLevel runs.
			m_level.StarsEarned = BinaryStorage._storage.Stars [m_level.LevelNumber];
			m_weapon.InitWeaponData ();
		}
		/// <summary>
		/// Copies runtime coins, lives, shield and weapon data into BinaryStorage, then saves,
		/// reloads and saves menu data in that order.
		/// </summary>
		public void SaveData () {
			BinaryStorage._storage.CoinsCount   = userCoins;
			BinaryStorage._storage.LifesCount   = userLives;
			BinaryStorage._storage.ShieldHealth = shieldHealth;
			m_weapon.SaveWeaponData ();
			BinaryStorage._storage.SaveData ();
			BinaryStorage._storage.LoadData ();
			BinaryStorage._storage.SaveMenuData ();
		}
		void InitShield () {
			initialShield  = shieldHealth;
			// A zero shield takes the else branch, which avoids dividing by a zero initialShield.
			shieldEnabled  = shieldHealth > 0;
			mCharacter.UpdateShieldGraphic ();
			if (initialShield > 0) {
				m_gameUi.SetShieldUI ((float) shieldHealth / (float) initialShield * 100);
			}
			else {
				m_gameUi.SetShieldUI (0);
			}
		}
		/// <summary>
		/// Resets the base to the new total, so the bar shows 100 percent after any pickup. For
		/// example, 30 left plus 50 gives 80/80.
		/// </summary>
		public void EnableShield (int weight) {
			shieldHealth   += weight;
			initialShield   = shieldHealth;
			shieldEnabled   = true;
			mCharacter.UpdateShieldGraphic ();
			m_gameUi.SetShieldUI ((float) shieldHealth / (float) initialShield * 100);
		}
		public float GetHealth () {
			return m_PlayerHealth;
		}
		public void ResetHealth () {
			m_PlayerHealth = 100;
			m_gameUi.SetHealthUI (m_PlayerHealth);
		}
		public void IncreaseHealth (float value) {
			m_PlayerHealth += value;
			if (m_PlayerHealth > 100) {
				m_PlayerHealth = 100;
			}
			m_gameUi.SetHealthUI (m_PlayerHealth);
		}
		/// <summary>
		/// While the shield is on, the whole hit goes to the shield and health is untouched. For
		/// example, shield 20 taking 35 ends at 0 and is disabled, and the extra 15 never reaches
		/// health. The int cast truncates, so 12.7 removes 12.
		/// </summary>
		public void DecreaseHealth (float weight) {
			if (shieldEnabled) {
				PlaySound (SingleSound.SOUND_PLAYER_HURT);
				shieldHealth -= (int) weight;
				m_gameUi.SetShieldUI ((float) shieldHealth / (float) initialShield * 100);
				if (shieldHealth <= 0) {
					shieldHealth   = 0;
					shieldEnabled  = false;
					mCharacter.UpdateShieldGraphic ();
				}
			}
			else {
				m_PlayerHealth -= weight;
				if (m_PlayerHealth < 0) {
					m_PlayerHealth = 0;
				}
				m_gameUi.SetHealthUI (m_PlayerHealth);
				// Reaching zero opens the resurrect menu instead of ending the game.
				if (m_PlayerHealth <= 0) {
					PlaySound (SingleSound.SOUND_PLAYER_DEATH);
					ShowResurrect ();
				}
				else PlaySound (SingleSound.SOUND_PLAYER_HURT);
			}
		}
		/// <summary>
		/// Null-checked so damage still applies when no sound object exists.
		/// </summary>
		void PlaySound (int id) {
			if (SingleSound._sound != null) {
				SingleSound._sound.PlaySound (id);
			}
		}
		public void AddScore (long value) {
			currentScore += value;
		}
		public long GetHighScore () {
			return BinaryStorage._storage.Scores [m_level.LevelNumber];
		}
		public long GetCurrentScore () {
			return currentScore;
		}
		/// <summary>
		/// Reward coins raise the total but do not count toward a coin-type level's progress.
		/// </summary>
		public void AddCoins (long value, bool reward) {
			userCoins += value;
			if (!reward && m_level.GetLevelType () == GameConstants.LEVEL_COINS)
				m_level.UpdateLevelCoins (value);
		}
		public long GetCoins () {
			return userCoins;
		}
		public void AddLives (long value) {
			userLives += value;
		}
		void InitCheckpoints () {
			checkpoints = new bool[GameConstants.CP_COUNT];
			ResetCheckpoints ();
		}
		/// <summary>
		/// No order check: re-entering an earlier checkpoint moves the respawn point back to it.
		/// </summary>
		public void CheckpointReached (int id) {
			checkpoints[id]    = true;
			currentCheckpoint  = id;
		}
		/// <summary>
		/// Also returns currentCheckpoint to 0, so respawn falls back to checkpoint 0.
		/// </summary>
		void ResetCheckpoints () {
			for (int i = 0; i < GameConstants.CP_COUNT; i++) {
				currentCheckpoint = 0;
				checkpoints[i]    = false;
			}
		}
		void UpdateUI () {
			m_gameUi.SetScoreUI (currentScore);
			m_gameUi.SetCoinsUI (userCoins);
			m_gameUi.SetLivesUI (userLives);
			m_gameUi.SetBulletsUI (m_weapon.GetWeaponBullets ());
		}
		/// <summary>
		/// Update still runs while timeScale is 0, so Escape and UI refresh work inside menus;
		/// Time.time stops advancing then.
		/// </summary>
		void Update () {
			HandleInputKeys ();
			UpdateUI ();
			m_level.LevelLogic (Time.time);
		}
		/// <summary>
		/// Going to the background pauses and saves only when no other modal state is active.
		/// </summary>
		void OnApplicationPause (bool pause) {
			if (pause && CanAllowInputToPlayer ())
				PauseGame ();
		}
		#endregion
		#region GamePlay Functions
		public void PauseGame () {
			Time.timeScale = 0f;
			IsPaused = true;
			m_gameUi.ShowPauseMenu ();
			SaveData ();
		}

		public void ResumeGame () {
			Time.timeScale = 1f;
			IsPaused = false;
			m_gameUi.HidePauseMenu ();
		}
		/// <summary>
		/// Reloading the scene recreates this object, so all runtime state is rebuilt from the data
		/// saved just before.
		/// </summary>
		public void RestartGame () {
			ResetCheckpoints ();
			SaveData ();
			Application.LoadLevel (Application.loadedLevelName);
		}
		void ShowObjective () {
			IsObjectiveActive = true;
			Time.timeScale    = 0f;
			m_gameUi.ShowObjective ();
		}
		public void HideObjective () {
			IsObjectiveActive = false;
			Time.timeScale    = 1f;
			m_gameUi.HideObjective ();
		}
		/// <summary>
		/// The cost is fixed at one life, and the menu freezes time until it is closed.
		/// </summary>
		public void ShowResurrect () {
			InResurrect  = true;
			Time.timeScale = 0;
			reqLivesToResurrect = 1;
			m_gameUi.SetReqLivesUI (reqLivesToResurrect);
			m_gameUi.ShowResurrectMenu ();
			SaveData ();
		}
		/// <summary>
		/// Restores full health and respawns at currentCheckpoint before unfreezing time.
		/// </summary>
		public void HideResurrect () {
			ResetHealth ();
			InResurrect    = false;
			mCharacter.SetPosition (currentCheckpoint);
			Time.timeScale = 1f;
			m_gameUi.HideResurrectMenu ();
		}
		/// <summary>
		/// With too few lives, the lives shop opens and InResurrect stays true, so the resurrect
		/// menu remains pending.
		/// </summary>
		public void CheckAndResurrect () {
			if (userLives >= reqLivesToResurrect) {
				userLives -= reqLivesToResurrect;
				SaveData ();
				HideResurrect ();
			}
			else LaunchLivesShop ();
		}
		/// <summary>
		/// HideResurrect restores timeScale to 1, then GameOver sets it back to 0 and flags
		/// m_gameOver.
		/// </summary>
		public void ExitGame () {
			HideResurrect ();
			GameOver (false);
		}
		public void GameOver (bool success) {
			m_gameOver   = true;
			Time.timeScale = 0f;
			IsSuccess    = success;
			if (IsSuccess) {
				PlaySound (SingleSound.SOUND_LEVEL_SUCCESS);
				AddScore (GameConstants.SCORE_GAMEOVER);
				// For example, on level 0 a score of 3000 becomes 8000 after the bonus, and
				// 8000/4000 gives 2 stars.
				int stars = (int) (currentScore / GameConstants.STAR_FACTOR[m_level.LevelNumber]);
				m_level.StarsEarned = (stars > 3) ? 3 : stars;
				// Stored stars and high score are only ever raised, never lowered.
				if (m_level.StarsEarned > BinaryStorage._storage.Stars [m_level.LevelNumber])
					BinaryStorage._storage.Stars [m_level.LevelNumber] = (short) m_level.StarsEarned;
				if (currentScore > GetHighScore ())
					BinaryStorage._storage.Scores [m_level.LevelNumber] = currentScore;
				m_level.CompleteCurrentLevel ();
			}
			else PlaySound (SingleSound.SOUND_LEVEL_FAILED);
			m_gameUi.InitGameover (IsSuccess);
			SaveData ();
			AdmobAds._ads.ShowInterstitial ();
		}
		public void ShowMap () {
			Time.timeScale = 1f;
			Scene.SetNextScene ("Map");
			Scene.LoadScene ("Loading");
		}
		public void ShowMainMenu () {
			Time.timeScale = 1f;
			Scene.SetNextScene ("Menu");
			Scene.LoadScene ("Loading");
		}
		/// <summary>
		/// Scene names are 1-based, so LevelNumber 0 loads "Level2". From index 17 on, the
		/// completion screen shows instead.
		/// </summary>
		public void LoadNextLevel () {
			if (m_level.LevelNumber + 1 < GameConstants.TOTAL_LEVELS) {
				Scene.SetNextScene ("Level" + (m_level.LevelNumber + 2));
				Scene.LoadScene ("Loading");
			}
			else {
				PlaySound (SingleSound.SOUND_GAME_COMPLETE);
				m_gameUi.ShowGameCompletion ();
			}
		}
		/// <summary>
		/// Always restarts from the first level scene.
		/// </summary>
		public void ReplayGame () {
			Scene.SetNextScene ("Level" + (1));
			Scene.LoadScene ("Loading");
		}
		public void ShareOnFacebook () {
			Debug.Log ("fb share button pressed");
			if (FBSocial._fbSocial != null) {
				FBSocial._fbSocial.CheckAndShare (false);
			}
		}
		public void UpdateReward () {}
		#endregion
		#region Shop Functions
		/// <summary>
		/// The shop does not stop time; only IsShop blocks input.
		/// </summary>
		public void LaunchShopMenu () {
			IsShop = true;
			m_gameUi._shShop.ShowShop ();
		}
		public void LaunchLivesShop () {
			IsShop = true;
			m_gameUi._shShop.ShowLivesShop ();
		}
		#endregion
		#region Weapon Functions
		public void ShowWeaponMenu () {
			IsWpSelection  = true;
			Time.timeScale = 0f;
			m_weapon.ShowWeaponSelection ();
			SaveData ();
		}
		public void HideWeaponMenu () {
			IsWpSelection  = false;
			Time.timeScale = 1f;
			m_weapon.HideWeaponSelection ();
		}
		public void UpdateWeaponUI () {
			m_gameUi.SetWeaponIcon (m_weapon.GetWeaponIcon ());
			m_gameUi.UpdateWeaponPanel ();
		}
		public bool HasBullets () {
			return m_weapon.GetWeaponBullets () > 0;
		}
		#endregion
		#region Input Handling
		/// <summary>
		/// True only when no modal state is active; player controls and background pausing both
		/// check this.
		/// </summary>
		public bool CanAllowInputToPlayer () {
			return (!IsPaused && !m_gameOver && !IsObjectiveActive && !IsShop && !InResurrect && !IsWpSelection);
		}
		/// <summary>
		/// Escape is ignored after game over. Otherwise it goes to the first active state in
		/// priority order, so in the resurrect menu it exits as a failure.
		/// </summary>
		void HandleInputKeys () {
			if (Input.GetKeyDown (KeyCode.Escape) && !m_gameOver) {
				if (IsShop) {
					m_gameUi._shShop.HandleNavigation ();
				}
				else if (IsWpSelection) {
					m_weapon.HandleNavigation ();
				}
				else if (InResurrect) {
					ExitGame ();
				}
				else if (IsPaused) {
					ResumeGame ();
				}
				else if (IsObjectiveActive) {
					HideObjective ();
				}
				else {
					PauseGame ();
				}
			}
		}
		#endregion
	}
}
