/*
 * Builds each of the game's scenes as objects, components and button wiring, and registers these
 * builders with StandIn under the scene names from Scene, with level scenes named SCENE_LEVEL plus
 * their number. Register has to run before any scene loads. It first hands RegisterResources to
 * StandIn.Build, which fills StandIn.Assets with the bullet prefabs and the level-success
 * particle. Inspector values are written through Set, which finds fields by name with reflection,
 * so each name has to match a field declared on the component or one of its base classes. Each
 * Level build also refills Holds with the movement buttons' press and release actions, which
 * Session calls by name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Jaltetec.Game;
using Jaltetec.Soomla;
using Sh.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// Builds the game's scenes in code, as their scene files would hold them: the objects, the
	/// fields the inspector would set and the buttons wired to the scripts' methods.
	/// </summary>
	public static class Scenes
	{
		/// <summary>
		/// The platform, the magic tile, the mine tile and the moving tile are put on this layer.
		/// The player's m_WhatIsGround mask is built from it as 1 &lt;&lt; 8 = 256, the bit for
		/// this layer alone.
		/// </summary>
		public const int GroundLayer = 8;

		/// <summary>The hold buttons of the current level: press and release.</summary>
		public static readonly Dictionary<string, UnityAction[]> Holds = new Dictionary<string, UnityAction[]>();

		/// <summary>
		/// Session's constructor calls this before StandIn.LoadScene, so every scene name is
		/// registered before the first load.
		/// </summary>
		public static void Register()
		{
			StandIn.Build(RegisterResources);
			StandIn.RegisterScene(Scene.SCENE_SPLASH, Splash);
			StandIn.RegisterScene(Scene.SCENE_LOADING, Loading);
			StandIn.RegisterScene(Scene.SCENE_MENU, Menu);
			StandIn.RegisterScene(Scene.SCENE_MAP, Map);
			for (int n = 1; n <= GameConstants.TOTAL_LEVELS; n++)
			{
				// The loop variable is copied because a C# for variable is shared by every lambda
				// that captures it. Without the copy, every level scene would build
				// Level(TOTAL_LEVELS + 1), the value n has once the loop ends.
				int number = n;
				// Scene names run from SCENE_LEVEL + 1 to SCENE_LEVEL + TOTAL_LEVELS. Level turns
				// the number into a zero-based LevelNumber, so scene 1 is index 0.
				StandIn.RegisterScene(Scene.SCENE_LEVEL + n, () => Level(number));
			}
		}

		static void RegisterResources()
		{
			// These two arrays are read in step with Strings.BulletPrefabs by index. Each holds
			// five values, so BulletPrefabs can list at most five paths before speeds[i] throws.
			float[] speeds = { 15, 19, 22, 25, 20 };
			float[] damages = { 20, 25, 30, 50, 40 };
			for (int i = 0; i < Strings.BulletPrefabs.Length; i++)
			{
				string path = Strings.BulletPrefabs[i];
				// The prefab takes its name from the text after the last '/' of its path, so "a/b"
				// gives "b". A path with no slash gives LastIndexOf -1, and the whole path becomes
				// the name.
				StandIn.Assets[path] = BulletPrefab(path.Substring(path.LastIndexOf('/') + 1), speeds[i], damages[i]);
			}
			StandIn.Assets[Strings.ParticleRes[GameConstants.PARTICLE_LEVEL_SUCCESS]] = StandIn.MakeAsset(Obj("Success"));
		}

		/// <summary>
		/// Bullets are 0.5 by 0.2 trigger boxes with the bullet tag. Their body has gravity scale
		/// 0, so Unity's gravity does not pull them down. The enemy's own bullet in LevelObjects is
		/// built here too, with its own speed and damage.
		/// </summary>
		static GameObject BulletPrefab(string name, float speed, float damage)
		{
			GameObject bullet = Thing(name, 0, 0, 0.5f, 0.2f, true, Scene.TAG_BULLET);
			Body(bullet, 0);
			Add<Bullet>(bullet, "BulletSpeed", speed, "HealthDamage", damage);
			return StandIn.MakeAsset(bullet);
		}

		#region Helpers
		/// <summary>
		/// Parenting uses worldPositionStays false, and the position is set afterwards as
		/// localPosition, so x and y are relative to the parent when there is one. An object
		/// created with active false stays hidden until a script turns it on.
		/// </summary>
		static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y);
			go.SetActive(active);
			return go;
		}

		/// <summary>
		/// Sets fields by name, private ones too, as the inspector does.
		/// </summary>
		static void Set(object target, params object[] fields)
		{
			// Fields come in name/value pairs, so fields[i] is a name and fields[i + 1] is its
			// value.
			for (int i = 0; i < fields.Length; i += 2)
			{
				FieldInfo field = null;
				// The search climbs through base types because GetField with these flags does not
				// return private fields declared on a base class.
				for (Type t = target.GetType(); field == null; t = t.BaseType)
					field = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				object value = fields[i + 1];
				// Boxed numbers are converted to the field's own primitive type because
				// FieldInfo.SetValue does not widen them. For example, "HealthDamage", 1 passes an
				// int that ChangeType turns into the field's type. Enums, LayerMask and object
				// references are not primitive, so they are stored as given.
				if (field.FieldType.IsPrimitive)
					value = Convert.ChangeType(value, field.FieldType);
				field.SetValue(target, value);
			}
		}

		/// <summary>
		/// The component is added first and its fields are written afterwards. It is returned so
		/// the caller can keep wiring it.
		/// </summary>
		static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
		{
			T component = go.AddComponent<T>();
			Set(component, fields);
			return component;
		}

		/// <summary>
		/// The label lives on its own child object, which is what Session's Show prints as
		/// "parent/name: text".
		/// </summary>
		static Text Label(string name, GameObject parent, string text = "")
		{
			Text label = Obj(name, parent).AddComponent<Text>();
			label.text = text;
			return label;
		}

		/// <summary>
		/// Show prints sizeDelta.x of the images named Health and Shield as their bar values, so
		/// the 200 passed for those two is their width when the level is built.
		/// </summary>
		static Image Picture(string name, GameObject parent, float width = 0)
		{
			GameObject go = Obj(name, parent);
			((RectTransform)go.transform).sizeDelta = new Vector2(width, 20);
			return go.AddComponent<Image>();
		}

		/// <summary>
		/// A button built without onClick does nothing when clicked. The shop, weapon and prompt
		/// entries below leave theirs for their scripts to wire.
		/// </summary>
		static Button Btn(string name, GameObject parent, UnityAction onClick = null)
		{
			Button button = Obj(name, parent).AddComponent<Button>();
			if (onClick != null)
				button.onClick.AddListener(onClick);
			return button;
		}

		/// <summary>
		/// The button gets no click listener. Its actions are stored under its name instead, with
		/// press at index 0 and release at index 1, for Session's "press NAME" and "release NAME"
		/// commands. A second Hold with the same name replaces the first.
		/// </summary>
		static void Hold(string name, GameObject parent, UnityAction press, UnityAction release)
		{
			Btn(name, parent);
			Holds[name] = new[] { press, release };
		}

		/// <summary>
		/// A level object: a sprite with a box collider.
		/// </summary>
		static GameObject Thing(string name, float x, float y, float width, float height, bool trigger, string tag = "Untagged", GameObject parent = null)
		{
			// Besides the tag and optional parent, each level object gets a SpriteRenderer and a
			// box collider of the given size. trigger decides whether that collider blocks or only
			// reports overlaps.
			GameObject go = Obj(name, parent, x, y);
			go.tag = tag;
			go.AddComponent<SpriteRenderer>();
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.isTrigger = trigger;
			return go;
		}

		/// <summary>
		/// gravity is the body's gravityScale, where 0 means no pull at all.
		/// </summary>
		static Rigidbody2D Body(GameObject go, float gravity)
		{
			Rigidbody2D body = go.AddComponent<Rigidbody2D>();
			body.gravityScale = gravity;
			return body;
		}

		static Sprite Art(string name, float width = 1, float height = 1)
		{
			// The bounds are centred on the origin, so a 60 by 20 sprite spans x -30 to 30 and y
			// -10 to 10.
			return new Sprite { name = name, bounds = new Bounds(Vector3.zero, new Vector3(width, height)) };
		}

		static Camera MainCamera()
		{
			GameObject go = Obj("Main Camera");
			// Unity's Camera.main returns the camera tagged MainCamera, and Session's tap command
			// uses Camera.main to turn world positions into screen points.
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}
		#endregion

		/// <summary>
		/// The first scene creates the long-lived service objects: storage, music and single-sound
		/// audio, ads, Facebook and billing. It then gives Splash the Loading object through its
		/// private field.
		/// </summary>
		static void Splash()
		{
			MainCamera();
			Obj("Storage").AddComponent<BinaryStorage>();
			GameObject audio = Obj("Audio");
			audio.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
			audio.AddComponent<Audio>();
			GameObject sound = Obj("SingleSound");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<SingleSound>();
			Obj("AdmobAds").AddComponent<AdmobAds>();
			Add<FBSocial>(Obj("FBSocial"), "PingAddress", "127.0.0.1");
			Obj("Billing").AddComponent<JaltetecBilling>();
			GameObject canvas = Obj("Canvas");
			Label("Logo", canvas, Strings.STR_TITLE);
			GameObject loading = Obj("Loading", canvas);
			Label("Text", loading, "Loading...");
			// The Splash script receives the "Loading" child of the canvas, which holds the
			// "Loading..." text.
			Add<Splash>(Obj("Splash"), "Loading", loading);
		}

		static void Loading()
		{
			MainCamera();
			Label("Text", Obj("Canvas"), "Loading...");
			Obj("Loading").AddComponent<Loading>();
		}

		static void Menu()
		{
			MainCamera();
			GameObject canvas = Obj("Canvas");
			// The menu buttons pass indexes 0, 1 and 2 for Play, Settings and Share to
			// MenuControl.OnMenuItemClick.
			MenuControl menu = Obj("MenuControl").AddComponent<MenuControl>();
			GameObject princess = Obj("Princess", canvas);
			princess.AddComponent<Image>();
			GameObject main = Obj("MainMenu", canvas);
			Label("Title", main, Strings.STR_TITLE);
			Btn("Play", main, () => menu.OnMenuItemClick(0));
			Btn("Settings", main, () => menu.OnMenuItemClick(1));
			Btn("Share", main, () => menu.OnMenuItemClick(2));
			GameObject settings = Obj("SettingsMenu", canvas);
			Label("Header", settings, "SETTINGS");
			GameObject rows = Obj("SettingsList", settings);
			Btn("Close", settings, menu.HideSettingsMenu);
			GameObject entry = Obj("SettingsEntry");
			entry.AddComponent<Button>();
			Label("Text", entry);
			// The settings row becomes an asset that UISettings receives as its entry template,
			// together with SettingsList as the parent for its rows.
			menu._uiSettings = Add<UISettings>(settings, "SettingsEntry", StandIn.MakeAsset(entry), "SettingsScrollView", rows);
			GameObject info = Obj("InfoMenu", canvas);
			Text infoText = Label("InfoText", info);
			Btn("Continue", info, menu.ShowMap);
			// These fields are written by name through Set, private ones included, after all their
			// target objects exist.
			Set(menu, "Princess", princess, "MainMenu", main, "SettingsMenu", settings, "InfoMenu", info, "InfoText", infoText);
		}

		static void Map()
		{
			MainCamera();
			// The map is a 60 by 20 solid box, and the level nodes sit inside it as its children.
			GameObject mapObject = Thing("Map", 0, 0, 60, 20, false);
			mapObject.GetComponent<SpriteRenderer>().sprite = Art("map", 60, 20);
			Map map = Add<Map>(mapObject, "MoveSpeed", 0.01f);
			map.PlayerAvatar = Obj("Avatar", mapObject);
			map.PlayerAvatar.AddComponent<SpriteRenderer>();
			Sprite normal = Art("level"), selected = Art("level_selected"), completed = Art("level_completed");
			for (int i = 0; i < GameConstants.TOTAL_LEVELS; i++)
			{
				// Nodes are laid out from left to right at x = -25.5 + 3i and alternate between y
				// -3 and 3. Level1 sits at (-25.5, -3) and Level2 at (-22.5, 3). LevelToLoad is
				// the zero-based i.
				GameObject node = Thing("Level" + (i + 1), -25.5f + 3 * i, i % 2 == 0 ? -3 : 3, 1.5f, 1.5f, false, Scene.TAG_LEVEL, mapObject);
				GameObject number = Obj("LevelNum", node);
				number.AddComponent<TextMesh>();
				number.AddComponent<MeshRenderer>();
				Add<MapLevel>(node, "LevelToLoad", i, "n_Sprite", normal, "s_Sprite", selected, "c_Sprite", completed, "LevelNum", number);
				// Show looks up the children named Star_1 to Star_3 and lock by name, so these
				// names have to stay. All three stars start inactive.
				Obj("Stars_default", node);
				for (int s = 1; s <= 3; s++)
					Obj("Star_" + s, node, 0, 0, false);
				Obj("lock", node);
			}
			Btn("Menu", Obj("Canvas"), map.GotoMenu);
		}

		static void Level(int n)
		{
			// Holds is cleared first so its entries only ever point at the PlayerUserControl of
			// the level being built.
			Holds.Clear();
			Camera camera = MainCamera();
			GameObject canvas = Obj("Canvas");
			GameObject background = Obj("Background");
			background.AddComponent<MeshRenderer>();
			background.AddComponent<BGCamera>();
			// The platform is centred at x 60 with a width of 200, so it runs from x -40 to 160
			// and covers every object up to the exit door at 120.
			GameObject ground = Thing("Platform", 60, -1.5f, 200, 1, false, Scene.TAG_PLATFORM);
			ground.layer = GroundLayer;

			// The player and the level's scripts.
			GameObject player = Thing("Player", 0, 0, 1, 2, false, Scene.TAG_PLAYER);
			// The player's body has gravity scale 3. GroundCheck sits at y -1, the bottom edge of
			// the player's 2-unit-high box, and ShootPoint is one unit to its right.
			Body(player, 3);
			player.AddComponent<Animator>();
			Obj("GroundCheck", player, 0, -1);
			Obj("ShootPoint", player, 1, 0);
			Obj("Shield", player);
			GameObject checkpoint1 = Thing("Checkpoint1", 0, 0, 1, 2, true);
			GameObject checkpoint2 = Thing("Checkpoint2", 25, 0, 1, 2, true);
			Add<Checkpoint>(checkpoint1, "pointId", 0);
			Add<Checkpoint>(checkpoint2, "pointId", 1);
			// The checkpoints are passed in pointId order, 0 at x 0 and 1 at x 25.
			Add<PlayerCharacter2D>(player, "maxSpeed", 10, "jumpForce", 400, "m_WhatIsGround", (LayerMask)(1 << GroundLayer),
				"MainCamera", camera.transform, "CamDistance", 4, "checkpoints", new[] { checkpoint1.transform, checkpoint2.transform });
			PlayerUserControl user = player.AddComponent<PlayerUserControl>();

			GameObject logic = Obj("GameControl");
			// LevelNumber is zero-based, and the level's time grows with its number: level 3 gets
			// levelTime 15.
			Level level = Add<Level>(logic, "LevelNumber", n - 1, "levelData",
				new LevelData { levelType = LevelType.Level_Coins, levelTime = 5 * n, NumberOfObjects = 1, NumberOfCoins = 6 });
			GameUI ui = logic.AddComponent<GameUI>();
			Weapon weapon = logic.AddComponent<Weapon>();
			SHShop shop = logic.AddComponent<SHShop>();
			GameControl control = logic.AddComponent<GameControl>();
			control.m_level = level;
			control.m_gameUi = ui;
			control.m_weapon = weapon;
			ui._shShop = shop;

			// HUD
			GameObject hud = Obj("MainUI", canvas);
			ui.MainUI = hud;
			Label("PopupMessage", hud);
			ui.LevelText = Label("Level", hud);
			ui.ScoreText = Label("Score", hud);
			ui.CoinsText = Label("Coins", hud);
			ui.LivesText = Label("Lives", hud);
			ui.HealthImage = Picture("Health", hud, 200);
			ui.ShieldImage = Picture("Shield", hud, 200);
			GameObject weaponPanel = Obj("WeaponPanel", hud);
			ui.WeaponPanel = weaponPanel.transform;
			ui.WeaponIcon = Picture("WeaponIcon", weaponPanel);
			ui.BulletsText = Label("BulletCount", weaponPanel);
			Btn("Pause", hud, control.PauseGame);
			Btn("Shop", hud, control.LaunchShopMenu);
			Btn("Weapon", hud, control.ShowWeaponMenu);
			Btn("Fire", hud, user.Fire);
			Btn("Jump", hud, user.JumpPlayer);
			Hold("Left", hud, user.MoveLeftDown, user.MoveLeftUp);
			Hold("Right", hud, user.MoveRightDown, user.MoveRightUp);
			Hold("Up", hud, user.MoveUpDown, user.MoveUpUp);
			Hold("Down", hud, user.MoveDownDown, user.MoveDownUp);

			// Menus
			ui.ObjectiveUI = Obj("ObjectiveUI", canvas);
			GameObject panel = Obj("Panel", ui.ObjectiveUI);
			Label("Header", panel);
			Label("Description", panel);
			Label("Score", panel);
			Btn("Start", ui.ObjectiveUI, control.HideObjective);
			ui.PauseMenu = Obj("PauseMenu", canvas);
			Label("Header", ui.PauseMenu, "PAUSED");
			Btn("Resume", ui.PauseMenu, control.ResumeGame);
			GameEndButtons(ui.PauseMenu, control);
			ui.LevelFailedMenu = Obj("LevelFailedMenu", canvas);
			Label("Header", Obj("Panel", ui.LevelFailedMenu));
			GameEndButtons(ui.LevelFailedMenu, control);
			ui.LevelSuccessMenu = Obj("LevelSuccessMenu", canvas);
			panel = Obj("Panel", ui.LevelSuccessMenu);
			Label("Header", panel);
			Label("Score", panel);
			Label("Highscore", panel);
			GameObject earned = Obj("Earned", Obj("Stars", panel));
			for (int s = 1; s <= 3; s++)
				Obj("Star" + s, earned, 0, 0, false);
			Btn("Next", ui.LevelSuccessMenu, control.LoadNextLevel);
			Btn("Replay", ui.LevelSuccessMenu, control.ReplayGame);
			Btn("Share", ui.LevelSuccessMenu, control.ShareOnFacebook);
			GameEndButtons(ui.LevelSuccessMenu, control);
			ui.ResurrectMenu = Obj("ResurrectMenu", canvas);
			ui.ReqLivesText = Label("ReqLives", ui.ResurrectMenu);
			Btn("Resurrect", ui.ResurrectMenu, control.CheckAndResurrect);
			Btn("Exit", ui.ResurrectMenu, control.ExitGame);
			// Only the last level gets the game-complete menu and the isFinalLevel flag.
			if (n == GameConstants.TOTAL_LEVELS)
			{
				ui.isFinalLevel = true;
				ui.GamecompleteMenu = Obj("GamecompleteMenu", canvas);
				ui.InfoText = Label("InfoText", ui.GamecompleteMenu);
				Btn("Main menu", ui.GamecompleteMenu, control.ShowMainMenu);
			}

			// Entries copied into the shop and the weapon menu.
			GameObject shopEntry = Obj("ShopEntry");
			shopEntry.AddComponent<Button>();
			Label("Quantity", shopEntry);
			Picture("Icon", shopEntry);
			GameObject priceBg = Obj("PriceBg", shopEntry);
			Picture("Icon", priceBg);
			Label("Price", priceBg);
			GameObject locked = Obj("WeaponLockedEntry");
			Label("Header", locked);
			Picture("Icon", locked);
			panel = Obj("Panel", locked);
			Label("Price", Obj("PricePanel", panel));
			Btn("Unlock", panel);
			GameObject unlocked = Obj("WeaponUnlockedEntry");
			Label("Header", unlocked);
			Picture("Icon", unlocked);
			panel = Obj("Panel", unlocked);
			GameObject bullets = Obj("Bullets", panel);
			Label("BCount", bullets);
			Picture("Icon", bullets);
			Label("Message", panel);
			Btn("Buy", panel);
			Btn("Select", panel);
			// The same objects passed to MakeAsset here are the ones handed to SHShop and Weapon
			// below as their entry templates.
			foreach (GameObject template in new[] { shopEntry, locked, unlocked })
				StandIn.MakeAsset(template);

			// Shop
			GameObject shopMenu = Obj("ShopMenu", canvas);
			Text shopHeader = Label("Header", shopMenu);
			GameObject stats = Obj("StatsPanel", shopMenu);
			foreach (string stat in new[] { "Coins", "Lives", "Shield" })
				Label("Count", Obj(stat, stats));
			GameObject shopList = Obj("ShopList", Obj("ShopView", shopMenu));
			GameObject weaponList = Obj("WeaponList", Obj("WeaponView", shopMenu));
			Btn("ShopNext", shopMenu, shop.NextShopItems);
			Btn("ShopPrevious", shopMenu, shop.PreviousShopItems);
			Btn("ShopClose", shopMenu, shop.HideShop);
			shop.PurchaseStatus = Obj("PurchaseStatus", canvas);
			GameObject bg = Obj("BG", shop.PurchaseStatus);
			Label("Message", bg);
			Btn("OK", bg, shop.HideAlert);
			shop.PurchasePromptScreen = Obj("PurchasePrompt", canvas);
			bg = Obj("BG", shop.PurchasePromptScreen);
			Label("Header", bg);
			Label("Message", bg);
			Btn("Close", bg);
			panel = Obj("Panel", bg);
			Btn("Yes", panel);
			Btn("No", panel);
			// One icon is made for each of the ShopConstants.SHOPCOUNT shop items, named "shop/"
			// plus the matching header, so ShopHeaders needs at least that many entries.
			Sprite[] icons = new Sprite[ShopConstants.SHOPCOUNT];
			for (int i = 0; i < icons.Length; i++)
				icons[i] = Art("shop/" + ShopConstants.ShopHeaders[i]);
			Set(shop, "ShopHeader", shopHeader, "ShopMenu", shopMenu, "ShopEntry", shopEntry, "ShopScrollview", shopList, "WeaponScrollview", weaponList,
				"WeaponLockedEntry", locked, "WeaponUnlockedEntry", unlocked, "ShopIcons", icons);

			// Weapon menu
			weapon.WeaponUI = Obj("WeaponUI", canvas);
			Label("Header", Obj("Panel", weapon.WeaponUI));
			weapon.WeaponScrollview = Obj("WeaponMenuList", weapon.WeaponUI);
			weapon.WeaponLockedEntry = locked;
			weapon.WeaponUnlockedEntry = unlocked;

			LevelObjects();
		}

		static void GameEndButtons(GameObject menu, GameControl control)
		{
			Btn("Restart", menu, control.RestartGame);
			Btn("Map", menu, control.ShowMap);
			Btn("Main menu", menu, control.ShowMainMenu);
		}

		/// <summary>
		/// One of each level object, along the platform from the start to the exit door.
		/// </summary>
		static void LevelObjects()
		{
			// A single explosion asset is shared by the gift box, the bomb and the grenade.
			GameObject explosion = StandIn.MakeAsset(Obj("Explosion"));
			// This coin at x 3 stays in the scene, while the coin passed as CoinPrefab below is
			// built at x 0 and turned into an asset.
			CoinObject(3);
			GameObject spawner = Obj("CoinSpawner", null, 8, 1);
			for (int i = 0; i < Strings.CoinSpawnNames.Length; i++)
				Obj(Strings.CoinSpawnNames[i], spawner, i, 0);
			Add<CoinSpawns>(spawner, "CoinPrefab", StandIn.MakeAsset(CoinObject(0)));

			// These three gifts become prefabs for the gift box. The three Gift calls after it
			// place real gifts in the scene at x 17, 18 and 19.
			GameObject[] gifts = { Gift("GiftLife", Scene.TAG_GIFTLIFES, 0), Gift("GiftHealth", Scene.TAG_GIFTHEALTH, 0), Gift("GiftCoins", Scene.TAG_GIFTCOINS, 0) };
			foreach (GameObject gift in gifts)
				StandIn.MakeAsset(gift);
			Add<GiftBox>(Thing("GiftBox", 15, 0, 1, 1, true), "explosion", explosion, "ExplosionYOffset", 0.5f, "destroyDelay", 1f,
				"itemIndex", GiftItemIndex.GIFT_HEALTH, "GiftPrefabs", gifts, "giftDistance", 2f);
			Gift("GiftLife", Scene.TAG_GIFTLIFES, 17);
			Gift("GiftHealth", Scene.TAG_GIFTHEALTH, 18);
			Gift("GiftCoins", Scene.TAG_GIFTCOINS, 19);
			Add<GunCollecter>(Thing("GunPickup", 21, 0, 1, 1, true), "gunType", GunType.GUN_PISTOL);

			// Hazards
			Add<SpikeTile>(Thing("SpikeTile", 28, -1, 2, 0.5f, false), "startDelay", 1, "colorChangeInterval", 2, "colorChangeDuration", 2, "healthDamage", 2);
			// The saw runs on the vertical line x 32 between two trigger stops, one at y 3 and one
			// at y -1.
			Add<SawControl>(Thing("Saw", 32, 0, 1, 1, true, "Saw"), "HealthDamage", 1, "canMove", true);
			Thing("SawStopTop", 32, 3, 1, 0.2f, true).AddComponent<TileCollider>();
			Thing("SawStopBottom", 32, -1, 1, 0.2f, true).AddComponent<TileCollider>();
			GameObject axe = Thing("Axe", 36, 1, 0.5f, 2, true);
			axe.AddComponent<Animator>();
			Add<Axe>(axe, "AntiClock", true);
			Add<AxeControl>(axe, "HealthDamage", 2);
			Add<Bomb>(Thing("Bomb", 40, -0.5f, 0.5f, 0.5f, true), "healthDamage", 30, "explosion", explosion, "ExplosionYOffset", 0.5f, "destroyDelay", 1);
			GameObject magic = Thing("MagicTile", 44, -1.5f, 2, 0.5f, false);
			magic.layer = GroundLayer;
			Add<MagicTile>(magic, "startDelay", 2, "disappearDilay", 3, "disappearDuration", 2);
			GameObject mine = Thing("MineTile", 48, -1.5f, 2, 0.5f, false);
			mine.layer = GroundLayer;
			// The weight, tagged WeightTile, is a child of the mine tile starting four units above
			// it, with a body of gravity scale 1.
			GameObject weight = Thing("Top", 0, 4, 2, 0.5f, false, "WeightTile", mine);
			Body(weight, 1);
			weight.AddComponent<WeightTile>();
			mine.AddComponent<MineTile>();
			// The moving tile starts at x 55 between trigger stops at 52 and 60.
			GameObject tile = Thing("MovingTile", 55, -1.5f, 3, 0.5f, false, "DynamicTile");
			tile.layer = GroundLayer;
			tile.AddComponent<TileMovement>();
			Thing("TileStopLeft", 52, -1.5f, 0.2f, 1, true).AddComponent<TileCollider>();
			Thing("TileStopRight", 60, -1.5f, 0.2f, 1, true).AddComponent<TileCollider>();
			Thing("Ladder", 65, 1, 1, 4, true).AddComponent<Ladder>();
			// This 200-wide trigger at y -8 lies below the platform at y -1.5.
			Thing("ExitZone", 60, -8, 200, 1, true).AddComponent<ExitZone>();

			// Enemies
			Texture red = new Texture2D(1, 1) { name = "red" }, green = new Texture2D(1, 1) { name = "green" };
			GameObject shooter = Thing("Shooter", 80, 0, 1, 2, true, Scene.TAG_ENEMY);
			shooter.AddComponent<Animator>().runtimeAnimatorController.animationClips = new[] { new AnimationClip { name = "Fire", length = 0.3f } };
			// The shooter's shoot point is on its left side, toward the player's start.
			Obj("BulletShootPoint", shooter, -1, 0);
			Add<Enemy>(shooter, "Health", 100, "BulletPrefab", BulletPrefab("EnemyBullet", 19, 25), "shootDelay", 2,
				"radius", 10, "RedTexture", red, "GreenTexture", green);
			GameObject knight = Thing("Knight", 90, 0, 1, 2, true, Scene.TAG_KNIGHT);
			Body(knight, 1);
			knight.AddComponent<Animator>();
			Add<KnightController>(knight, "Health", 100, "MaxSpeed", 3, "attackDelay", 1, "radius", 8, "PlayerHealthDamage", 10, "PlayerHitDamage", 50,
				"RedTexture", red, "GreenTexture", green);
			GameObject dragon = Thing("Dragon", 100, 0, 2, 2, true, Scene.TAG_DRAGON);
			Body(dragon, 1);
			dragon.AddComponent<Animator>();
			Add<DragonControl>(dragon, "Health", 150, "MaxSpeed", 4, "biteDelay", 1, "radius", 8, "HealthDamage", 15, "PlayerHitDamage", 50,
				"RedTexture", red, "GreenTexture", green);
			GameObject grenade = Thing("Grenade", 110, 0, 0.5f, 0.5f, true, Scene.TAG_GRENADE);
			Body(grenade, 1);
			Obj("GroundCheck", grenade, 0, -0.5f);
			// A mask of -1 has every bit set, so the grenade's ground check covers all layers, not
			// only GroundLayer.
			Add<Grenade>(grenade, "GrenadeSpeed", 5, "explosion", explosion, "k_GroundedRadius", 3, "m_WhatIsGround", (LayerMask)(-1));
			Thing("Obstacle", 111, -0.5f, 1, 1, false, Scene.TAG_OBSTACLE);
			// The exit door at x 120 is the last object along the platform.
			Thing("ExitDoor", 120, 0, 1, 2, false, Scene.TAG_EXIT).AddComponent<ExitDoor>();
		}

		static GameObject CoinObject(float x)
		{
			GameObject coin = Thing("Coin", x, 0, 0.5f, 0.5f, true, Scene.TAG_COIN);
			coin.AddComponent<Animator>();
			coin.AddComponent<Coin>();
			return coin;
		}

		static GameObject Gift(string name, string tag, float x)
		{
			GameObject gift = Thing(name, x, 0, 0.5f, 0.5f, true, tag);
			Add<GiftItem>(gift, "healthIncreament", 25, "coinsIncreament", 500);
			return gift;
		}
	}
}
