/*
 * Checks Profile's storage, each test on a fresh PlayerPrefs file: per-slot lines of flags and
 * ints with their defaults, switching the active slot, the name list and deleting the active
 * player.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Profile's per-player storage: defaults, lines of flags and numbers, and deleting a player.
public class ProfileRulesTests
{
	public ProfileRulesTests()
	{
		Engine.Reset();
		// A new temporary prefs file each time keeps slots written by one test out of the next.
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	}

	[Fact]
	public void LinesAreKeptPerPlayerWithDefaults()
	{
		Assert.Equal(0, Profile.ActiveProfile);
		// Without saved data, the first level is open and the second locked.
		Assert.Equal(new[] { true, false }, Profile.GetLineBool(Profile.Keys.LevelOpen, true)[..2]);
		Assert.Equal(40, Profile.GetLineInt(Profile.Keys.LevelScores).Length);

		Profile.CreatePlayer("Ann", 3);
		Profile.SetLineBool(Profile.Keys.LevelOpen, 5, true, Profile.MAX_LEVEL);
		Profile.SetLineInt(Profile.Keys.LevelScores, 2, 150, Profile.MAX_LEVEL);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelOpen, true)[5]);
		Assert.Equal(150, Profile.GetLineInt(Profile.Keys.LevelScores)[2]);

		Profile.ActiveProfile = 0;
		Assert.False(Profile.GetLineBool(Profile.Keys.LevelOpen, true)[5]);
		Assert.Equal(0, Profile.GetLineInt(Profile.Keys.LevelScores)[2]);
		// Slot 0 defaults to Player, and unused slots between read as empty.
		Assert.Equal(new[] { "Player", "", "", "Ann" }, Profile.GetNames()[..4]);
	}

	[Fact]
	public void DeletingTheActivePlayerClearsItsDataAndSelectsAnother()
	{
		Profile.GetNames();
		Profile.CreatePlayer("Bob", 2);
		Profile.SetLineInt(Profile.Keys.LevelScores, 0, 99, Profile.MAX_LEVEL);

		Profile.Delete(2);

		Assert.False(Profile.PlayerIs(2));
		Assert.Equal(0, Profile.ActiveProfile);
		Profile.ActiveProfile = 2;
		Assert.Equal(0, Profile.GetLineInt(Profile.Keys.LevelScores)[0]);
	}
}
