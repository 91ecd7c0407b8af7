/*
 * Checks the packed game data under Resources and the code that loads it. The first test reads the
 * encrypted set through GDEDataManager.Init and checks the song and level records. The second
 * changes values on a loaded record and expects them to survive later Init calls until Reset_LEVEL
 * or ResetAll restores them. The third builds GDECrypto straight from the crypto settings JSON and
 * decrypts the data file, first with the right Pass and then with a wrong one. The first two tests
 * start from Play.Fresh; the third reads the files directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using GameDataEditor;
using UnityEngine;
using Xunit;

public class GameDataTests
{
	[Fact]
	public void TheEncryptedSetLoadsEverySongAndLevel()
	{
		Play.Fresh();
		Assert.True(GDEDataManager.Init("gde_data_enc", true));
		GDEDataManager.GetAllDataKeysBySchema("Music", out List<string> songs);
		GDEDataManager.GetAllDataKeysBySchema("Level", out List<string> levels);
		Assert.Equal(new[] { "twinkle", "odetojoy", "marylamb", "jinglebells", "furelise" }, songs);
		Assert.Equal(30, levels.Count);

		foreach (var key in songs)
		{
			Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out GDEMusicData song));
			Assert.False(string.IsNullOrEmpty(song.TITLE));
			Assert.Contains("@", song.SONG);
			Assert.StartsWith("PLACEHOLDER_LEADERBOARD_", song.RANK_KEY);
			Assert.Equal(0.5f, song.BEAT_RATE);
		}
		GDEDataManager.DataDictionary.TryGetCustom("odetojoy", out GDEMusicData paid);
		Assert.Equal(1, paid.PAID_TYPE);
		Assert.Contains("*", paid.SONG);

		// Levels must come with strictly rising EXP, and each RANGE must be the EXP step from the
		// level before. Starting exp at 0 makes the first level's RANGE equal its own EXP: for
		// example, if the first two levels had EXP 10 and 25, their RANGEs would have to be 10 and
		// 15.
		int exp = 0;
		foreach (var key in levels)
		{
			Assert.True(GDEDataManager.DataDictionary.TryGetCustom(key, out GDELevelData level));
			Assert.True(level.EXP > exp);
			Assert.Equal(level.EXP - exp, level.RANGE);
			exp = level.EXP;
		}
	}

	[Fact]
	public void SavedValuesOutliveANewLoadUntilReset()
	{
		Play.Fresh();
		GDEDataManager.Init("gde_data_enc");
		GDEDataManager.DataDictionary.TryGetCustom("twinkle", out GDEMusicData song);
		song.LEVEL = 9;
		song.TITLE = "Renamed";

		// The second Init reloads the set, yet the changed LEVEL and TITLE must come back, so
		// values set on a record outlive a reload.
		GDEDataManager.Init("gde_data_enc");
		GDEDataManager.DataDictionary.TryGetCustom("twinkle", out GDEMusicData again);
		Assert.Equal(9, again.LEVEL);
		Assert.Equal("Renamed", again.TITLE);

		again.Reset_LEVEL();
		Assert.Equal(1, again.LEVEL);
		again.ResetAll();
		Assert.Equal("Twinkle Twinkle Little Star", again.TITLE);
		// Reloading after ResetAll checks that the reset itself lasts, and not only the value held
		// in memory.
		GDEDataManager.Init("gde_data_enc");
		GDEDataManager.DataDictionary.TryGetCustom("twinkle", out GDEMusicData reloaded);
		Assert.Equal("Twinkle Twinkle Little Star", reloaded.TITLE);
	}

	[Fact]
	public void DecryptReadsToTheEndAndAWrongPassGivesEmpty()
	{
		var settings = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources/gde_crypto.json"));
		// IncludeFields is needed so that System.Text.Json fills public fields, which it skips by
		// default.
		var options = new JsonSerializerOptions { IncludeFields = true };
		byte[] data = File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources/gde_data_enc.bytes"));

		string json = JsonSerializer.Deserialize<GDECrypto>(settings, options).Decrypt(data);
		Assert.EndsWith("}}", json);
		// The decrypted text must fall short of the input length by less than 16 characters and
		// end with the closing braces, so the tail of the file was decoded as well.
		Assert.True(json.Length > data.Length - 16);

		var wrong = JsonSerializer.Deserialize<GDECrypto>(settings, options);
		wrong.Pass = "not the pass";
		// A wrong Pass makes Decrypt return an empty string, so the call returns normally instead
		// of ending in an exception.
		Assert.Equal(string.Empty, wrong.Decrypt(data));
	}
}
