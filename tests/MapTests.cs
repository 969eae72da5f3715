/*
 * Tests of the level map. ToMap seeds the completed level and the first two star counts in
 * BinaryStorage, then goes from the menu to the Map scene. State reads a level node's lock and
 * star children back as text. The tests check unlocking, star display, where the avatar stands,
 * how far panning goes, and that only unlocked levels load through the Loading scene.
 */
using Jaltetec.Game;
using Sh.Generic;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MapTests : GameTest
	{
		/// <summary>
		/// An active lock child wins and its stars are not counted; otherwise the active Star_1 to
		/// Star_3 children are counted, so two active stars give "2 stars".
		/// </summary>
		static string State(int level)
		{
			Transform node = Get("Level" + level).transform;
			if (node.Find("lock").gameObject.activeSelf)
				return "locked";
			int stars = 0;
			for (int s = 1; s <= 3; s++)
				stars += node.Find("Star_" + s).gameObject.activeSelf ? 1 : 0;
			return stars + " stars";
		}

		void ToMap(int completedLevel)
		{
			ToMenu();
			BinaryStorage._storage.completedLevel = completedLevel;
			BinaryStorage._storage.Stars[0] = 3;
			BinaryStorage._storage.Stars[1] = 1;
			Do("click Play", "click Continue", "run 0.1");
			Assert.Equal("Map", StandIn.SceneName);
		}

		[Fact]
		public void MapShowsUnlockedLevelsWithStarsPansAndOpensOnlyUnlockedLevels()
		{
			ToMap(2);
			// With completedLevel 2, levels 1 and 2 show their seeded stars, level 3 is open with
			// none, and level 18 stays locked.
			Assert.Equal(new[] { "3 stars", "1 stars", "0 stars", "locked" }, new[] { State(1), State(2), State(3), State(18) });
			Assert.Equal(Get("Level3").transform.position.x, Map._map.PlayerAvatar.transform.position.x, 3);
			Do("drag 100000 0");
			// This is 5 times the aspect ratio; at 1600 by 900 it is about 8.89, so the map should
			// stop at about x 21.11.
			float viewHalfWidth = 5f * Screen.width / Screen.height;
			Assert.Equal(30 - viewHalfWidth, Get("Map").transform.position.x, 3);
			// Level4 is past the first open level, so tapping it is expected to leave the Map
			// scene in place.
			Do("tap Level4", "run 0.1");
			Assert.Equal("Map", StandIn.SceneName);
			Do("tap Level3");
			Assert.Equal("Loading", StandIn.SceneName);
			Do("run 0.02");
			Assert.Equal("Level3", StandIn.SceneName);
		}

		[Fact]
		public void MenuButtonGoesBackThroughLoading()
		{
			ToMap(0);
			Do("click Menu");
			Assert.Equal("Loading", StandIn.SceneName);
			Do("run 0.02");
			Assert.Equal("Menu", StandIn.SceneName);
		}

		/// <summary>
		/// Completing 17 or 18 both leave the avatar on Level18, and it shows no stars because only
		/// Stars[0] and Stars[1] were seeded.
		/// </summary>
		[Theory]
		[InlineData(17)]
		[InlineData(18)]
		public void AvatarStandsOnTheLastLevelOnceItIsUnlocked(int completedLevel)
		{
			ToMap(completedLevel);
			Assert.Equal(Get("Level18").transform.position.x, Map._map.PlayerAvatar.transform.position.x, 3);
			Assert.Equal("0 stars", State(18));
		}

		[Fact]
		public void GodModeUnlocksEveryLevel()
		{
			ToMenu();
			StandIn.LoadScene("Map");
			// GodMode is set between LoadScene and Step, and with no progress seeded the last
			// level is still expected to open.
			Map._map.GodMode = true;
			StandIn.Step();
			Assert.Equal("0 stars", State(18));
		}
	}
}
