/*
 * Stores player progress, settings and purchase flags as separate tagged entries in one data.es
 * file under the app's persistent data folder, using the ES2 save library. Each value has a static
 * setter that builds an ES2 path naming the file, turning on encryption with the global default
 * password and choosing a tag, then saves to it. The matching getter rebuilds the same path,
 * checks that the tag exists and loads it. When the tag is absent or loading throws, the getter
 * returns a type default instead (0, false, an empty string or DateTime.MinValue), so callers
 * never see a load failure. Per-song and per-instrument values append a key or index to the tag,
 * and LoadAllData and SaveAllData move the whole file as one Base64 string.
 */
using UnityEngine;
using System;

/// <summary>
/// All members are static, so callers use them through the class name and no instance of the
/// component is needed.
/// </summary>
public class DataUtil : MonoBehaviour
{
	/// <summary>
	/// Read once when the class's statics are initialised; every path below is this folder plus
	/// "/data.es".
	/// </summary>
	private static string rootPath = Application.persistentDataPath;
	
	// Ruby
	public static void SetRuby(long ruby)
	{
		// The inner Format gives "data.es?encrypt=true&password=<default password>&tag=Ruby", and
		// the outer one puts rootPath and a slash in front. GetRuby finds the value only by
		// rebuilding this exact string, so the tag text must stay identical in both methods.
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Ruby", ES2GlobalSettings.defaultEncryptionPassword) );
		// Save errors are not caught here, so they reach the caller, unlike in the getters.
		ES2.Save (ruby, savePath);
	}

	public static long GetRuby()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Ruby", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			// Checking Exists first means a tag that was never saved, as on a first launch, falls
			// through to the default without an exception.
			if (ES2.Exists (savePath))
				return ES2.Load<long> (savePath);
		} 
		catch (Exception e) {
		}
		// Reached both when the tag is missing and when any exception was swallowed, so a stored 0
		// looks the same as no data.
		return 0;
	}
	
	// Gold
	public static void SetGold(long gold)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Gold", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (gold, savePath);
	}
	
	public static long GetGold()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Gold", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<long> (savePath);
		} 
		catch (Exception e) {
		}
		return 0;
	}

	// SelectSongKey
	public static void SetSelectSongKey(string selectSongKey)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SelectSongKey", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (selectSongKey, savePath);
	}
	
	public static string GetSelectSongKey()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SelectSongKey", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<string> (savePath);
		} 
		catch (Exception e) {
		}
		// An empty string is the default when no song key has been saved or loading failed.
		return string.Empty;
    }

	// SelectSongRow
	public static void SetSelectSongRow(int selectSongRow)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SelectSongRow", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (selectSongRow, savePath);
	}
	
	public static int GetSelectSongRow()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SelectSongRow", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<int> (savePath);
		} 
		catch (Exception e) {
		}
		return 0;
	}

	// Instrument
	public static void SetInstrument(bool isBuy, int index)
	{
		// The index becomes part of the tag, so each instrument has its own entry; for example,
		// index 3 gives tag "instrument_3". The prefix is lowercase, unlike most tags here.
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=instrument_{1}", ES2GlobalSettings.defaultEncryptionPassword, index.ToString()) );
		ES2.Save (isBuy, savePath);
	}
	
	public static bool GetInstrument(int index)
	{
		// Must format the index the same way as SetInstrument, or the entry is not found and false
		// is returned.
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=instrument_{1}", ES2GlobalSettings.defaultEncryptionPassword, index.ToString()) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<bool> (savePath);
		} 
		catch (Exception e) {
		}
		// An instrument whose flag was never saved reads as not bought.
		return false;
	}

	// CurrentInstrument
	public static void SetCurrentInstrument(int currentInstrument)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=CurrentInstrument", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (currentInstrument, savePath);
	}
	
	public static int GetCurrentInstrument()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=CurrentInstrument", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<int> (savePath);
		} 
		catch (Exception e) {
		}
		return 0;
	}

	// InAppPrice
	public static void SetInAppPrice(string price)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=InAppPrice", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (price, savePath);
	}
	
	public static string GetInAppPrice()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=InAppPrice", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<string> (savePath);
		} 
		catch (Exception e) {
		}
		return string.Empty;
	}

	// LowQuality
	public static void SetLowQuality(bool isLowQuality)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=LowQuality", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (isLowQuality, savePath);
	}
	
	public static bool GetLowQuality()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=LowQuality", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<bool> (savePath);
		} 
		catch (Exception e) {
		}
		return false;
	}

	// NoVibration
	public static void SetNoVibration(bool isNoVibration)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=NoVibration", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (isNoVibration, savePath);
	}
	
	public static bool GetNoVibration()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=NoVibration", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<bool> (savePath);
		} 
		catch (Exception e) {
		}
		return false;
	}

	// Level
	public static void SetExp(long exp)
	{
		// Exp and Level are stored under separate tags, and nothing here derives one from the
		// other, so callers keep them consistent.
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Exp", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (exp, savePath);
	}

	public static long GetExp()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Exp", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<long> (savePath);
		} 
		catch (Exception e) {
		}
		return 0;
	}

	public static void SetLevel(long level)
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Level", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (level, savePath);
	}

	public static long GetLevel()
	{
		var savePath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Level", ES2GlobalSettings.defaultEncryptionPassword) );
		try 
		{
			if (ES2.Exists (savePath))
				return ES2.Load<long> (savePath);
		} 
		catch (Exception e) {
		}
		return 0;
	}

	//----------------------------------
	public static void SetSongPurchase(bool isBuy, string songKey)
	{
		// The song key goes into the tag unchanged; "abc" gives "SongPurchase_abc". A key that
		// differs in any character, including case, is a different entry.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SongPurchase_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		ES2.Save (isBuy, currentPath);
	}
	
	public static bool GetSongPurchase(string songKey)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=SongPurchase_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<bool> (currentPath);
		} 
		catch (Exception e) {
		}

		// An unknown or unsaved song key reads as not purchased.
		return false;
	}

	//----------------------------------
	public static void SetStar(long star, string songKey)
	{
		// Stars are kept per song under "Star_" plus the key, as a long.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Star_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		ES2.Save (star, currentPath);
	}

	public static long GetStar(string songKey)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Star_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<long> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return 0;
	}

	//----------------------------------
	public static void SetTopScore(long topScore, string songKey)
	{
		// Saves whatever value it is given, with no comparison to the stored score, so keeping
		// only the best score depends on the caller checking GetTopScore first.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TopScore_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		ES2.Save (topScore, currentPath);
	}

	public static long GetTopScore(string songKey)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TopScore_{1}", ES2GlobalSettings.defaultEncryptionPassword, songKey) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<long> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return 0;
	}

	//----------------------------------
	public static void SetTotalScore(long totalScore)
	{
		// A single entry for all songs, unlike the per-song TopScore and Star tags.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TotalScore", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (totalScore, currentPath);
	}
	
	public static long GetTotalScore()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TotalScore", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<long> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return 0;
	}

	//----------------------------------
	public static void SetTotalPlay(long totalPlay)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TotalPlay", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (totalPlay, currentPath);
	}
	
	public static long GetTotalPlay()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=TotalPlay", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<long> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return 0;
	}

	//----------------------------------
	public static void SetShare(long share)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Share", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (share, currentPath);
	}
	
	public static long GetShare()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=Share", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<long> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return 0;
	}

	//----------------------------------
	public static void SetIsAdventureMode(bool isAdventureMode)
	{
		// When never saved, GetIsAdventureMode reports false.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=IsAdventureMode", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (isAdventureMode, currentPath);
	}
	
	public static bool GetIsAdventureMode()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=IsAdventureMode", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<bool> (currentPath);
		} 
		catch (Exception e) {
		}
		
		return false;
	}

	// Load All Data
	public static string LoadAllData()
	{
		// This path has no encrypt or tag parameters, so the whole file is read back as its stored
		// bytes, covering every tagged entry at once.
		byte[] bytes = ES2.LoadRaw (string.Format ("{0}/{1}", rootPath, "data.es"));
		// Base64 turns those bytes into plain text that can be passed around as a string and given
		// to SaveAllData later.
		return Convert.ToBase64String(bytes);
	}
	
	// Save All Data
	public static void SaveAllData(string saveString)
	{
		// Throws FormatException for text that is not valid Base64 and ArgumentNullException for
		// null; neither is caught here.
		byte[] bytes = Convert.FromBase64String (saveString);
		// Writes the decoded bytes over the whole data file. All tagged entries are replaced, and
		// any tag missing from the given data then reads as its default.
		ES2.SaveRaw(bytes, string.Format ("{0}/{1}", rootPath, "data.es"));
	}

	//----------------------------------
	// Tutorial
	public static void SetIsTutorial(bool isTutorial)
	{
		// The tag begins with a lowercase letter, unlike most others. It must be kept exactly as
		// written, or saved tutorial state is no longer found.
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=isTutorial", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (isTutorial, currentPath);
	}
	
	public static bool GetIsTutorial()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=isTutorial", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<bool> (currentPath);
		} 
		catch (Exception e) {
		}
		
		// A missing tutorial flag reads as false.
		return false;
	}

	//----------------------------------
	public static void SetIsCheckAd(bool isCheckAd)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=isCheckAd", ES2GlobalSettings.defaultEncryptionPassword) );
		ES2.Save (isCheckAd, currentPath);
	}
	
	public static bool GetIsCheckAd()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=isCheckAd", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return ES2.Load<bool> (currentPath);
		} 
		catch (Exception e) {
		}
		
		// A missing ad-check flag reads as false.
		return false;
	}

	//----------------------------------
	// Time
	public static void SetTime(DateTime time)
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=time", ES2GlobalSettings.defaultEncryptionPassword) );
		// Stored as text in the current culture's default format, which keeps whole seconds only.
		// For example, a time with 250 milliseconds loads back with 0 milliseconds, and its
		// DateTimeKind is lost.
		ES2.Save (time.ToString (), currentPath);
	}
	
	public static DateTime GetTime()
	{
		string currentPath = string.Format ("{0}/{1}", rootPath, string.Format ("data.es?encrypt=true&password={0}&tag=time", ES2GlobalSettings.defaultEncryptionPassword) );
		
		try 
		{
			if (ES2.Exists (currentPath))
				return Convert.ToDateTime (ES2.Load<string> (currentPath));
		} 
		catch (Exception e) {
		}
		
		// MinValue marks "never set or unreadable", so callers can compare against it before doing
		// date arithmetic.
		return DateTime.MinValue;
	}
}
