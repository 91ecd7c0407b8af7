// Stand-in for Google Play Games (GooglePlayGames, .BasicApi, .BasicApi.SavedGame): sign-in succeeds as a local
// player; ReportProgress 100 unlocks; ReportScore keeps each board's best; LoadScores answers rank, count and top
// entries from what was reported; saved games keep bytes by file name; the Show*UI calls print the lists.
// Every answer comes on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesClientConfiguration
	{
		public bool savedGames;

		public class Builder
		{
			bool savedGames;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { savedGames = savedGames };
		}
	}

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; private set; }
		internal bool authenticated;
		internal Dictionary<string, long> best = new Dictionary<string, long>();
		internal HashSet<string> unlocked = new HashSet<string>();
		string defaultBoard;
		PlayGamesClientConfiguration config;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) => Instance = new PlayGamesPlatform { config = configuration };
		public static PlayGamesPlatform Activate() { Social.Active = Instance; return Instance; }

		internal static void Later(Action a) => Engine.NextFrame(a);

		public ILocalUser localUser => this;
		public ISavedGameClient SavedGame => config.savedGames ? savedGame : null;
		readonly SavedGameClient savedGame = new SavedGameClient();

		public void Authenticate(Action<bool> callback)
		{
			// Sign-in succeeds at once without an account or network, whereas the real client can
			// fail and call back with false.
			authenticated = true;
			Later(() => callback(true));
		}

		public void SignOut() => authenticated = false;

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated && progress >= 100) unlocked.Add(achievementID);
			Later(() => callback(authenticated));
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			// A higher score always wins here, though a Play Games leaderboard can be set to rank
			// lower scores better.
			if (authenticated && (!best.TryGetValue(board, out var b) || score > b)) best[board] = score;
			Later(() => callback(authenticated));
		}

		// One local player: rank 1 of the players on the board once a score is there; an empty board gives no answer.
		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			// Start, collection and time span are ignored, so daily, weekly and social requests
			// all get the same best score, unlike the service, which keeps them apart.
			if (!best.TryGetValue(leaderboardId ?? "", out var score)) return;
			var mine = new Score { rank = 1, value = score };
			Later(() => callback(new LeaderboardScoreData { ApproximateCount = 1, PlayerScore = mine, Scores = new IScore[] { mine }.Take(rowCount).ToArray() }));
		}

		public void SetDefaultLeaderboardForUI(string lbid) => defaultBoard = lbid;

		public void ShowLeaderboardUI()
		{
			foreach (var kv in best.Where(kv => defaultBoard == null || kv.Key == defaultBoard))
				Debug.Log("[leaderboard] " + kv.Key + ": " + kv.Value);
			if (!best.Any(kv => defaultBoard == null || kv.Key == defaultBoard)) Debug.Log("[leaderboard] " + (defaultBoard ?? "all") + ": no scores");
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[achievements] " + (unlocked.Count == 0 ? "none unlocked" : string.Join(", ", unlocked)));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum LeaderboardStart { TopScores, PlayerCentered }
	public enum LeaderboardCollection { Public, Social }
	public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }
	public enum DataSource { ReadCacheOrNetwork, ReadNetworkOnly }

	public interface IScore
	{
		int rank { get; }
		long value { get; }
	}

	public class Score : IScore
	{
		public int rank { get; set; }
		public long value { get; set; }
	}

	public class LeaderboardScoreData
	{
		public ulong ApproximateCount { get; set; }
		public IScore PlayerScore { get; set; }
		public IScore[] Scores { get; set; }
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success = 1, InternalError = -2, BadInputError = -4 }
	public enum ConflictResolutionStrategy { UseLongestPlaytime, UseOriginal }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public string Description;
		public TimeSpan? PlayedTime;

		public class Builder
		{
			readonly SavedGameMetadataUpdate update = new SavedGameMetadataUpdate();
			public Builder WithUpdatedPlayedTime(TimeSpan time) { update.PlayedTime = time; return this; }
			public Builder WithUpdatedDescription(string description) { update.Description = description; return this; }
			public SavedGameMetadataUpdate Build() => update;
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
	}

	class SavedGameClient : ISavedGameClient
	{
		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get; set; }
			public byte[] Data;
			public override string ToString() => Filename;
		}

		/// <summary>
		/// Saved games last only for this run of the program, unlike the service, which keeps them
		/// across runs and devices.
		/// </summary>
		readonly Dictionary<string, Metadata> files = new Dictionary<string, Metadata>();

		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			if (!files.TryGetValue(filename, out var meta)) meta = files[filename] = new Metadata { Filename = filename };
			PlayGamesPlatform.Later(() => callback(SavedGameRequestStatus.Success, meta));
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			var meta = (Metadata)metadata;
			meta.Data = updatedBinaryData;
			// A null description in the update still overwrites the kept one and PlayedTime is
			// dropped, whereas the service changes only the fields the update sets.
			meta.Description = updateForMetadata.Description;
			PlayGamesPlatform.Later(() => callback(SavedGameRequestStatus.Success, meta));
		}

		// A file that was never written holds nothing to read.
		public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
		{
			var data = ((Metadata)metadata).Data;
			PlayGamesPlatform.Later(() => completedCallback(data == null ? SavedGameRequestStatus.InternalError : SavedGameRequestStatus.Success, data));
		}
	}
}
