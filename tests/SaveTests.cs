/*
 * Checks the game-data store behind DataUtil: every value reads back as set, and as its default on
 * a fresh install. Exported text imports into an empty install, a malformed import changes
 * nothing, time keeps only whole seconds, and an entry of another type or password reads as the
 * default. Values live in data.es in Play's data folder and are written through ES2, one tag per
 * value.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
	/// <summary>
	/// Builds an ES2 path to data.es naming one tag, with encryption on and the given password, so
	/// a test can write a single entry behind DataUtil's back.
	/// </summary>
	static string File(string tag, string password) =>
		Play.DataPath + "/data.es?encrypt=true&password=" + password + "&tag=" + tag;

	[Fact]
	public void EveryValueRoundTripsAndDefaultsWhenMissing()
	{
		Play.Fresh();
		Assert.Equal(0, DataUtil.GetRuby());
		Assert.Equal(0, DataUtil.GetGold());
		Assert.Equal("", DataUtil.GetSelectSongKey());
		Assert.Equal(0, DataUtil.GetSelectSongRow());
		// Instruments are read by index and songs by key; one never set reads as false or zero.
		Assert.False(DataUtil.GetInstrument(2));
		Assert.Equal(0, DataUtil.GetCurrentInstrument());
		Assert.Equal("", DataUtil.GetInAppPrice());
		Assert.False(DataUtil.GetLowQuality());
		Assert.False(DataUtil.GetNoVibration());
		Assert.Equal(0, DataUtil.GetExp());
		Assert.Equal(0, DataUtil.GetLevel());
		Assert.False(DataUtil.GetSongPurchase("odetojoy"));
		Assert.Equal(0, DataUtil.GetStar("twinkle"));
		Assert.Equal(0, DataUtil.GetTopScore("twinkle"));
		Assert.Equal(0, DataUtil.GetTotalScore());
		Assert.Equal(0, DataUtil.GetTotalPlay());
		Assert.Equal(0, DataUtil.GetShare());
		Assert.False(DataUtil.GetIsAdventureMode());
		Assert.False(DataUtil.GetIsTutorial());
		Assert.False(DataUtil.GetIsCheckAd());
		Assert.Equal(DateTime.MinValue, DataUtil.GetTime());

		DataUtil.SetRuby(12); DataUtil.SetGold(3400); DataUtil.SetSelectSongKey("furelise"); DataUtil.SetSelectSongRow(4);
		DataUtil.SetInstrument(true, 2); DataUtil.SetCurrentInstrument(2); DataUtil.SetInAppPrice("$1|$2");
		DataUtil.SetLowQuality(true); DataUtil.SetNoVibration(true); DataUtil.SetExp(450); DataUtil.SetLevel(3);
		DataUtil.SetSongPurchase(true, "odetojoy"); DataUtil.SetStar(2, "twinkle"); DataUtil.SetTopScore(88, "twinkle");
		DataUtil.SetTotalScore(900); DataUtil.SetTotalPlay(6); DataUtil.SetShare(2); DataUtil.SetIsAdventureMode(true);
		DataUtil.SetIsTutorial(true); DataUtil.SetIsCheckAd(true);
		// The time has no milliseconds, because GetTime drops them and the comparison below would
		// otherwise fail.
		var time = new DateTime(2026, 3, 4, 5, 6, 7);
		DataUtil.SetTime(time);

		Assert.Equal(12, DataUtil.GetRuby());
		Assert.Equal(3400, DataUtil.GetGold());
		Assert.Equal("furelise", DataUtil.GetSelectSongKey());
		Assert.Equal(4, DataUtil.GetSelectSongRow());
		Assert.True(DataUtil.GetInstrument(2));
		// Setting instrument 2 leaves instrument 3 unowned, so ownership is kept per index.
		Assert.False(DataUtil.GetInstrument(3));
		Assert.Equal(2, DataUtil.GetCurrentInstrument());
		Assert.Equal("$1|$2", DataUtil.GetInAppPrice());
		Assert.True(DataUtil.GetLowQuality());
		Assert.True(DataUtil.GetNoVibration());
		Assert.Equal(450, DataUtil.GetExp());
		Assert.Equal(3, DataUtil.GetLevel());
		Assert.True(DataUtil.GetSongPurchase("odetojoy"));
		Assert.Equal(2, DataUtil.GetStar("twinkle"));
		Assert.Equal(88, DataUtil.GetTopScore("twinkle"));
		Assert.Equal(900, DataUtil.GetTotalScore());
		Assert.Equal(6, DataUtil.GetTotalPlay());
		Assert.Equal(2, DataUtil.GetShare());
		Assert.True(DataUtil.GetIsAdventureMode());
		Assert.True(DataUtil.GetIsTutorial());
		Assert.True(DataUtil.GetIsCheckAd());
		Assert.Equal(time, DataUtil.GetTime());
	}

	[Fact]
	public void ExportedDataImportsIntoAnEmptyInstall()
	{
		Play.Fresh();
		DataUtil.SetRuby(9);
		DataUtil.SetStar(3, "marylamb");
		// LoadAllData exports text that SaveAllData takes back; the second Fresh wipes the file in
		// between, so the 9 and 3 can only come from the import.
		string exported = DataUtil.LoadAllData();

		Play.Fresh();
		Assert.Equal(0, DataUtil.GetRuby());
		DataUtil.SaveAllData(exported);
		Assert.Equal(9, DataUtil.GetRuby());
		Assert.Equal(3, DataUtil.GetStar("marylamb"));
	}

	[Fact]
	public void MalformedImportLeavesTheFileAsItWas()
	{
		Play.Fresh();
		DataUtil.SetGold(50);
		byte[] before = System.IO.File.ReadAllBytes(Path.Combine(Play.DataPath, "data.es"));
		// The text is not base64, so SaveAllData throws FormatException and the file bytes and
		// gold value stay exactly as before.
		Assert.Throws<FormatException>(() => DataUtil.SaveAllData("not base64!"));
		Assert.Equal(before, System.IO.File.ReadAllBytes(Path.Combine(Play.DataPath, "data.es")));
		Assert.Equal(50, DataUtil.GetGold());
	}

	[Fact]
	public void TimeKeepsWholeSeconds()
	{
		Play.Fresh();
		// 750 milliseconds are dropped, not rounded: 9.750 seconds reads back as 9.
		DataUtil.SetTime(new DateTime(2026, 1, 2, 14, 5, 9, 750));
		Assert.Equal(new DateTime(2026, 1, 2, 14, 5, 9), DataUtil.GetTime());
	}

	[Fact]
	public void AValueOfAnotherTypeOrPasswordReadsAsTheDefault()
	{
		Play.Fresh();
		// The gold entry has the default password but an int; the ruby entry is a long under
		// another password. Each reads as 0 rather than throwing.
		ES2.Save(5, File("Gold", ES2GlobalSettings.defaultEncryptionPassword));
		ES2.Save(6L, File("Ruby", "another password"));
		Assert.Equal(0, DataUtil.GetGold());
		Assert.Equal(0, DataUtil.GetRuby());

		DataUtil.SetSelectSongKey("furelise");
		// After a real save the song key must not show up as plain UTF-8 in the file, since
		// entries are written encrypted.
		Assert.DoesNotContain("furelise", System.Text.Encoding.UTF8.GetString(System.IO.File.ReadAllBytes(Path.Combine(Play.DataPath, "data.es"))));
	}
}
