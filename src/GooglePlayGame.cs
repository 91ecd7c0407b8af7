/*
 * Wraps Google Play Games for leaderboards, achievements and cloud saving of DataUtil's local
 * data, as a singleton that survives scene loads and is set up in Awake. SetGM and SetSongList
 * must run before any method that shows messages or fills the start popup. A save runs SaveButton,
 * then SavedGameOpened, then SavedGameWritten. A load runs LoadButton, then LoadGameOpened, then
 * SavedGameOpened, then SavedGameLoaded. The mSaving flag, set before opening, chooses the branch
 * in the shared callbacks, slot0 carries the data between them, and each path ends by hiding
 * gm.Loading and showing a one-button message.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;


public class GooglePlayGame : MonoBehaviour
{
    private static GooglePlayGame instance = null;

    public static GooglePlayGame Instance
    {
        get
        {
            // Logs an error but still returns null when no instance has run Awake yet.
            if (instance == null)
            {
                Debug.LogError("cSingleton == null");
            }

            return instance;
        }
    }

    private MainManager gm;
    private SongList songList;

    public void SetGM(MainManager _gm)
    {
        gm = _gm;
    }

    public void SetSongList(SongList _songList){
        songList = _songList;
    }

    void Awake()
    {
        // The most recent Awake wins the reference, and DontDestroyOnLoad keeps this object across
        // scene loads.
        instance = this;
        DontDestroyOnLoad(this);
        InitConfig();
    }

    void InitConfig()
    {
        // Ensures slot0 exists before any save or load callback reads it.
        SetSolt0(new GameData("New Game"));

        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()      
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // Activate makes PlayGamesPlatform the Social.Active platform, which the casts to
        // PlayGamesPlatform in this class rely on.
        PlayGamesPlatform.Activate();
    }

    public void Login()
    {
        // The result is only logged; no state changes.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login OK");
            }
            else
            {
                Debug.Log("Login fail");
            }
        });
    }
        
    public void unAchievement(string achievement)
    {
        // Reporting 100 percent progress unlocks the achievement; the outcome is only logged.
        Social.ReportProgress(achievement, 100.0f, (bool success) => {
            if (success)
            {
                Debug.Log("unAchievement");
            }
            else
            {
                Debug.Log("unAchievement fail");
            }
        });
    }

    public void ReportScore(long score,string rankingIdentify)
    {
        Social.ReportScore(score, rankingIdentify, (bool success) =>
        {
            if (success)
            {
                Debug.Log("ReportScore:" + score);
            }
            else
            {
                Debug.Log("ReportScore fail"); 
            }
        });
    }

    public void ShowLeaderBoard(string id)
    {
        // Authenticates on each call and shows the board UI only on success.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // An empty id clears the default, so the list of all leaderboards is shown.
                ((PlayGamesPlatform)Social.Active).SetDefaultLeaderboardForUI(id.Equals(string.Empty) ? null : id);

                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
            }
            else
            {
                Debug.Log("Login fail");
            }
        });
    }

    public void ShowAchievementBoard()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Social.ShowAchievementsUI ();
            }
            else
            {
                Debug.Log("Login fail");
            }
        });
    }

    /// <summary>
    /// Loads one top score from the public all-time board, so Scores[0] is the world best and must
    /// exist, and turns the player's rank into a percentage. For example, rank 25 of 1000 gives
    /// 2.5, rounded to two decimals, and the text shows "25th out of 1000(2.5%)". songList must be
    /// set first.
    /// </summary>
    public void AccessLeaderboard(string id){
        PlayGamesPlatform.Instance.LoadScores(
            id,LeaderboardStart.TopScores,1,LeaderboardCollection.Public,LeaderboardTimeSpan.AllTime,(data) => {
            double rank =  (data.PlayerScore.rank / (float)data.ApproximateCount)*100;
            songList.StartGamePopup.transform.GetChild(12).GetComponent<Text>().text = string.Format("{1}th out of {0}({2:0.##}%)\n\nWorld Top {3}", data.ApproximateCount, data.PlayerScore.rank, Math.Round(rank / 0.01) * 0.01, data.Scores[0].value);
            });
    }

    public void Logout()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }

    /// <summary>
    /// Saves the local data to the cloud.
    /// </summary>
    public void SaveButton()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                // The local data is copied into slot0 before opening, because SavedGameOpened
                // serializes slot0.
                slot0.Data = DataUtil.LoadAllData();
                // Must be set before the open call so the shared callback takes the write branch.
                mSaving = true;
                ISavedGameClient mGame = PlayGamesPlatform.Instance.SavedGame;
                // Opens the fixed name "save"; on conflict the copy with the longest playtime is
                // kept.
                mGame.OpenWithAutomaticConflictResolution(
                    "save",
                    DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseLongestPlaytime,
                    SavedGameOpened);

                gm.Loading.SetActive(true);
            }
            else
            {
                    Debug.Log("Login fail");
                    gm.Loading.SetActive(false);
                    gm.OneButtonSetting("Please check cloud server login status.", "close");
                    gm.OneButtonClick();
            }
        });
    }

    /// <summary>
    /// Loads the cloud save over the local data.
    /// </summary>
    public void LoadButton()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            // The two-button popup closes whether or not login succeeds.
            gm.currentPopup = gm.TwoButtonPopup;
            gm.Close();
            if (success)
            {
                // False makes the callbacks read rather than write.
                mSaving = false;
                ISavedGameClient mGame = PlayGamesPlatform.Instance.SavedGame;
                mGame.OpenWithAutomaticConflictResolution(
                    "save",
                    DataSource.ReadCacheOrNetwork,
                    ConflictResolutionStrategy.UseLongestPlaytime,
                    LoadGameOpened);

                gm.Loading.SetActive(true);
            }
            else
            {
                    Debug.Log("Login fail");
                    gm.Loading.SetActive(false);
                    gm.OneButtonSetting("Please check cloud server login status.", "close");
                    gm.OneButtonClick();
            }
        });
    }

    #region Saved game callbacks

    public void LoadGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            string filename = game.Filename;
            Debug.Log("opening saved game:  " + game);

            if (mSaving)
            {
                // While saving, an empty filename falls back to "save" followed by the current
                // time in binary form.
                if (filename == null || filename.Length == 0)
                {
                    filename = "save" + DateTime.Now.ToBinary();
                }
            }

            // The state text only records progress; the file is then opened again by name and
            // handled by SavedGameOpened.
            if (mSaving)
            {
                slot0.State = "Saving to " + filename;
            }
            else
            {
                slot0.State = "Loading from " + filename;
            }

            ((PlayGamesPlatform)Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
                        filename,
                        DataSource.ReadCacheOrNetwork,
                        ConflictResolutionStrategy.UseLongestPlaytime,
                        SavedGameOpened);

        }
        else
        {
            // On failure the loading overlay closes and the player is told the download failed.
            Debug.LogWarning("Error selecting save game: " + status);
            gm.Loading.SetActive(false);
            gm.OneButtonSetting("Data download from the cloud server failed.  Please check cloud server login status.", "close");
            gm.OneButtonClick();
        }
    }

    public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            // mSaving decides whether the opened handle is written or read.
            if (mSaving)
            {
                slot0.State = "Opened, now writing";
                Debug.Log("Saving to "+game);

                // Serializes the whole slot0, including the Data string copied in by SaveButton.
                byte[] data = slot0.ToBytes();

                // The metadata records slot0's total playing time, which the UseLongestPlaytime
                // strategy compares when resolving later conflicts.
                TimeSpan playedTime = slot0.TotalPlayingTime;
                SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
                builder = builder
                    .WithUpdatedPlayedTime(playedTime)
                    .WithUpdatedDescription("Saved Game at " + DateTime.Now);

                SavedGameMetadataUpdate updatedMetadata = builder.Build();
                ((PlayGamesPlatform)Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, data, SavedGameWritten);
            }
            else
            {
                slot0.State = "Opened, reading...";
                ((PlayGamesPlatform)Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
            }
        }
        else
        {
            // On failure the loading overlay closes and the player is told the save or the
            // download failed.
            Debug.LogWarning("Error opening game: " + status);
            gm.Loading.SetActive(false);
            gm.OneButtonSetting(mSaving ? "Failed to save to the cloud server.  Please check cloud server login status." : "Data download from the cloud server failed.  Please check cloud server login status.", "close");
            gm.OneButtonClick();
        }
    }

    /// <summary>
    /// Replaces the local data with the downloaded string through DataUtil.SaveAllData.
    /// </summary>
    public void DataLoad(string str)
    {
        Debug.Log("str:" + str);
        DataUtil.SaveAllData(str);
    }

    public void SavedGameLoaded(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("SaveGameLoaded, success=" + status);
            slot0 = GameData.FromBytes(data); //將byte資料轉回GameData
            Debug.Log("SaveGameLoaded !!!, data=" + slot0.Data);

            // Local data is overwritten before the success message appears.
            DataLoad(slot0.Data);

            gm.Loading.SetActive(false);
            // Passes "suceess" as the second argument where every other message passes "close".
            gm.OneButtonSetting("Data download from the cloud server successful.  Game will restart automatically.", "suceess");
            gm.OneButtonClick();
        }
        else
        {
            Debug.LogWarning("Error reading game: " + status);
            gm.Loading.SetActive(false);
            gm.OneButtonSetting("Data download from the cloud server failed.  Please check cloud server login status.", "close");
            gm.OneButtonClick();
        }
    }

    public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Debug.Log("Game !!!" + game.Description + " written");
            slot0.State = "Saved!";
            gm.Loading.SetActive(false);
            gm.OneButtonSetting("Saved to the cloud server.", "close");
            gm.OneButtonClick();
        }
        else
        {
            gm.Loading.SetActive(false);
            gm.OneButtonSetting("Failed to save to the cloud server.  Please check cloud server login status.", "close");
            gm.OneButtonClick();
        }
    }

    #endregion

    /// <summary>
    /// Holds the data being saved or the last data loaded, and is replaced whole on load.
    /// </summary>
    GameData slot0;

    Texture2D mScreenImage;
    /// <summary>
    /// Shared by both open paths; it picks the branch in LoadGameOpened and SavedGameOpened and
    /// chooses the failure text.
    /// </summary>
    bool mSaving;

    /// <summary>
    /// Replaces slot0 outright; InitConfig uses it to seed a new GameData.
    /// </summary>
    public void SetSolt0(GameData _slot0)
    {
        slot0 = _slot0;
    }
}
