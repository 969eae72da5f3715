/*
 * Keeps the game's fixed text and resource paths as static fields, read by index or by name.
 * Strings containing '%' are filled in through GetReplacedString, as GameUI does for the level
 * success and failure headers. The JSON fields hold menu and settings item lists with text and
 * action values. The path arrays give Resources locations, so their order is the index other code
 * passes in.
 */
using UnityEngine;

namespace Jaltetec.Game{
	public class Strings : ScriptableObject {

		public static string STR_ICONLINK="http://northwind.example/asx/savetheprincess.png";

		public static string STR_PLAYLINK="https://play.google.com/store/apps/details?id=com.example.app";

		public static string STR_TITLE="Save The Princess";

		public static string STR_CAPTION="I'm playing this awesome game";

		public static string STR_TRYGAME="Try Save The Princess";

		public static string STR_CHALLENGE="Level % completed, It is really awesome";

		public static string STR_SCORE="Score : %";

		public static string STR_REWARD="Congratulations. You have received % coins";

		/// <summary>
		/// Indexed by the zero-based level in GameUI.InitObjective; its 20 entries cover levels 0
		/// to 19.
		/// </summary>
		public static string[] LevelObjs=new string[]{"Complete this level in 5 seconds",
			"Complete this level in 10 seconds",
			"Complete this level in 15 seconds",
			"Complete this level in 20 seconds",
			"Complete this level in 25 seconds",
			"Complete this level in 30 seconds",
			"Complete this level in 35 seconds",
			"Complete this level in 40 seconds",
			"Complete this level in 45 seconds",
			"Complete this level in 50 seconds",
			"Complete this level in 55 seconds",
			"Complete this level in 60 seconds",
			"Complete this level in 65 seconds",
			"Complete this level in 70 seconds",
			"Complete this level in 75 seconds",
			"Complete this level in 80 seconds",
			"Complete this level in 85 seconds",
			"Complete this level in 90 seconds",
			"Complete this level in 95 seconds",
			"Complete this level in 100 seconds"};


		public static string MainMenuItems="{\"data\": [{\"text\": \"Play\", \"action\":0}," +
			"{\"text\": \"Shop\", \"action\":1}," +
			"{\"text\": \"Leaderboards\", \"action\":2}," +
			"{\"text\": \"Settings\", \"action\":3}," +
			"{\"text\": \"Share\", \"action\":4}]}";


		public static string Settings="{\"data\": [{\"text\":\"MUSIC : ON\", \"text_off\":\"MUSIC : OFF\", \"action\":0}," +
			"{\"text\":\"SOUND : ON\", \"text_off\":\"SOUND : OFF\", \"action\":1}," +
			"{\"text\":\"FB LOGIN\", \"text_off\":\"LOGOUT\", \"action\":2},]}";

        public static string IngameSettings = "{\"data\": [{\"icon\": \"Images/icons/music_on\", \"icon_off\": \"Images/icons/music_off\", \"text\":\"MUSIC : ON\", \"text_off\":\"MUSIC : OFF\", \"action\":0}," +
			"{\"icon\": \"Images/icons/sound_on\", \"icon_off\": \"Images/icons/sound_off\", \"text\":\"SOUND : ON\", \"text_off\":\"SOUND : OFF\", \"action\":1}]}";
		

		/// <summary>
		/// Looked up by position. Some paths appear more than once, so different indexes can load
		/// the same clip.
		/// </summary>
		public static string[] AudioClips={
			"sounds/hit","sounds/collect","sounds/powerup","sounds/break",
            "sounds/jump", "sounds/arrow", "sounds/pistol","sounds/machine2", 
            "sounds/telescopic", "sounds/missile","sounds/hurt","sounds/death",
			"sounds/fail", "sounds/success", "sounds/complete", "sounds/knight_death", "sounds/collect",
            
		"sounds/dragon","sounds/dragon","sounds/hurt","sounds/explosion","sounds/powerup"
		};

		/// <summary>
		/// GameUI.ShowParticles indexes this array, so with one entry only id 0 is valid.
		/// </summary>
		public static string[] ParticleRes = {
			"Particles/Success"
		};

		public static string[] ShopHeaders = new string[]{"COINS","WEAPONS","BULLETS","LIVES"};

		/// <summary>
		/// Each of these weapon arrays has five entries and is read by position.
		/// </summary>
		public static string[] WeaponNames = new string[]{"BOW", "PISTOL", "MACHINE GUN", "TELESCOPIC GUN", "MISSILE LAUNCHER"};

		public static string JumpFireIcon = "Sprites/weapons/punchkickbuttons";

		public static string[] WeaponIcons = new string[]{"Sprites/weapons/bow", "Sprites/weapons/gun1", "Sprites/weapons/gun2", 
			"Sprites/weapons/gun3", "Sprites/weapons/gun4"};

		public static string[] BulletIcons = new string[]{"Sprites/weapons/arrow", "Sprites/weapons/bullet1", "Sprites/weapons/bullet2", 
			"Sprites/weapons/bullet3", "Sprites/weapons/bullet4"};


		public static string[] BulletPrefabs = new string[]{"Prefabs/Bullets/Bow_arrow", "Prefabs/Bullets/Bullet_Pistol", "Prefabs/Bullets/Bullet_shortgun", 
			"Prefabs/Bullets/Bullet_mission", "Prefabs/Bullets/Bullet_telescopic"};

		/// <summary>
		/// The last message carries a '%' placeholder for GetReplacedString.
		/// </summary>
		public static string[] PurchaseMessages = new string[]{"Purchase successfull", 
			"Purchase failed", "Purchase cancelled", "Unknown error. Please try again.",
		"You don't have enough coins.",
		"Unlock % Weapon first."
		};

		public static string[] CoinSpawnNames = new string[]{"CoinSpawn_1", "CoinSpawn_2", "CoinSpawn_3", "CoinSpawn_4", "CoinSpawn_5"};

		public static string[] Tutorial_messages = new string[]{"Swipe up or down to move character",
			"Throw grenade and destroy obstacles", 
			"Escape from bullets", 
			"All the best, Go head."};


		public static string STR_LEVELFAILED="Level % failed";
		public static string STR_LEVELSUCCESS="Level % completed";

		public static string STR_DOOROPENED="Door opened";

		public static string STR_UNLOCK="Unlock";

		public static string STR_UNLOCKWEAPON="Do you want to unlock %?";

		public static string STR_COINS="Not enough";

		public static string STR_BUYCOINS="Do you want to purchase coins?";

		public static string STR_SAVE="Checkpoint saved!                                     ";

		public static string STR_THEME="Dear Soldier,\n\nOur princess found missing since few days. Our spy agents traced her location in mid african forest. You start immediately and save our princess.\n\n" +
			"Remember there are total 18 traps, plenty of surprising attacks and dangerous paths.\n\n" +
			"Be catious and destroy all traps, Earn virtual coins and use them to buy and updgrade weapons. Save the princess.";

		public static string STR_GAMECOMPLETE="Well done soldier,\n\n Princess resued.\n\n" +
			"Keep updated with Northwind Studio for more exiciting games.\n\nThanks for playing Save The Princess";

		/// <summary>
		/// Replaces only the first delimiter. Original must contain the delimiter: otherwise
		/// IndexOf returns -1 and Substring(0, -1) throws. For example, "Level % failed" with "3":
		/// the delimiter is at index 6, the head is "Level ", reslen = 14 - 6 - 1 = 7, the tail is
		/// " failed", and the result is "Level 3 failed".
		/// </summary>
		public static string GetReplacedString(string Original, string replace, char delimiter ){
			string result=Original.Substring(0,Original.IndexOf(delimiter));
			result+=replace;
			
			
			int reslen= Original.Length-Original.IndexOf(delimiter)-1;
			// When the delimiter is the last character, reslen is 0 and nothing is appended after
			// the replacement.
			if(reslen>0){
				string part2=Original.Substring(Original.IndexOf(delimiter)+1, reslen);
				result+=part2;
			}
			
			return result;
			
		}

		
	}	
}
