/*
 * Drives the end-of-round UI: a timed continue offer, the game-over summary, a native ad popup,
 * and share and reward buttons, passing ad and share requests on to gameManager.apm. The main path
 * starts in ContinueGame, which waits, shows the continue popup and counts down while
 * RubyContinue, FreeContinueOk or ContinueClose change shared flags. When the countdown runs out,
 * or the popup closes without a continue, GameOver shows the results. GameOver stores gold, stars,
 * scores and play counts through DataUtil and unlocks achievements through GooglePlayGame. The
 * three private flags carry state between the button handlers and the running coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class GameUIManager : MonoBehaviour {

	public Canvas m_canvas;
	public GameObject continuePopup;
	public GameObject gameOverPopup;
	public GameManager gameManager;
	public GameObject OneButtonPopup;
	public GameObject fackBookAdPopup;

	/// <summary>
	/// Set by any button that ends the countdown; ContinueGame's loop polls it each second and
	/// clears it afterwards.
	/// </summary>
	private bool isContinueClose = false;
	/// <summary>
	/// True only when the player took a continue, so ContinueGame skips GameOver; ContinueGame
	/// resets it to false.
	/// </summary>
	private bool isContinue = false;
	/// <summary>
	/// Set after the first continue and never cleared in this class, so any later ContinueGame goes
	/// straight to GameOver.
	/// </summary>
	private bool isContinueOne = false;

	private void Start(){
	}

	public void ContinueClose(){
		isContinueClose = true;
	}

	/// <summary>
	/// Paid continue that subtracts two rubies, e.g. 3 becomes 1; setting both flags lets
	/// ContinueGame leave its loop and skip GameOver.
	/// </summary>
	public void RubyContinue(){
		isContinueClose = true;
		isContinue = true;
		continuePopup.GetComponent<PlayPopup> ().Close2 ();
		gameManager.ContinueReset ();
		DataUtil.SetRuby (DataUtil.GetRuby () - 2);
		isContinueOne = true;
	}

	/// <summary>
	/// Same flag changes and reset as RubyContinue, without the ruby cost.
	/// </summary>
	public void FreeContinueOk(){
		isContinueClose = true;
		isContinue = true;
		continuePopup.GetComponent<PlayPopup> ().Close2 ();
		gameManager.ContinueReset ();
		isContinueOne = true;
	}

	/// <summary>
	/// Only asks the Android side for a free-continue ad; the continue itself is applied in
	/// FreeContinueOk.
	/// </summary>
	public void FreeContinue(){
         gameManager.apm.CallAndroid_Free_Continue_AD("1");
	}

    public void FreeAd(){
        gameManager.apm.CallAndroid_Free_Game_AD("1");
    }

    /// <summary>
    /// Grants one ruby, shows a one-button notice, and refreshes the ruby count on the game-over
    /// popup so it matches the new balance.
    /// </summary>
    public void FreeGameSceneOk(){
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = OneButtonPopup;
        MasterAudio.PlaySound("continue");
        OneButtonPopup.transform.GetChild(1).GetComponent<Text>().text = "Got a One Ruby!";
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
        DataUtil.SetRuby(DataUtil.GetRuby() + 1);
        gameOverPopup.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = DataUtil.GetRuby().ToString();
    }

    /// <summary>
    /// Expects at least six '$'-separated fields: 0, 2 and 3 fill texts, 1 and 4 are not read, and
    /// 5 is fetched as an image URL. The sprite appears only when a texture comes back, and the
    /// request is disposed either way.
    /// </summary>
    public IEnumerator FacebookGameAd(string FacebookAdArg){
        PopupOpener opener = new PlayPopupOpener();
        opener.popupPrefab = fackBookAdPopup;
        opener.m_canvas = m_canvas;
        opener.OpenPopup2();
        string[] arg = FacebookAdArg.Split('$');
        fackBookAdPopup.transform.GetChild(1).GetComponent<Text>().text = arg[0];
        fackBookAdPopup.transform.GetChild(2).GetComponent<Text>().text = arg[2];
        fackBookAdPopup.transform.GetChild(4).GetChild(1).GetComponent<Text>().text = arg[3];
        WWW www = new WWW(arg[5]);
        // Yielding the WWW suspends the coroutine until the download finishes.
        yield return www;
        Texture2D mTex = www.texture;
        if (mTex != null){
            Image img = fackBookAdPopup.transform.GetChild(0).GetChild(9).GetComponent<Image>();
            img.sprite = Sprite.Create(mTex,new Rect(0,0, mTex.width, mTex.height),new Vector2(0.5f,0.5f));
            img.gameObject.SetActive(true);
        }
        www.Dispose();
    }

    public void FackbookAdClick(){
        gameManager.apm.CallAndroid_facebookGameAdClick("1");
    }

    /// <summary>
    /// Two-step control: if child 6 sits at x 360 or more, it slides to 250, the label scales open
    /// and AdChoiceReset folds it back after three seconds; a click while it is open goes to the
    /// Android side instead.
    /// </summary>
    public void AdchoicesClick(){
        Transform adchoices = fackBookAdPopup.transform.GetChild(6);
        Transform adchoicesText = fackBookAdPopup.transform.GetChild(7);
        if (adchoices.localPosition.x >= 360){
            adchoices.DOLocalMoveX(250, 0.3f);
            adchoicesText.DOScaleX(1,0.3f);
            // StopAllCoroutines stops every coroutine on this component, not only an earlier
            // AdChoiceReset, so the three-second timer restarts from this click.
            StopAllCoroutines();
            StartCoroutine(AdChoiceReset());
        }else{
        gameManager.apm.CallAndroid_AdChoice("2");
        }
    }

    public IEnumerator AdChoiceReset(){
        Transform adchoices = fackBookAdPopup.transform.GetChild(6);
        Transform adchoicesText = fackBookAdPopup.transform.GetChild(7);
        yield return new WaitForSeconds(3.0f);
        // Moving back to 360 restores the collapsed position that AdchoicesClick tests for.
        adchoices.DOLocalMoveX(360, 0.15f);
        adchoicesText.DOScaleX(0, 0.1f);
    }

	/// <summary>
	/// Waits 1.6 seconds, then offers a continue only if none was taken yet; otherwise it calls
	/// GameOver directly.
	/// </summary>
	public IEnumerator ContinueGame(){
		yield return new WaitForSeconds(1.6f);
		if (!isContinueOne) {
			MasterAudio.PlaySound ("popopen");
			PopupOpener opener = new PlayPopupOpener ();
			opener.popupPrefab = continuePopup;
			opener.m_canvas = m_canvas;
			opener.OpenPopup2 ();
			// Below two rubies the paid option is disabled: the label changes and child 1 of the
			// popup's third child is hidden.
			if (DataUtil.GetRuby() < 2) {
				continuePopup.transform.GetChild (2).GetChild (0).GetComponent<Text> ().text = "Not enough Ruby";
				continuePopup.transform.GetChild (2).GetChild (1).gameObject.SetActive (false);
			} else {
				continuePopup.transform.GetChild (2).GetChild (0).GetComponent<Text> ().text = "Ruby Continue";
				continuePopup.transform.GetChild (2).GetChild (1).gameObject.SetActive (true);
			}
			Text timeText = continuePopup.transform.GetChild (1).GetComponent<Text> ();
			timeText.text = "5";
			// Counts down from 5, decrementing the text once a second, so after five ticks it
			// reads 0 and the popup closes with no continue. A button press sets isContinueClose,
			// and the loop exits at its next check.
			while(!isContinueClose) {
				yield return new WaitForSeconds (1);
				timeText.rectTransform.DOPunchScale (new Vector3 (1, 1, 1), 0.5f, 3, 1);
				timeText.text = (int.Parse (timeText.text) - 1).ToString ();
				if (timeText.text.Equals ("0") && !isContinueClose) {
					timeText.text = "0";
					continuePopup.GetComponent<PlayPopup> ().Close2();
					break;
				}
			}

			// Cleared so the next call starts a fresh countdown; with no continue taken, which
			// includes ContinueClose, GameOver follows half a second later.
			isContinueClose = false;
			if (isContinue) {
				isContinue = false;
			} else {
				yield return new WaitForSeconds (0.5f);
				GameOver();
			}

		} else {
			GameOver();
		}
	}

	/// <summary>
	/// Shows the results popup and commits the round: gold is added, stars are stored only if
	/// higher than the saved value, and the play count grows by one.
	/// </summary>
	public void GameOver(){
		MasterAudio.PlaySound("gameover");
		PopupOpener opener = new PlayPopupOpener ();
		opener.popupPrefab = gameOverPopup;
		opener.m_canvas = m_canvas;
		opener.OpenPopup2 ();
		gameOverPopup.transform.GetChild (1).GetChild (3).GetComponent<Text> ().text = DataUtil.GetRuby().ToString();
		gameOverPopup.transform.GetChild (1).GetChild (4).GetComponent<Text> ().text = "+"+gameManager.gold.ToString();
		DataUtil.SetGold (DataUtil.GetGold () + gameManager.gold);
		if (DataUtil.GetStar (gameManager.musicData.Key) < gameManager.star) {
			DataUtil.SetStar (gameManager.star, gameManager.musicData.Key);
		}

		if (gameManager.star > 0) {
			gameOverPopup.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Complete!";
		} else {
			gameOverPopup.transform.GetChild (1).GetChild (0).GetComponent<Text> ().text = "Fail!";
		}

		// Swaps the first star icons, e.g. for star 2 children 0 and 1 of one group are hidden and
		// those of the other group shown.
		for(int i = 0; i < gameManager.star;i++){
			gameOverPopup.transform.GetChild (2).GetChild (1).GetChild (i).gameObject.SetActive (false);
			gameOverPopup.transform.GetChild (2).GetChild (2).GetChild (i).gameObject.SetActive (true);
		}

		DataUtil.SetTotalPlay (DataUtil.GetTotalPlay () + 1);
		// Thresholds are checked on every game over, so ones already passed are reported again
		// each time.
		if (DataUtil.GetTotalPlay () >= 50) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_13");
		}
		if (DataUtil.GetTotalPlay () >= 100) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_14");
		}
		if (DataUtil.GetTotalPlay () >= 1000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_15");
		}
		if (DataUtil.GetTotalPlay () >= 5000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_16");
		}

		// int.Parse throws if the score text is not a plain integer, which would stop the rest of
		// this method.
		int score = int.Parse(gameManager.txtScore.text);
		gameOverPopup.transform.GetChild (1).GetChild (1).GetComponent<Text> ().text = score.ToString ();

		// The leaderboard report and score achievements happen only when this score beats the
		// stored best for the song key.
		if (DataUtil.GetTopScore (gameManager.musicData.Key) < score) {
			DataUtil.SetTopScore (score, gameManager.musicData.Key);
			GooglePlayGame.Instance.ReportScore (score, gameManager.musicData.RANK_KEY);
			if (score >= 100) {
				GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_17");
			}
			if (score >= 300) {
				GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_18");
			}
			if (score >= 500) {
				GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_19");
			}
			if (score >= 1000) {
				GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_20");
			}
			if (score >= 2000) {
				GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_21");
			}
		}
		gameOverPopup.transform.GetChild (1).GetChild (2).GetComponent<Text> ().text = "Top:"+DataUtil.GetTopScore (gameManager.musicData.Key).ToString();

		// Every round's score adds to experience and total score, whether or not it is a new best.
		DataUtil.SetExp (DataUtil.GetExp()+score);
		DataUtil.SetTotalScore (DataUtil.GetTotalScore () + score);

		if (DataUtil.GetTotalScore () >= 5000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_23");
		}
		if (DataUtil.GetTotalScore () >= 10000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_24");
		}
		if (DataUtil.GetTotalScore () >= 50000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_25");
		}
	}

	public void GoSongListClick(){
        gameManager.apm.CallAndroid_facebookGameAdCall("1");
	}

    public void FacebookFail(){
        // The color is (61, 192, 222) over 255 with full alpha, and the fade lasts three seconds.
        new SceneTransition {scene = "LevelScenePortrait",duration = 3f,color = new Vector4(61f / 255f, 192f / 255f, 222f / 255f,1)}.PerformTransition();
    }

    public void ShareClick(){
		string shareText = "Create sweet melody with a touch of your fingertip.\nNo special skills needed, this game asks of you is an attentive mind and fast fingers!!\nplay "
			+ gameManager.musicData.TITLE +" and get "+ gameManager.txtScore.text  +" points to win.\n\nhttps://play.google.com/store/apps/details?id=com.example.musicgame";
		gameManager.apm.CallAndroid_Share(shareText);
    }

    /// <summary>
    /// Counts shares and unlocks achievements as the stored count reaches each threshold.
    /// </summary>
    public void ShareAchievement(){
        DataUtil.SetShare(DataUtil.GetShare() + 1);
        if (DataUtil.GetShare() >= 10) {
            GooglePlayGame.Instance.unAchievement("YOUR_ACHIEVEMENT_ID_26");
        }
        if (DataUtil.GetShare() >= 20) {
            GooglePlayGame.Instance.unAchievement("YOUR_ACHIEVEMENT_ID_27");
        }
        if (DataUtil.GetShare() >= 50) {
            GooglePlayGame.Instance.unAchievement("YOUR_ACHIEVEMENT_ID_28");
        }

        if (DataUtil.GetShare () >= 5000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_23");
		}
		if (DataUtil.GetShare () >= 10000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_24");
		}
		if (DataUtil.GetShare () >= 50000) {
			GooglePlayGame.Instance.unAchievement ("YOUR_ACHIEVEMENT_ID_25");
		}
    }

}
