/*
 * Shared numeric constants: level count, level types, score awards, shop and purchase codes,
 * weapon indices and per-level star thresholds. The class holds no state. GameControl reads
 * TOTAL_LEVELS, CP_COUNT, SCORE_GAMEOVER, WEAPON_COUNT and STAR_FACTOR.
 */
using UnityEngine;

namespace Jaltetec.Game {
	public class GameConstants : MonoBehaviour {
		public const int    TOTAL_LEVELS   = 18;

		public const int    AI_MODES       = 3;
		/// <summary>
		/// Sizes GameControl's checkpoint array, so each Checkpoint pointId must be 0 to 4.
		/// </summary>
		public const int    CP_COUNT       = 5;

		public const int    AI_EASY        = 0;
		public const int    AI_MEDIUM      = 1;
		public const int    AI_HARD        = 2;

		/// <summary>
		/// Compared with Level.GetLevelType. Under LEVEL_COINS, non-reward coin pickups also update
		/// the level's coin count.
		/// </summary>
		public const int    LEVEL_TIMER    = 0;
		public const int    LEVEL_OBJECTS  = 1;
		public const int    LEVEL_ENEMIES  = 2;
		public const int    LEVEL_COINS    = 3;
		public const int    LEVEL_MIXED    = 4;

		public const int    PARTICLE_LEVEL_SUCCESS = 0;

		public const int    SCORE_COINS    = 5;
		public const int    SCORE_GIFTBOX  = 50;
		public const int    SCORE_GIFTITEM = 25;
		public const int    SCORE_KNIGHT   = 200;
		public const int    SCORE_DRAGON   = 400;
		public const int    SCORE_ENEMY    = 1000;
		public const int    SCORE_GRENADE  = 1000;
		/// <summary>
		/// Added once on a successful finish, before stars are computed from the score.
		/// </summary>
		public const int    SCORE_GAMEOVER = 5000;

		public const int    SHOP_COINS     = 0;
		public const int    SHOP_WEAPONS   = 1;
		public const int    SHOP_BULLETS   = 2;
		public const int    SHOP_LIFES     = 3;

		public const int    COINS_50K      = 0;
		public const int    COINS_150K     = 1;
		public const int    COINS_300K     = 2;

		public const int    PURCHASE_SUCCESS   = 0;
		public const int    PURCHASE_FAILED    = 1;
		public const int    PURCHASE_CANCELLED = 2;
		public const int    PURCHASE_ERROR     = 3;

		public const int    PURCHASE_COINS     = 4;
		public const int    PURCHASE_UNLOCK    = 5;

		/// <summary>
		/// Score per star for each level, indexed by LevelNumber, with 18 entries to match
		/// TOTAL_LEVELS. GameControl divides the final score by the entry, truncates and caps the
		/// result at 3, so level 0 needs 12000 for three stars.
		/// </summary>
		public static int[]
		STAR_FACTOR = new [] {
			4000,
			5000,
			6000,
			8000,
			10000,
			12000,
			14000,
			16000,
			18000,
			20000,
			22000,
			24000,
			
			39000,
			42000,
			45000,
			48000,
			51000,
			54000
		};
		
		/// <summary>
		/// Lies below the weapon index range 0 to WEAPON_COUNT-1.
		/// </summary>
		public const int    WEAPON_NONE         = -1;
		public const int    WEAPON_BOW          = 0;
		public const int    WEAPON_PISTOL       = 1;
		public const int    WEAPON_MACHINE      = 2;
		public const int    WEAPON_TELESCOPIC   = 3;
		public const int    WEAPON_LAUNCHER     = 4;
		/// <summary>
		/// Also exposed as GameControl.GUN_COUNT.
		/// </summary>
		public const int    WEAPON_COUNT        = 5;

		public const int    PISTOL_BULLET_SPEED = 19;

		public const float  TileMoveDuration       = 2.0f;
		public const float  TileMoveDistance       = 10.0f;
	}
}
