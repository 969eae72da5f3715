/*
 * Tests of start-up, the main menu, settings, sharing, scene loading and sound. The splash test
 * expects the menu between 2.9 and 3.1 seconds when the ping is answered. With an empty
 * PingAddress it expects the menu between 4.9 and 5.1 seconds, with no Facebook. Settings and the
 * first-play flag are checked across Start(), which begins a new session that still sees the files
 * and PlayerPrefs of the last one.
 */
using System.Collections.Generic;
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
	/// <summary>Start-up, the main menu, settings, sharing, loading and sound.</summary>
	public class MenuTests : GameTest
	{
		/// <summary>
		/// The settings file that BinaryStorage writes; StorageTests expects the same 42 bytes.
		/// </summary>
		string SettingsFile { get { return Path.Combine(DataPath, "savetheprincess_settings_1.dat"); } }

		static List<string> SettingsRows()
		{
			// Each child row of SettingsList gives the text of its Text child, in hierarchy order.
			return Get("SettingsList").transform.Cast<Transform>().Select(row => row.Find("Text").GetComponent<Text>().text).ToList();
		}

		[Fact]
		public void SplashShowsTheLogoThenPingsInitialisesFacebookAndOpensTheMenu()
		{
			Do("run 2.9");
			Assert.Equal("Splash", StandIn.SceneName);
			Assert.False(Active("Loading"));
			Do("run 0.2");
			Assert.Equal("Menu", StandIn.SceneName);
			Assert.True(FBSocial._fbSocial.IsFBInitialized());
			Assert.True(BinaryStorage._storage.soundEnabled && BinaryStorage._storage.musicEnabled);
			// A fresh start has sound and music on and all 18 star counts at zero.
			Assert.Equal(new short[18], BinaryStorage._storage.Stars);
			Assert.Contains("HandleInterstitialLoaded event received.", StandIn.Log);
		}

		[Fact]
		public void WithoutAnAnswerToThePingTheMenuOpensAfterTwoSecondsWithoutFacebook()
		{
			FBSocial._fbSocial.PingAddress = string.Empty;
			Do("run 4.9");
			Assert.Equal("Splash", StandIn.SceneName);
			Do("run 0.2");
			Assert.Equal("Menu", StandIn.SceneName);
			Assert.False(FBSocial._fbSocial.IsFBInitialized());
		}

		[Fact]
		public void FirstPlayShowsTheStoryWhoseButtonGoesToTheMapAndLaterPlaysGoStraightThere()
		{
			ToMenu();
			Assert.True(Active("Princess") && Active("MainMenu"));
			Assert.Contains("music music", StandIn.Played);
			Assert.Contains("HandleInterstitialOpened event received", StandIn.Log);
			Do("click Play");
			// The first Play opens the story; Escape closes it back to the main menu without
			// setting the flag.
			Assert.Equal(Strings.STR_THEME, Text("InfoText"));
			Do("key Escape");
			Assert.True(Active("MainMenu"));
			Assert.False(Active("InfoMenu"));
			Do("click Play", "click Continue");
			Assert.Equal("Loading", StandIn.SceneName);
			Do("run 0.02");
			Assert.Equal("Map", StandIn.SceneName);
			// Continue sets PlayerPrefs "Info" to 1. After Start() the story is skipped and Play
			// goes straight to the map.
			Assert.Equal(1, PlayerPrefs.GetInt("Info"));

			Start();
			ToMenu();
			Do("click Play", "run 0.02");
			Assert.Equal("Map", StandIn.SceneName);
		}

		[Fact]
		public void EscapeOnTheMenuSavesTheSettingsAndQuits()
		{
			ToMenu();
			Do("key Escape");
			Assert.True(Session.Ended);
			// Quitting from the menu writes the settings file, so its length shows the save
			// happened.
			Assert.Equal(42, new FileInfo(SettingsFile).Length);
		}

		[Fact]
		public void SettingsToggleMusicAndSoundAndAreReadBackAtTheNextStart()
		{
			ToMenu();
			Do("click Settings");
			Assert.Equal(new[] { "MUSIC : ON", "SOUND : ON", "ABOUT GAME" }, SettingsRows());
			Do("click MUSIC : ON", "click SOUND : ON");
			Assert.Equal(new[] { "MUSIC : OFF", "SOUND : OFF", "ABOUT GAME" }, SettingsRows());
			// Turning music off stops the shared music source.
			Assert.False(Get("Audio").GetComponent<AudioSource>().isPlaying);
			StandIn.Played.Clear();
			Do("click SOUND : OFF");
			// Turning sound back on plays exactly one hit sound, so the click is heard only once
			// sound is enabled.
			Assert.Equal(new[] { "sound sounds/hit" }, StandIn.Played);
			Do("key Escape");
			Assert.False(Active("SettingsMenu"));
			Do("click Settings", "click ABOUT GAME");
			Assert.True(Active("InfoMenu"));
			// The second Escape quits, and that saves the settings; the restart below reads them
			// back with music off and sound on.
			Do("key Escape", "key Escape");
			Assert.True(Session.Ended);

			Start();
			ToMenu();
			Assert.False(Sh.Generic.Audio._audio.IsMusicEnabled());
			Assert.True(Sh.Generic.Audio._audio.IsSoundEnabled());
			Do("click Settings");
			Assert.Equal(new[] { "MUSIC : OFF", "SOUND : ON", "ABOUT GAME" }, SettingsRows());
		}

		[Fact]
		public void ShareFromTheMenuLogsInAndPostsTheInvitation()
		{
			ToMenu();
			Do("click Share");
			Assert.True(FB.IsLoggedIn);
			// Share logs in and posts one invitation made of STR_TRYGAME, a space and
			// STR_PLAYLINK.
			Assert.Equal(new[] { Strings.STR_TRYGAME + " " + Strings.STR_PLAYLINK }, FB.Posts);
		}

		[Fact]
		public void ShareInitialisesFacebookIfNeededWithoutLoadingTheMenuAgain()
		{
			FBSocial._fbSocial.PingAddress = string.Empty;
			// At 5.1 seconds the unanswered ping has already opened the menu without Facebook.
			Do("run 5.1");
			MenuControl menu = MenuControl._menuControl;
			Do("click Share", "run 0.1");
			Assert.True(FBSocial._fbSocial.IsFBInitialized());
			Assert.Single(FB.Posts);
			// The same MenuControl instance shows the menu scene was not loaded again while
			// Facebook was set up.
			Assert.Same(menu, MenuControl._menuControl);
		}

		[Fact]
		public void LoadingLoadsTheSceneSetAsNext()
		{
			ToMenu();
			Scene.SetNextScene("Level2");
			Scene.LoadScene("Loading");
			// Loading still shows after the first 0.02 seconds and reaches the scene set as next
			// only on the second.
			Do("run 0.02");
			Assert.Equal("Loading", StandIn.SceneName);
			Do("run 0.02");
			Assert.Equal("Level2", StandIn.SceneName);
		}

		[Fact]
		public void MusicSurvivesSceneLoadsAndEffectsPlayOnlyWhileSoundIsEnabled()
		{
			ToMenu();
			AudioSource music = Get("Audio").GetComponent<AudioSource>();
			Do("click Play", "click Continue", "run 0.1");
			Assert.Equal("Map", StandIn.SceneName);
			// The music source carried into the Map is the same object and keeps playing.
			Assert.Same(music, Get("Audio").GetComponent<AudioSource>());
			Assert.True(music.isPlaying);
			StandIn.Played.Clear();
			SingleSound._sound.PlaySound(SingleSound.SOUND_COLLECT_COIN);
			Sh.Generic.Audio._audio.SetSoundEnabled(false);
			SingleSound._sound.PlaySound(SingleSound.SOUND_JUMP);
			// Only the coin sound, played before sound was turned off, is recorded; the jump after
			// it is not.
			Assert.Equal(new[] { "sound sounds/collect" }, StandIn.Played);
		}
	}
}
