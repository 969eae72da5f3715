/*
 * Keeps scene names and object tag strings used across the game in one place, and wraps Unity's
 * legacy level-loading calls in static helpers. A scene can be queued with SetNextScene and opened
 * later with LoadNextScene, so the static NextScene field carries the target between the two
 * calls. Because the field is static, loading a level does not clear it. RestartScene reloads the
 * open level by reading its name first.
 */
using UnityEngine;

namespace Jaltetec.Game
{
	public class Scene : ScriptableObject
	{
		public const string SCENE_SPLASH = "Splash";
		public const string SCENE_LOADING = "Loading";
		public const string SCENE_MENU 	= "Menu";
		public const string SCENE_MAP 	= "Map";
		public const string SCENE_GAMEOVER 	= "Gameover";
		public const string SCENE_LEVEL 	= "Level";
		public const string SCENE_SHOP 	= "Shop";
		public const string SCENE_GAME 	= "Game";

		public const string TAG_LEVEL 	= "Level";
		public const string TAG_PLAYER 	= "Player";
		public const string TAG_PLATFORM 	= "Platform";
		public const string TAG_ENTRY 	= "GameStart";
		public const string TAG_EXIT 	= "GameEnd";
		public const string TAG_GRENADE 	= "Grenade";
		public const string TAG_BULLET 	= "Bullet";
		public const string TAG_EXPLOSABLE 	= "Explosable";
		public const string TAG_MYSTERY 	= "MysteryBox";
		public const string TAG_COIN 	= "Coin";
		public const string TAG_GIFTCOINS = "GiftCoins";
		public const string TAG_GIFTHEALTH = "Health";
		public const string TAG_GIFTLIFES = "GiftLifes";
		public const string TAG_ENEMY = "Enemy";
		public const string TAG_KNIGHT = "Knight";
		public static string TAG_COINFORM = "CoinForm";
		public const string TAG_DRAGON = "Dragon";
		public static string TAG_OBSTACLE = "Obstacle";
		public static string TAG_ROAD = "Road";
		public static string TAG_LOOPER = "GameLooper";
		public static string TAG_PFEND = "ground_end";

		/// <summary>
		/// Holds the name passed to SetNextScene until LoadNextScene reads it, and stays null until
		/// SetNextScene is first called.
		/// </summary>
		static string NextScene;

		internal static void SetNextScene(string name){
			NextScene = name;
		}
		internal static string GetNextScene(){
			return NextScene;
		}
		internal static string GetCurrentSceneName(){
			return Application.loadedLevelName;
		}
		internal static int GetCurrentSceneId(){
			return Application.loadedLevel;
		}
		/// <summary>
		/// Call SetNextScene first; the stored name is not cleared after loading, so calling this
		/// again loads the same scene.
		/// </summary>
		internal static void LoadNextScene(){
			Application.LoadLevel (NextScene);
		}
		internal static void LoadScene(string name){
			Application.LoadLevel (name);
		}
		internal static void RestartScene(){
			Application.LoadLevel (GetCurrentSceneName ());
		}
	}
}
