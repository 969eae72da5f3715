/*
 * Holds the player's settings and progress in one persistent instance and stores them as two
 * binary files under Application.persistentDataPath. Settings and per-level stars go in the menu
 * file, and coins, lives, unlocks, scores and weapon state go in the game-data file. The Init
 * methods allocate the arrays and set defaults. The Load methods then overwrite those values only
 * if the file exists, so Init must run before Load. Each Save/Load pair writes and reads the same
 * fields in the same order and types. Array lengths come from GameConstants and are not stored, so
 * any layout or constant change breaks files saved earlier.
 */
using UnityEngine;
using System.IO;

namespace Jaltetec.Game {
	public class BinaryStorage : MonoBehaviour {
		/// <summary>
		/// Set by the first instance to run Awake. Any later copy destroys itself, so other code
		/// reaches the data through this field.
		/// </summary>
		public static BinaryStorage _storage;
		/// <summary>
		/// These initial names are replaced in Awake for the surviving instance, so they are never
		/// used for file access there.
		/// </summary>
		private string settingsFile = "/PelbeNix_Settings_3.dat";
		private string gameDataFile = "/PelbeNix_11.dat";
		
		[HideInInspector]
		public bool soundEnabled;
		[HideInInspector]
		public bool musicEnabled;
		[HideInInspector]
		public int completedLevel;
		[HideInInspector]
		public short[] Stars;
		[HideInInspector]
		public long CoinsCount;
		[HideInInspector]
		public long LifesCount;
		[HideInInspector]
		public short CurrentAImode;
		[HideInInspector]
		public short[] UnlockedLevel;
		[HideInInspector]
		public long[] Scores;
		[HideInInspector]
		public short CurrentWeapon;
		[HideInInspector]
		public long[] Bullets;
		[HideInInspector]
		public bool[] UnlockedWeapons;
		[HideInInspector]
		public int ShieldHealth;
		
		void Awake() {
			if(_storage == null) {
				DontDestroyOnLoad(gameObject);
				_storage = this;
				// The paths are built here because Application.persistentDataPath is read at
				// runtime and cannot be used in a field initializer.
				settingsFile = Application.persistentDataPath + "/savetheprincess_settings_1.dat";
				gameDataFile = Application.persistentDataPath + "/savetheprincess_gamedata_1.dat";
			} else if(_storage != this){
				Destroy(gameObject);
			}
				
		}
		
		/// <summary>
		/// Sets the menu defaults and allocates Stars. LoadMenuData indexes Stars without
		/// allocating it, so this must run first.
		/// </summary>
		public void InitMenuStorage()
		{
			soundEnabled = true;
			musicEnabled = true;
			completedLevel = 0;
			
			Stars = new short[GameConstants.TOTAL_LEVELS];
			for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
				Stars[i] = 0;
			}
		}
		
		public void LoadMenuData()
		{
			// With no file, the defaults from InitMenuStorage remain. A file shorter than the
			// expected layout makes BinaryReader throw EndOfStreamException.
			if (File.Exists(settingsFile)) {
				using (BinaryReader reader = new BinaryReader(File.Open(settingsFile, FileMode.Open))) {
					soundEnabled = reader.ReadBoolean();
					musicEnabled = reader.ReadBoolean();
					completedLevel = reader.ReadInt32();
					for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
						Stars[i] = reader.ReadInt16();
					}
				}
			}
		}
		
		public void SaveMenuData()
		{
			// FileMode.Create truncates an existing file. The layout is two bools, one Int32, then
			// TOTAL_LEVELS Int16 stars.
			using (BinaryWriter writer = new BinaryWriter(File.Open(settingsFile, FileMode.Create))) {
				writer.Write(soundEnabled);
				writer.Write(musicEnabled);
				writer.Write(completedLevel);
				for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
					writer.Write(Stars[i]);
				}
			}
		}
		
		/// <summary>
		/// New progress starts with 2 lives and no weapon. The arrays are sized from GameConstants
		/// and then filled by ResetStorage.
		/// </summary>
		public void InitStorage() {
			CoinsCount = 0;
			LifesCount = 2;
			CurrentAImode = 0;
			UnlockedLevel = new short[GameConstants.AI_MODES];
			Scores = new long[GameConstants.TOTAL_LEVELS];
			CurrentWeapon = GameConstants.WEAPON_NONE;
			Bullets = new long[GameConstants.WEAPON_COUNT];
			UnlockedWeapons = new bool[GameConstants.WEAPON_COUNT];
			
			ShieldHealth = 0;
			
			ResetStorage();
		}
		
		/// <summary>
		/// Clears the AI mode, unlocked levels and scores, and gives every weapon 10 bullets and a
		/// locked state. It leaves coins, lives, current weapon and shield unchanged, and expects
		/// the arrays to already exist.
		/// </summary>
		public void ResetStorage() {			
			CurrentAImode = 0;
			for(int i=0; i<GameConstants.AI_MODES; i++) {
				UnlockedLevel[i] = 0;
			}
			for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
				Scores[i] = 0;
			}
			for(int i=0; i<GameConstants.WEAPON_COUNT; i++) {
				Bullets[i] = 10;
				UnlockedWeapons[i] = false;
			}
		}
		
		/// <summary>
		/// Layout: Int64 coins, Int64 lives, Int16 AI mode, AI_MODES Int16 values, TOTAL_LEVELS
		/// Int64 scores, Int16 weapon, then per weapon an Int64 and a one-byte bool, then an Int32
		/// shield. For example, with 3 modes, 10 levels and 4 weapons the file is 8+8+2+6+80+2+36+4
		/// = 146 bytes.
		/// </summary>
		public void SaveData() {
			using (BinaryWriter writer = new BinaryWriter(File.Open(gameDataFile, FileMode.Create))) {
				writer.Write(CoinsCount);
				writer.Write(LifesCount);
				writer.Write(CurrentAImode);
				for(int i=0; i<GameConstants.AI_MODES; i++) {
					writer.Write(UnlockedLevel[i]);
				}
				for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
					writer.Write(Scores[i]);
				}
				writer.Write(CurrentWeapon);
				for(int i=0; i<GameConstants.WEAPON_COUNT; i++) {
					writer.Write(Bullets[i]);
					writer.Write(UnlockedWeapons[i]);
				}
				
				writer.Write(ShieldHealth);
			}
		}
		
		/// <summary>
		/// Reads exactly the order SaveData writes, and depends on InitStorage having allocated the
		/// arrays. If the file is missing, the current values are kept.
		/// </summary>
		public void LoadData() {
			if (File.Exists(gameDataFile)) {
				using (BinaryReader reader = new BinaryReader(File.Open(gameDataFile, FileMode.Open))) {
					CoinsCount = reader.ReadInt64();
					LifesCount = reader.ReadInt64();
					CurrentAImode = reader.ReadInt16();
					for(int i=0; i<GameConstants.AI_MODES; i++) {
						UnlockedLevel[i] = reader.ReadInt16();
					}
					for(int i=0; i<GameConstants.TOTAL_LEVELS; i++) {
						Scores[i] = reader.ReadInt64();
					}
					CurrentWeapon = reader.ReadInt16();
					for(int i=0; i<GameConstants.WEAPON_COUNT; i++) {
						Bullets[i] = reader.ReadInt64();
						UnlockedWeapons[i] = reader.ReadBoolean();
					}
					ShieldHealth = reader.ReadInt32();
				}
			}
		}
	}
}
