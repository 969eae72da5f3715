/*
 * Tests of BinaryStorage's two save files. The menu settings go through SaveMenuData and
 * LoadMenuData, and the game data through SaveData and LoadData. The first test saves values,
 * resets with InitMenuStorage and InitStorage, and loads them back. The sizes, 42 and 219 bytes,
 * show the layout does not depend on the values. The second test checks the defaults when no game
 * file exists, and what ResetStorage keeps.
 */
using System.IO;
using Jaltetec.Game;
using Xunit;

namespace Tests
{
	public class StorageTests : GameTest
	{
		[Fact]
		public void SettingsAndGameDataAreWrittenAndReadBackInTheSameOrder()
		{
			ToMenu();
			BinaryStorage s = BinaryStorage._storage;
			s.soundEnabled = false;
			s.completedLevel = 7;
			s.Stars[17] = 2;
			// The settings are saved before InitStorage, which is expected to reset only the game
			// data.
			s.SaveMenuData();
			s.InitStorage();
			s.CoinsCount = 123;
			s.LifesCount = 4;
			s.CurrentAImode = 1;
			s.UnlockedLevel[2] = 5;
			s.Scores[17] = 999;
			s.CurrentWeapon = 3;
			s.Bullets[4] = 77;
			s.UnlockedWeapons[4] = true;
			s.ShieldHealth = 250;
			s.SaveData();
			Assert.Equal(42, new FileInfo(Path.Combine(DataPath, "savetheprincess_settings_1.dat")).Length);
			Assert.Equal(219, new FileInfo(Path.Combine(DataPath, "savetheprincess_gamedata_1.dat")).Length);

			// Both Init calls run before loading, so any value that matches after loading came
			// from the files.
			s.InitMenuStorage();
			s.InitStorage();
			s.LoadMenuData();
			s.LoadData();
			// musicEnabled was never changed, so its default true is expected back.
			Assert.Equal(new object[] { false, true, 7, (short)2 }, new object[] { s.soundEnabled, s.musicEnabled, s.completedLevel, s.Stars[17] });
			Assert.Equal(new object[] { 123L, 4L, (short)1, (short)5, 999L, (short)3, 77L, true, 250 },
				new object[] { s.CoinsCount, s.LifesCount, s.CurrentAImode, s.UnlockedLevel[2], s.Scores[17], s.CurrentWeapon, s.Bullets[4], s.UnlockedWeapons[4], s.ShieldHealth });
		}

		[Fact]
		public void AMissingFileKeepsTheDefaultsAndResetKeepsCoinsLivesWeaponAndShield()
		{
			ToMenu();
			BinaryStorage s = BinaryStorage._storage;
			s.InitStorage();
			s.LoadData();
			// With no game file, the defaults stay: 0 coins, 2 lives, weapon -1, 10 bullets and
			// weapons locked.
			Assert.Equal(new object[] { 0L, 2L, (short)-1, 10L, false }, new object[] { s.CoinsCount, s.LifesCount, s.CurrentWeapon, s.Bullets[0], s.UnlockedWeapons[0] });
			s.CoinsCount = 9;
			s.CurrentWeapon = 2;
			s.ShieldHealth = 40;
			s.Bullets[2] = 0;
			s.UnlockedWeapons[2] = true;
			s.Scores[0] = 500;
			s.ResetStorage();
			// ResetStorage keeps coins, lives, current weapon and shield. It puts bullets back to
			// 10, locks the weapon again and clears scores.
			Assert.Equal(new object[] { 9L, 2L, (short)2, 40, 10L, false, 0L }, new object[] { s.CoinsCount, s.LifesCount, s.CurrentWeapon, s.ShieldHealth, s.Bullets[2], s.UnlockedWeapons[2], s.Scores[0] });
		}
	}
}
