/*
 * Plays level scenes through the host's text commands and checks what the game did. Each test
 * starts at Splash through the base constructor, then goes to the menu or straight into a level.
 * It then drives the level with commands such as click, contact, part, put, velocity, axis, key
 * and run. Results are read from the static GameControl instance, the BinaryStorage singleton, UI
 * text, the Played and Drawn lists, and Time.timeScale, where 0 means a menu has frozen play and 1
 * means it runs. Save data a test needs is written before EnterLevel, so the level reads it as it
 * loads.
 */
using System.IO;
using System.Linq;
using Facebook;
using Jaltetec.Game;
using Sh.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>A level: its start, the player, weapons, pickups, the end and pause.</summary>
	public class LevelTests : GameTest
	{
		/// <summary>
		/// Tests read this only after ToLevel or EnterLevel has entered a level.
		/// </summary>
		static GameControl Control { get { return GameControl.m_control; } }

		static Rigidbody2D Body(string name)
		{
			// Get returns null for an unknown name, so a missing object fails the test with a
			// NullReferenceException rather than a failed assertion.
			return Get(name).GetComponent<Rigidbody2D>();
		}

		static string WeaponIcon()
		{
			return Get("WeaponIcon").GetComponent<Image>().sprite.name;
		}

		/// <summary>Saved game data with these weapons unlocked and loaded.</summary>
		void SaveWeapons(params int[] weapons)
		{
			// All five bullet counts are zeroed first, so only the listed weapons have ammunition,
			// three rounds each; SaveWeapons(0, 2) leaves Bullets as 3, 0, 3, 0, 0. SaveData
			// writes this to disk, so it must run before EnterLevel for the level to load it.
			BinaryStorage._storage.InitStorage();
			for (int i = 0; i < 5; i++)
				BinaryStorage._storage.Bullets[i] = 0;
			foreach (int w in weapons)
			{
				BinaryStorage._storage.UnlockedWeapons[w] = true;
				BinaryStorage._storage.Bullets[w] = 3;
			}
			BinaryStorage._storage.SaveData();
		}

		[Fact]
		public void LevelStartsFrozenUnderItsObjectiveWithTheHudOfANewPlayer()
		{
			ToMenu();
			// These are EnterLevel's steps without the final Start click, so the objective panel
			// stays open and time stays frozen.
			Do("click Play", "click Continue", "run 0.1", "tap Level1", "run 0.1");
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("LEVEL 1", Text("ObjectiveUI/Panel/Header"));
			Assert.Equal(Strings.LevelObjs[0], Text("ObjectiveUI/Panel/Description"));
			Assert.Equal("High Score : 0", Text("ObjectiveUI/Panel/Score"));
			Assert.False(Active("MainUI"));
			// Escape closes the objective panel and unfreezes time, and the HUD then shows level
			// 1, no score, no coins and two lives.
			Do("key Escape");
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(new[] { "1", "0", "0", "2" }, new[] { Text("MainUI/Level"), Text("MainUI/Score"), Text("MainUI/Coins"), Text("MainUI/Lives") });
			// The health bar is 200 wide at full health, and the shield bar is 0 wide without a
			// shield.
			Assert.Equal(200, ((RectTransform)Get("Health").transform).sizeDelta.x);
			Assert.Equal(0, ((RectTransform)Get("Shield").transform).sizeDelta.x);
			Assert.Equal(Strings.JumpFireIcon, WeaponIcon());
			Assert.False(Active("BulletCount"));
		}

		[Fact]
		public void ASavedWeaponShowsItsIconInTheHudTheWeaponMenuAndTheShop()
		{
			ToMenu();
			SaveWeapons(0, 2);
			EnterLevel();
			// With weapons 0 and 2 saved and no saved choice set, the level is expected to equip
			// 2, and BulletCount shows the three rounds that SaveWeapons gave it.
			Assert.Equal(2, Control.m_weapon.GetWeaponId());
			Assert.Equal(Strings.WeaponIcons[2], WeaponIcon());
			Assert.Equal("3", Text("BulletCount"));
			Do("click Weapon");
			Assert.Equal(5, Get("WeaponMenuList").transform.childCount);
			// The third entry of the weapon menu, index 2, must show weapon 2's bullet icon.
			Assert.Equal(Strings.BulletIcons[2], Get("WeaponMenuList").transform.Cast<Transform>().ElementAt(2).Find("Panel/Bullets/Icon").GetComponent<Image>().sprite.name);
			// Escape closes the weapon menu before the shop opens, and ShopNext pages on to the
			// weapons list.
			Do("key Escape", "click Shop", "click ShopNext");
			Assert.Equal("WEAPONS", Text("ShopMenu/Header"));
			Assert.Equal(5, Get("WeaponList").transform.childCount);
			Assert.Empty(StandIn.Errors);
		}

		[Fact]
		public void ASavedChoiceIsKeptAndAutoSwapTakesTheHighestUnlockedWeaponWithBulletsThenNone()
		{
			ToMenu();
			SaveWeapons(0, 3);
			BinaryStorage._storage.CurrentWeapon = 0;
			BinaryStorage._storage.SaveData();
			EnterLevel();
			Assert.Equal(0, Control.m_weapon.GetWeaponId());
			// One round left means one Fire empties weapon 0. The test expects a swap to weapon 3,
			// the only other weapon with rounds, and then, once 3 is emptied the same way, to -1
			// with the jump icon back.
			Control.m_weapon.WeaponBullets[0] = 1;
			Do("click Fire");
			Assert.Equal(3, Control.m_weapon.GetWeaponId());
			Control.m_weapon.WeaponBullets[3] = 1;
			Do("click Fire");
			Assert.Equal(-1, Control.m_weapon.GetWeaponId());
			Assert.Equal(Strings.JumpFireIcon, WeaponIcon());
		}

		[Fact]
		public void AxesAndHoldButtonsMoveThePlayerAndTheCameraFollows()
		{
			ToLevel();
			PlayerCharacter2D player = Get("Player").GetComponent<PlayerCharacter2D>();
			// Full horizontal axis is expected to give a speed of 10, a right-facing player and an
			// animator Speed of 1.
			Do("axis Horizontal 1", "run 0.1");
			Assert.Equal(10, Body("Player").velocity.x);
			Assert.True(player.IsFacingRight());
			Assert.Equal(1, Get("Player").GetComponent<Animator>().GetFloat("Speed"));
			// One frame after the player is put at x 5, the camera is expected at x 9, that is 4
			// units ahead. The background texture offset is expected at 0.005, compared to four
			// decimal places.
			Do("put Player 5 0", "run 0.02");
			Assert.Equal(0.005f, BGCamera._bg.GetComponent<Renderer>().material.mainTextureOffset.x, 4);
			Assert.Equal(9, Get("Main Camera").transform.position.x);
			// The axis is zeroed so that only the held Left button moves the player. After 0.4 s
			// its speed should be -10, to three decimal places.
			Do("axis Horizontal 0", "press Left", "run 0.4");
			Assert.Equal(-10, Body("Player").velocity.x, 3);
			Assert.False(player.IsFacingRight());
			// Vertical axis 1 while touching the ladder is expected to give a climbing speed of
			// 10.
			Do("release Left", "axis Vertical 1", "contact Player Ladder", "run 0.02");
			Assert.Equal(10, Body("Player").velocity.y);
		}

		[Fact]
		public void JumpWorksOnlyOnTheGroundWithItsSound()
		{
			ToLevel();
			Do("click Jump");
			// Jump acts at once, without a frame being run.
			Assert.Equal(8, Body("Player").velocity.y, 3);
			Assert.Contains("sound sounds/jump", StandIn.Played);
			// At y 10 with no velocity the player is off the ground, so Jump must leave vertical
			// speed at 0.
			Do("put Player 0 10", "velocity Player 0 0", "click Jump", "run 0.02");
			Assert.Equal(0, Body("Player").velocity.y);
		}

		[Fact]
		public void MovingTileCarriesThePlayerAndReversesAtItsColliders()
		{
			ToLevel();
			// After one second on the tile, the tile is expected at x 60.1, with the player riding
			// 1.3 to 1.5 units ahead of it.
			Do("put Player 52 0", "contact Player MovingTile", "run 1");
			float x = Get("MovingTile").transform.position.x;
			Assert.Equal(60.1, x, 3);
			Assert.InRange(Get("Player").transform.position.x, x + 1.3f, x + 1.5f);
			// Touching TileStopRight reverses the tile, which after another second is 5.1 units
			// left of x.
			Do("contact MovingTile TileStopRight", "run 1");
			Assert.Equal(x - 5.1, Get("MovingTile").transform.position.x, 3);
			// Once the tile moves vertically, the rider's gravityScale is expected to be 0.
			Get("MovingTile").GetComponent<TileMovement>().isHMove = false;
			Do("run 0.1");
			Assert.Equal(0, Body("Player").gravityScale);
		}

		[Fact]
		public void FireShootsTheWeaponsBulletOrJumpsWithoutAWeapon()
		{
			ToLevel();
			Do("click Fire");
			// With no weapon, Fire jumps like the Jump button.
			Assert.Equal(8, Body("Player").velocity.y, 3);
			Do("contact Player GunPickup", "run 0.02");
			Assert.Null(Get("GunPickup"));
			Assert.Equal(1, Control.m_weapon.GetWeaponId());
			Do("click Fire");
			// One shot leaves 49, so the picked-up pistol starts with 50 rounds. Its bullet spawns
			// at ShootPoint and flies right at 19.
			Assert.Equal(49, Control.m_weapon.GetWeaponBullets());
			Assert.Equal(new Vector2(19, 0), Body("Bullet_Pistol(Clone)").velocity);
			Assert.Equal(Get("ShootPoint").transform.position, Get("Bullet_Pistol(Clone)").transform.position);
			Assert.Contains("sound sounds/pistol", StandIn.Played);
		}

		[Fact]
		public void WeaponMenuFreezesTimeListsFiveWeaponsAndSelectEquips()
		{
			ToMenu();
			SaveWeapons(0, 1, 4);
			EnterLevel();
			Do("click Weapon");
			Assert.Equal(0, Time.timeScale);
			// The menu entries' headers must match Strings.WeaponNames in order. The
			// "PISTOL/Select" click path reaches the Select child of the entry named PISTOL.
			Assert.Equal(Strings.WeaponNames, Get("WeaponMenuList").transform.Cast<Transform>().Select(e => e.Find("Header").GetComponent<Text>().text));
			Do("click PISTOL/Select");
			Assert.Equal(1, Control.m_weapon.GetWeaponId());
			Assert.Equal(1, Time.timeScale);
			// Escape closes the reopened weapon menu and gives back normal time.
			Do("click Weapon", "key Escape");
			Assert.False(Active("WeaponUI"));
			Assert.Equal(1, Time.timeScale);
		}

		[Fact]
		public void CoinsAndTheSpawnerGiveCoinsScoreAndSound()
		{
			ToLevel();
			// At level start the spawner must have made five coins and then be gone. Find matches
			// whole names only, so "Coin" names the level's own coin, not the clones.
			Assert.Equal(5, StandIn.Live().Count(go => go.name == "Coin(Clone)"));
			Assert.Null(Get("CoinSpawner"));
			Do("contact Player Coin");
			Assert.Equal(1, Control.GetCoins());
			Assert.Equal(5, Control.GetCurrentScore());
			Assert.Contains("sound sounds/collect", StandIn.Played);
			Assert.Null(Get("Coin"));
		}

		[Fact]
		public void AFastHitBreaksTheGiftBoxAndThrowsItsGiftAhead()
		{
			ToLevel();
			// A hit at speed 5 must not break the box, but one at 12 does. It is expected to give
			// 50 points and to throw the gift to x 17. After 1.1 s both the box and its explosion
			// must be gone.
			Do("velocity Player 5 0", "contact Player GiftBox", "part Player GiftBox");
			Assert.True(Active("GiftBox"));
			Do("velocity Player 12 0", "contact Player GiftBox");
			Assert.False(Active("GiftBox"));
			Assert.Equal(50, Control.GetCurrentScore());
			Assert.Equal(17, Get("GiftHealth(Clone)").transform.position.x);
			Assert.Contains("sound sounds/break", StandIn.Played);
			Do("run 1.1");
			Assert.Null(Get("GiftBox"));
			Assert.Null(Get("Explosion(Clone)"));
		}

		[Fact]
		public void GiftItemsGiveHealthUpToAHundredRewardCoinsAndALife()
		{
			ToLevel();
			// Health goes from 90 back up to 100 with nothing over 100, coins reach 500, and lives
			// go from 2 to 3. The three gifts give 75 points together.
			Control.DecreaseHealth(10);
			Do("contact Player GiftHealth", "contact Player GiftCoins", "contact Player GiftLife");
			Assert.Equal(100, Control.GetHealth());
			Assert.Equal(500, Control.GetCoins());
			Assert.Equal(3, Control.userLives);
			Assert.Equal(75, Control.GetCurrentScore());
		}

		[Fact]
		public void ShieldTakesHitsBeforeHealthAndHealthZeroOpensTheResurrectMenu()
		{
			ToLevel();
			// A 35 hit on a 20 shield empties and disables the shield but leaves health at 100, so
			// the 15 beyond the shield is not passed on. Then 100 - 35 = 65, and 65 - 80 stops at
			// 0, which opens the frozen resurrect menu with the death sound played last.
			Control.EnableShield(20);
			Control.DecreaseHealth(35);
			Assert.Equal(0, Control.shieldHealth);
			Assert.False(Control.shieldEnabled);
			Assert.Equal(100, Control.GetHealth());
			Control.DecreaseHealth(35);
			Assert.Equal(65, Control.GetHealth());
			Control.DecreaseHealth(80);
			Assert.Equal(0, Control.GetHealth());
			Assert.True(Active("ResurrectMenu"));
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("sound sounds/death", StandIn.Played.Last());
		}

		[Fact]
		public void SpikeHarmsOnlyWhileRedAndSawAxeAndBombHarm()
		{
			ToLevel();
			// The spike is expected to be harmless for the first 0.5 s and to turn red and harm by
			// 1 s.
			Do("contact Player SpikeTile", "run 0.5");
			Assert.Equal(100, Control.GetHealth());
			Do("run 0.5");
			Assert.Equal(Color.red, Get("SpikeTile").GetComponent<SpriteRenderer>().color);
			Assert.True(Control.GetHealth() < 100);
			Do("part Player SpikeTile");
			float health = Control.GetHealth();
			// Expected damage: the saw takes 2, the axe 4 more (6 in total) and the bomb 30 more
			// (36). The bomb is gone 1.1 s later.
			Do("contact Player Saw", "part Player Saw");
			Assert.Equal(health - 2, Control.GetHealth());
			Do("contact Player Axe", "part Player Axe");
			Assert.Equal(health - 6, Control.GetHealth());
			Do("contact Player Bomb");
			Assert.Equal(health - 36, Control.GetHealth());
			Assert.NotNull(Get("Explosion(Clone)"));
			Assert.Contains("sound sounds/explosion", StandIn.Played);
			Do("run 1.1");
			Assert.Null(Get("Bomb"));
		}

		[Fact]
		public void SawMovesAndReversesAtATileCollider()
		{
			ToLevel();
			Do("run 0.2");
			float y = Get("Saw").transform.position.y;
			Assert.True(y > 0);
			// The saw is expected to rise at first and to head down after touching SawStopTop.
			Do("contact Saw SawStopTop", "run 0.2");
			Assert.True(Get("Saw").transform.position.y < y);
		}

		[Fact]
		public void MagicTileHidesAndShowsOnItsTimers()
		{
			ToLevel();
			// The tile is expected to be hidden at 2.1 s and shown again at 4.1 s.
			Do("run 2.1");
			Assert.False(Active("MagicTile"));
			Do("run 2");
			Assert.True(Active("MagicTile"));
		}

		[Fact]
		public void MineReleasesTheWeightTileWhoseFallKillsAndFallingOffKills()
		{
			ToLevel();
			// Top is harmless before the mine releases it. After the mine, its gravityScale is 1
			// and touching it opens the resurrect menu. After a resurrect, entering ExitZone, the
			// fall-off zone, opens the menu again.
			Do("contact Player Top");
			Assert.False(Active("ResurrectMenu"));
			Do("part Player Top", "contact Player MineTile");
			Assert.Equal(1, Body("Top").gravityScale);
			Do("contact Player Top");
			Assert.True(Active("ResurrectMenu"));
			Do("click Resurrect", "contact Player ExitZone");
			Assert.True(Active("ResurrectMenu"));
		}

		[Fact]
		public void ShooterFiresWithinItsRadiusAndItsBulletsHarmThePlayer()
		{
			ToLevel();
			// The player is out of range during the first 1.5 s, so no enemy bullet is expected.
			// At x 75 a bullet is expected within 2.5 s, flying left at 19.
			Do("run 1.5");
			Assert.Null(Get("EnemyBullet(Clone)"));
			Do("put Player 75 0", "run 2.5");
			GameObject bullet = Get("EnemyBullet(Clone)");
			Assert.Equal(new Vector2(-19, 0), bullet.GetComponent<Rigidbody2D>().velocity);
			// The bullet must pass through the Knight and survive. On the player it takes 25
			// health, leaving 75.
			Do("contact EnemyBullet(Clone) Knight");
			Assert.NotNull(Get("EnemyBullet(Clone)"));
			Do("contact Player EnemyBullet(Clone)");
			Assert.Equal(75, Control.GetHealth());
			// With the player at x 85, past the shooter, the shooter is expected to face the other
			// way, with x scale -1.
			Do("put Player 85 0", "run 0.1");
			Assert.Equal(-1, Get("Shooter").transform.localScale.x);
		}

		[Fact]
		public void KnightApproachesAttacksAndDiesToBulletsWithItsScore()
		{
			ToLevel();
			// The Knight must head left toward a player at x 85. After 1.1 s of contact, the
			// player should have lost 10 health.
			Do("contact Knight Platform", "put Player 85 0", "run 0.3");
			Assert.True(Body("Knight").velocity.x < 0);
			Do("contact Player Knight", "run 1.1");
			Assert.Equal(90, Control.GetHealth());
			// Six red or green rectangles are expected in the last frame's OnGUI draws.
			Assert.Equal(6, StandIn.Drawn.Count(d => d.StartsWith("red ") || d.StartsWith("green ")));
			Do("part Player Knight", "contact Player GunPickup");
			// Four pistol hits are expected to kill the Knight, with 200 points.
			for (int shot = 0; shot < 4; shot++)
				Do("click Fire", "contact Bullet_Pistol(Clone) Knight");
			Assert.Null(Get("Knight"));
			Assert.Equal(200, Control.GetCurrentScore());
			Assert.Contains("sound sounds/knight_death", StandIn.Played);
		}

		[Fact]
		public void DragonLosesHealthToFastHitsAndDiesWithItsScore()
		{
			ToLevel();
			Do("contact Dragon Platform", "put Player 95 0", "run 0.3");
			Assert.True(Body("Dragon").velocity.x < 0);
			Do("contact Player Dragon", "part Player Dragon");
			// Three hits at speed 12 are expected to kill the Dragon for 400 points, with the
			// Dragon still present before each hit.
			for (int hit = 0; hit < 3; hit++)
			{
				Assert.NotNull(Get("Dragon"));
				Do("velocity Player 12 0", "contact Player Dragon", "part Player Dragon");
			}
			Assert.Null(Get("Dragon"));
			Assert.Contains("sound sounds/knight_death", StandIn.Played);
			Assert.Equal(400, Control.GetCurrentScore());
		}

		[Fact]
		public void PlayerBulletsScoreOnEnemiesAndAGrenadeClearsItsSpan()
		{
			ToLevel();
			// A pistol bullet on the Shooter is expected to give 1000 points and be removed. The
			// grenade touching the platform then removes the Obstacle and itself and adds another
			// 1000, reaching 2000.
			Do("put Player 78 0", "contact Player GunPickup", "click Fire");
			Do("contact Bullet_Pistol(Clone) Shooter");
			Assert.Equal(1000, Control.GetCurrentScore());
			Assert.Null(Get("Bullet_Pistol(Clone)"));
			Do("contact Grenade Platform");
			Assert.Null(Get("Obstacle"));
			Assert.Null(Get("Grenade"));
			Assert.Equal(2000, Control.GetCurrentScore());
		}

		[Fact]
		public void CheckpointIsSavedOnceAndResurrectCostsALifeElseOpensTheLivesShop()
		{
			ToLevel();
			Do("contact Player Checkpoint2");
			Assert.Equal(Strings.STR_SAVE, Text("PopupMessage"));
			Assert.Contains("sound sounds/powerup", StandIn.Played);
			StandIn.Played.Clear();
			// A second touch of the same checkpoint must play nothing, and the save popup must be
			// hidden after 0.6 s.
			Do("part Player Checkpoint2", "contact Player Checkpoint2", "run 0.6");
			Assert.Empty(StandIn.Played);
			Assert.False(Active("PopupMessage"));
			// The player starts with two lives. Each resurrect here costs one (2 to 1, then 1 to
			// 0), gives back 100 health and a running game, and puts the player at x 25, where
			// Checkpoint2 was saved.
			for (int lives = 1; lives >= 0; lives--)
			{
				Do("put Player 40 0", "contact Player ExitZone", "click Resurrect", "part Player ExitZone");
				Assert.Equal(lives, Control.userLives);
				Assert.Equal(100, Control.GetHealth());
				Assert.Equal(25, Get("Player").transform.position.x);
				Assert.Equal(1, Time.timeScale);
			}
			// With no lives left, Resurrect opens the shop on its lives page instead. Closing it
			// and choosing Exit shows the failed menu.
			Do("contact Player ExitZone", "click Resurrect");
			Assert.Equal("LIVES", Text("ShopMenu/Header"));
			Do("click ShopClose", "click Exit");
			Assert.Equal("Level 1 failed", Text("LevelFailedMenu/Panel/Header"));
		}

		[Fact]
		public void ReachingTheExitDoorCompletesTheLevel()
		{
			ToLevel();
			// The coin gives 5 points, and touching by the Obstacle alone must not finish the
			// level. The final score of 5005 is therefore 5 plus 5000 for completing the level,
			// which is expected to earn one star and a 219-byte save file.
			Do("contact Player Coin", "contact Obstacle ExitDoor", "contact Player ExitDoor");
			Assert.Equal("Level 1 completed", Text("LevelSuccessMenu/Panel/Header"));
			Assert.Equal("Score : 5005", Text("LevelSuccessMenu/Panel/Score"));
			Assert.Equal("High Score : 5005", Text("LevelSuccessMenu/Panel/Highscore"));
			Assert.True(Active("Star1"));
			Assert.False(Active("Star2"));
			Assert.Equal(1, BinaryStorage._storage.completedLevel);
			Assert.Equal(219, new FileInfo(Path.Combine(DataPath, "savetheprincess_gamedata_1.dat")).Length);
			Assert.Contains("sound sounds/success", StandIn.Played);
			Do("click Share");
			// The shared post is the challenge text with its '%' replaced by the level number 1,
			// followed by the play link.
			Assert.Equal(Strings.GetReplacedString(Strings.STR_CHALLENGE, "1", '%') + " " + Strings.STR_PLAYLINK, FB.Posts.Single());
			// Next only sets a pending load, which a Step carries out, so one frame is run before
			// the scene is checked.
			Do("click Next", "run 0.02");
			Assert.Equal("Level2", StandIn.SceneName);
		}

		[Fact]
		public void StarsAreCappedAtThreeAndStoredStarsAndHighScoreOnlyRise()
		{
			ToLevel();
			// 20000 plus the 5000 completion bonus gives 25000 and three stars, the cap. A replay
			// worth only 5000 earns one star, while the stored stars stay at 3 and the high score
			// stays at 25000.
			Control.AddScore(20000);
			Do("contact Player ExitDoor");
			Assert.Equal(3, BinaryStorage._storage.Stars[0]);
			Assert.True(Active("Star3"));
			Do("click Restart", "click Start", "contact Player ExitDoor");
			Assert.Equal(1, Control.m_level.StarsEarned);
			Assert.Equal(3, BinaryStorage._storage.Stars[0]);
			Assert.Equal(25000, Control.GetHighScore());
			Do("click Replay", "run 0.02");
			Assert.Equal("Level1", StandIn.SceneName);
		}

		[Fact]
		public void NextAfterTheLastLevelShowsTheGameCompletion()
		{
			ToMenu();
			// A completed level of 17 is set so that Level18 can be chosen on the map. Next after
			// this last level is expected to stay in Level18, show the completion text and store
			// 18.
			BinaryStorage._storage.completedLevel = 17;
			EnterLevel(18);
			Do("contact Player ExitDoor", "click Next");
			Assert.Equal("Level18", StandIn.SceneName);
			Assert.Equal(Strings.STR_GAMECOMPLETE, Text("InfoText"));
			Assert.Equal(18, BinaryStorage._storage.completedLevel);
		}

		[Fact]
		public void EscapeOrThePauseButtonPausesAndSavesAndAppPauseOnlyInFreePlay()
		{
			ToMenu();
			// An app pause while the objective panel is open must not open the pause menu.
			Do("click Play", "click Continue", "run 0.1", "tap Level1", "run 0.1", "pause");
			Assert.False(Active("PauseMenu"));
			Do("click Start", "key Escape");
			Assert.True(Active("PauseMenu"));
			Assert.Equal(0, Time.timeScale);
			// Pausing with Escape during play is expected to freeze time and write the save file.
			Assert.True(File.Exists(Path.Combine(DataPath, "savetheprincess_gamedata_1.dat")));
			Do("key Escape");
			Assert.False(Active("PauseMenu"));
			Assert.Equal(1, Time.timeScale);
			// After the pause button and Resume, an app pause during free play must open the pause
			// menu.
			Do("click Pause", "click Resume", "pause");
			Assert.True(Active("PauseMenu"));
		}
	}
}
