/*
 * Drives the portrait game scene through the Play harness as a player would, and checks what it
 * prints and what it stores. Start saves the chosen song key and opens the scene past its opening.
 * TapNext, TapAll and Chicks then step time in 0.02 s waits, tapping the lane of the earliest live
 * chick once it is within 3 units of the camera orbit, and Chicks records each new chick's lane,
 * sound and time. The tests cover note timing and lanes, scoring and gold, waves, losing,
 * continues, results, saved progress and the results screen's buttons. Each test begins with
 * Play.Fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// A property, so each use looks the GameManager up again instead of keeping one from an
	/// earlier run or scene.
	/// </summary>
	static GameManager Game => Play.Find<GameManager>();

	// The round from the start popup's Start, as the song list leaves it: the song's key stored, the game opened.
	static string Start(string song, params string[] commands)
	{
		DataUtil.SetSelectSongKey(song);
		// The 5.2 s wait matches the opening traced in the first test: Ready after 1.1 s, Start! 2
		// s later and the lanes 2.1 s after that, and 1.1 + 2 + 2.1 = 5.2, so the given commands
		// run once chicks can come.
		return Play.Run("GameScenePortrait", new[] { "wait 5.2" }.Concat(commands).ToArray());
	}

	/// <summary>
	/// The active chick with the lowest noteCount is the earliest note still on the floor; inactive
	/// chicks are left out.
	/// </summary>
	static Transform NextChick() => Game.chickList.Where(c => c.gameObject.activeSelf).OrderBy(c => c.GetComponent<ChickDetect>().noteCount).FirstOrDefault();

	// The next chick once it is near the penguins, when a player taps.
	static ChickDetect NearChick()
	{
		var next = NextChick();
		// Only z is compared, against the camera orbit's local z, and any gap under 3 counts as
		// near, including a chick already level with or behind the orbit.
		return next != null && next.localPosition.z - Game.cameraOrbit.transform.localPosition.z < 3 ? next.GetComponent<ChickDetect>() : null;
	}

	// Waits, as a player does, for the next chick to come near, then taps its lane (or the lane given).
	static string TapNext(int? lane = null)
	{
		var printed = new StringBuilder();
		// 1000 waits of 0.02 s give a chick up to 20 s to come near before the exception fails the
		// test.
		for (int i = 0; i < 1000; i++)
		{
			var near = NearChick();
			if (near != null)
				return printed + Play.Then("click Lane" + (lane ?? near.groundIndex));
			// Output from every wait is kept and returned ahead of the click's, so callers can
			// look for sounds printed while waiting.
			printed.Append(Play.Then("wait 0.02"));
		}
		throw new Exception("no chick came");
	}

	/// <summary>
	/// Taps the given number of chicks in turn, each on its own lane, and joins everything that was
	/// printed.
	/// </summary>
	static string TapAll(int notes) => string.Concat(Enumerable.Range(0, notes).Select(_ => TapNext()));

	// Plays along, tapping each chick as it comes near, and records each chick as it comes: its lane, its sound and
	// the time it came.
	static List<(int lane, string sound, double time)> Chicks(int count)
	{
		var seen = new List<(int, string, double)>();
		// A chick counts again when its noteCount changes, because HashSet.Add in the Where below
		// returns false only for a pair already seen, so a chick object shown again for a later
		// note is recorded as new.
		var known = new HashSet<(ChickDetect, int)>();
		// t adds one Engine.FrameTime per step; the 20 s cap ends the loop if fewer chicks come,
		// leaving the caller's asserts to catch the shortfall.
		for (double t = 0; seen.Count < count && t < 20; t += Engine.FrameTime)
		{
			foreach (var c in Game.chickList.Select(c => c.GetComponent<ChickDetect>()).Where(c => known.Add((c, c.noteCount))))
				seen.Add((c.groundIndex, c.playSoundfileName, t));
			var near = NearChick();
			if (near != null)
				Play.Then("click Lane" + near.groundIndex);
			else
				Play.Then("wait 0.02");
		}
		return seen;
	}

	static void Near(double expected, double actual) => Assert.InRange(actual, expected - 0.03, expected + 0.03);

	[Fact]
	public void ARoundStartsThenChicksComeDownTheirLanesInTheSongsOrder()
	{
		Play.Fresh();
		// Plays Cell0 from the song list through its start popup's Start; 1.1 s later only the
		// Ready text shows.
		string ready = Play.Run("LevelScenePortrait", "wait 0.1", "click Cell0/Play", "click Start", "wait 1.1", "show");
		Assert.Contains("Ready: Ready", ready);
		Assert.DoesNotContain("Start: Start!", ready);
		string start = Play.Then("wait 2", "show");
		Assert.Contains("Start: Start!", start);
		Assert.DoesNotContain("Lane0", start);
		Play.Then("wait 2.1");
		// The lanes appear with the camera in its play view, at field of view 50 and local
		// position (0, 10, -1.2).
		Assert.Equal(50, Game.camera.GetComponent<Camera>().fieldOfView, 3);
		Assert.Equal(new Vector3(0, 10, -1.2f), Game.camera.transform.localPosition);
		Assert.Contains("Lane0/Label: Lane 0", Play.Then("show"));

		var chicks = Chicks(8);
		// With BEAT_RATE 0.5 in the song data, chicks one beat apart come 0.5 s apart, and the 1.0
		// s gap before the eighth chick is two beats.
		Assert.Equal(new[] { 0, 0, 2, 2, 1, 1, 2, 3 }, chicks.Select(c => c.lane));
		Assert.Equal("C41_piano", chicks[0].sound);
		Assert.Equal("C46_piano", chicks[4].sound);
		Near(0.5, chicks[1].time - chicks[0].time);
		Near(1.0, chicks[7].time - chicks[6].time);
		// Each chick is a child of the ground lane whose child index is its groundIndex, which
		// ties a lane number to a place on the floor.
		foreach (var chick in Game.chickList)
			Assert.Equal(Game.groundAllObject.transform.GetChild(chick.GetComponent<ChickDetect>().groundIndex), chick.parent);
	}

	[Fact]
	public void RestsHoldTheirLengthSharpsAreNamedAndChordsSpreadOverFreeLanes()
	{
		Play.Fresh();
		// Instrument 2 gives sounds with the _guiter suffix in place of _piano.
		DataUtil.SetCurrentInstrument(2);
		Start("furelise");
		var elise = Chicks(12);
		Assert.Equal("C53_guiter", elise[0].sound);
		// A sharp keeps the # in its sound name, as C52# shows here.
		Assert.Equal("C52#_guiter", elise[1].sound);
		Assert.Equal(new[] { 2, 1, 2, 1, 2, 0 }, elise.Take(6).Select(c => c.lane));
		Assert.Equal("C41_guiter", elise[9].sound);
		// A quarter note, then an eighth rest.
		Near(0.75, elise[9].time - elise[8].time);

		Play.Fresh();
		Start("odetojoy");
		// Fourteen taps bring the song to a chord: Chicks(3) then sees three chicks in lanes 2, 0
		// and 1 at the same time, all carrying note 15.
		TapAll(14);
		var chord = Chicks(3);
		Assert.Equal(new[] { 2, 0, 1 }, chord.Select(c => c.lane));
		Near(chord[0].time, chord[2].time);
		Assert.All(Game.chickList, c => Assert.Equal(15, c.GetComponent<ChickDetect>().noteCount));
	}

	[Fact]
	public void FloorSegmentsAreRecycledAhead()
	{
		Play.Fresh();
		Start("twinkle");
		var ahead = Play.Find("Design").transform;
		// At the start two floor segments are active, at z 0 and z 34.1.
		Assert.Equal(new[] { 0f, 34.1f }, Enumerable.Range(0, ahead.childCount).Select(i => ahead.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => (float)Math.Round(t.localPosition.z, 1)));
		Chicks(14);
		Assert.True(Game.cameraOrbit.transform.localPosition.z > 35);
		// Once the camera orbit has passed z 35, the segment at 0 has moved two segment lengths
		// ahead to 68.2 (0 + 2 × 34.1). The positions are sorted because the moved segment need
		// not come last among the children.
		Assert.Equal(new[] { 34.1f, 68.2f }, Enumerable.Range(0, ahead.childCount).Select(i => ahead.GetChild(i)).Where(t => t.gameObject.activeSelf).Select(t => (float)Math.Round(t.localPosition.z, 1)).OrderBy(z => z));
	}

	[Fact]
	public void AHitScoresSoundsAndPaysGoldEachFifthNote()
	{
		Play.Fresh();
		Start("twinkle");
		string hit = TapNext();
		Assert.Contains("[sound] C41_piano", hit);
		Assert.Contains("[activity] vibrate", hit);
		Assert.Equal("1", Game.txtScore.text);
		Assert.Contains(Engine.Objects, g => g.name == "PartcleHit(Clone)");

		string more = TapAll(5);
		// Of the five hits after the first, only note 5 is a multiple of 5 among notes 2 to 6, so
		// gold and goodsound play once each, gold reaches 1 and the score reaches 6.
		Assert.Equal(1, more.Split("[sound] gold").Length - 1);
		Assert.Equal(1, more.Split("[sound] goodsound").Length - 1);
		Assert.Equal("1", Game.txtGold.text);
		Assert.Equal("6", Game.txtScore.text);

		// With no-vibration stored, the next hit must send no vibrate to the activity.
		DataUtil.SetNoVibration(true);
		Assert.DoesNotContain("vibrate", TapNext());
	}

	[Fact]
	public void TheLastNoteStartsAFasterWaveWithAStar()
	{
		Play.Fresh();
		Start("twinkle");
		// Fourteen hits finish the song once, which plays the drum and starts wave 1 with a star.
		string wave = TapAll(14);
		Assert.Contains("[sound] drum", wave);
		Assert.Contains("Wave: wave 1", Play.Then("show"));
		Assert.Equal(1, Game.star);
		Assert.True(Play.Find("WaveStar").transform.GetChild(1).GetChild(0).gameObject.activeSelf);
		// Each wave speeds the round: the beat rate falls from 0.5 to 0.4 here and to 0.37 after
		// the second wave, and wave 1 sets chick speed 13 and size 2.5.
		Assert.Equal(0.4f, Game.beatRate, 3);
		Assert.Equal(13f, Game.chickSpeed, 3);
		Assert.Equal(2.5f, Game.chickSize, 3);

		var next = Chicks(2);
		// The 0.4 s gap and the 2.5 scale show that the new values reach chicks spawned after the
		// wave starts.
		Near(0.4, next[1].time - next[0].time);
		Assert.Equal(2.5f, Game.chickList[0].localScale.x);
		TapAll(14);
		Assert.Equal(2, Game.star);
		Assert.Equal(0.37f, Game.beatRate, 3);
		Assert.Equal("8", Game.txtGold.text);
	}

	[Fact]
	public void ATapOnAnEmptyLaneLosesTheRound()
	{
		Play.Fresh();
		Start("twinkle");
		// Tapping lane 3 as the first chick comes near is a miss, since that chick is on another
		// lane.
		string miss = TapNext(3);
		Assert.Contains("[sound] miss1", miss);
		Assert.True(Game.isKill);
		Assert.DoesNotContain("ContinuePopup", Play.Then("wait 1.5", "show"));
		// The continue popup opens between 1.5 s and 1.7 s after the loss, with its countdown
		// starting at 5.
		Assert.Contains("ContinuePopup/Time: 5", Play.Then("wait 0.2", "show"));
	}

	[Fact]
	public void ATapThatSkipsANoteLosesTheRound()
	{
		Play.Fresh();
		Start("furelise");
		while (Game.chickList.Count < 2) Play.Then("wait 0.02");
		var second = Game.chickList[1].GetComponent<ChickDetect>();
		// Tapping the second chick's lane before the first chick has been hit still plays a hit
		// sound, but the round is lost.
		string skip = Play.Then("click Lane" + second.groundIndex);
		Assert.Contains("[sound] hit1", skip);
		Assert.True(Game.isKill);
		Assert.Contains("ContinuePopup/", Play.Then("wait 1.7", "show"));
	}

	[Fact]
	public void AChickReachingThePenguinsLosesTheRound()
	{
		Play.Fresh();
		Start("twinkle");
		// Without taps, the first chick reaches the penguins within 2 s of the lanes appearing and
		// plays miss; die follows within a further second.
		string late = Play.Then("wait 2");
		Assert.Contains("[sound] miss", late);
		Assert.Contains("[sound] die", Play.Then("wait 1"));
		Assert.Contains("ContinuePopup/", Play.Then("wait 1.7", "show"));
	}

	[Fact]
	public void ARubyContinueResumesTheSongWhereItStopped()
	{
		Play.Fresh();
		DataUtil.SetRuby(3);
		Start("twinkle");
		TapAll(3);
		TapNext(3);
		// noteCount at the loss is the number of notes spawned, which is also the index in notes
		// below of the first note not yet spawned.
		int spawned = Game.noteCount;
		string offer = Play.Then("wait 2.7", "show");
		// One second after the popup opened, the countdown shows 4.
		Assert.Contains("ContinuePopup/Time: 4", offer);
		Assert.Contains("ContinuePopup/RubyContinue/Message: Ruby Continue", offer);
		Assert.Contains("[sound] continue", Play.Then("click RubyButton"));
		// The ruby continue costs two rubies: 3 - 2 = 1.
		Assert.Equal(1, DataUtil.GetRuby());
		Assert.DoesNotContain("ContinuePopup", Play.Then("wait 1.2", "show"));

		int before = Game.chickList.Count;
		// The chick left from before the loss is tapped first; C45 is notes[3], the note after the
		// three hits.
		Assert.Contains("[sound] C45_piano", Play.Then("click Lane" + NextChick().GetComponent<ChickDetect>().groundIndex));
		Assert.False(Game.isKill);
		var resumed = Chicks(before).Last();
		string[] notes = { "41", "41", "45", "45", "46", "46", "45", "44" };
		// The last chick recorded must play notes[spawned], the first note not spawned before the
		// loss, and noteCount must have grown by exactly one.
		Assert.Equal("C" + notes[spawned] + "_piano", resumed.sound);
		Assert.Equal(spawned + 1, Game.noteCount);
		TapNext(0);
		// After this second loss the results are expected within 1.8 s, well before the 1.7 + 5.6
		// s the continue offer takes to run out in the test below.
		Assert.Contains("GameOverPopup/Result/Result: Fail!", Play.Then("wait 1.8", "show"));

		// Past a rest, the song resumes at the first note not yet spawned.
		Play.Fresh();
		DataUtil.SetRuby(2);
		Start("furelise");
		TapAll(7);
		TapNext(3);
		Assert.Equal(10, Game.noteCount);
		Play.Then("wait 2.7", "click RubyButton", "wait 1.2");
		int left = Game.chickList.Count;
		Play.Then("click Lane" + NextChick().GetComponent<ChickDetect>().groundIndex);
		Assert.Equal("C43_piano", Chicks(left).Last().sound);
	}

	[Fact]
	public void FewerThanTwoRubiesOfferOnlyTheFreeContinueAndZeroEndsTheRound()
	{
		Play.Fresh();
		DataUtil.SetRuby(1);
		Start("twinkle");
		TapNext(3);
		string offer = Play.Then("wait 1.7", "show");
		// With one ruby, below the two a ruby continue costs, the popup offers only the free
		// continue.
		Assert.Contains("ContinuePopup/RubyContinue/Message: Not enough Ruby", offer);
		Assert.DoesNotContain("RubyButton", offer);
		// The countdown of 5 runs out within 5.6 s of the popup opening, and the round then goes
		// to the results as Fail!.
		string over = Play.Then("wait 5.6", "show");
		Assert.DoesNotContain("ContinuePopup/", over);
		Assert.Contains("GameOverPopup/Result/Result: Fail!", over);
	}

	[Fact]
	public void AFreeContinueComesFromARewardedAd()
	{
		Play.Fresh();
		Start("twinkle");
		TapNext(3);
		string ad = Play.Then("wait 1.7", "click FreeContinue", "wait 0.1", "show");
		Assert.Contains("rewarded ad finished", ad);
		Assert.DoesNotContain("ContinuePopup/", ad);
		// The ad's reward sets continueOk and the round goes on, with no results appearing over
		// the next 6 s.
		Assert.True(Game.continueOk);
		Play.Then("wait 6");
		Assert.DoesNotContain("GameOverPopup/", Play.Then("show"));
	}

	[Fact]
	public void ResultsAreShownSavedAndReported()
	{
		Play.Fresh();
		DataUtil.SetTotalPlay(49);
		DataUtil.SetTotalScore(4990);
		DataUtil.SetTopScore(5, "twinkle");
		DataUtil.SetGold(10);
		Start("twinkle");
		// Logged in before the hits, so the results' reports can be checked on
		// PlayGamesPlatform.Instance.
		GooglePlayGame.Instance.Login();
		TapAll(16);
		TapNext(3);
		string results = Play.Then("wait 1.7", "click NoThanks", "wait 1.6", "show");
		Assert.DoesNotContain("ContinuePopup/", results);
		// Sixteen hits pass the song's 14 notes once, so the round ends Complete! with one star
		// even though it was lost.
		Assert.Contains("GameOverPopup/Result/Result: Complete!", results);
		Assert.Contains("GameOverPopup/Result/Score: 16", results);
		Assert.Contains("GameOverPopup/Result/Top: Top:16", results);
		Assert.Contains("GameOverPopup/Result/Gold: +4", results);
		Assert.Contains("GameOverPopup/Result/Ruby: 0", results);
		Assert.Contains("GameOverPopup/Stars/Full/Star0: [image star]", results);
		// The saved totals add this round: gold 10 + 4 = 14, plays 49 + 1 = 50 and total score
		// 4990 + 16 = 5006. The top score 16 replaces the stored 5, and exp grows by the score.
		Assert.Equal(14, DataUtil.GetGold());
		Assert.Equal(1, DataUtil.GetStar("twinkle"));
		Assert.Equal(50, DataUtil.GetTotalPlay());
		Assert.Equal(16, DataUtil.GetTopScore("twinkle"));
		Assert.Equal(16, DataUtil.GetExp());
		Assert.Equal(5006, DataUtil.GetTotalScore());
		Play.Then("wait 0.1");
		Assert.Equal(16, PlayGamesPlatform.Instance.best["PLACEHOLDER_LEADERBOARD_TWINKLE_TWINKLE_A_LITTLE_STAR"]);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_13", PlayGamesPlatform.Instance.unlocked);
		Assert.Contains("YOUR_ACHIEVEMENT_ID_23", PlayGamesPlatform.Instance.unlocked);
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_14", PlayGamesPlatform.Instance.unlocked);
	}

	[Fact]
	public void ALowerScoreKeepsTheTopAndTheBestStars()
	{
		Play.Fresh();
		DataUtil.SetTopScore(50, "twinkle");
		DataUtil.SetStar(3, "twinkle");
		Start("twinkle");
		TapAll(2);
		TapNext(3);
		Play.Then("wait 1.7", "click NoThanks", "wait 1.6");
		Assert.Equal(50, DataUtil.GetTopScore("twinkle"));
		Assert.Equal(3, DataUtil.GetStar("twinkle"));
		// The lower round still adds its score of 2 to exp, while the top score and stars stay.
		Assert.Equal(2, DataUtil.GetExp());
	}

	/// <summary>
	/// Loses at once on lane 3, declines the continue and waits for the results, leaving a round
	/// scored 0.
	/// </summary>
	static string Results()
	{
		Start("twinkle");
		TapNext(3);
		return Play.Then("wait 1.7", "click NoThanks", "wait 1.6");
	}

	[Fact]
	public void ShareSendsTheTextAndCountsTheShare()
	{
		Play.Fresh();
		// Nine earlier shares, so this share brings the count to 10, after which achievement 26 is
		// expected.
		DataUtil.SetShare(9);
		Results();
		GooglePlayGame.Instance.Login();
		string shared = Play.Then("click Share", "wait 0.1");
		Assert.Contains("[activity] share: Create sweet melody", shared);
		// The share text names the song title and the round's score, which is 0 here.
		Assert.Contains("play Twinkle Twinkle Little Star and get 0 points to win.", shared);
		Assert.Equal(10, DataUtil.GetShare());
		Play.Then("wait 0.1");
		Assert.Contains("YOUR_ACHIEVEMENT_ID_26", PlayGamesPlatform.Instance.unlocked);
	}

	[Fact]
	public void RestartAndTheSongListButtonLeadToTheSongList()
	{
		Play.Fresh();
		Results();
		Assert.Contains("[scene] LevelScenePortrait", Play.Then("click Restart", "wait 0.1"));

		Play.Fresh();
		Results();
		string back = Play.Then("click SongList", "wait 0.1");
		// With no ad filled, the game ad step logs no ad and the song list loads right away.
		Assert.Contains("game ad: no ad", back);
		Assert.Contains("[scene] LevelScenePortrait", back);
	}

	[Fact]
	public void TheGameAdShowsWhenOneFills()
	{
		Play.Fresh();
		// STANDIN_AD supplies an ad to fill, and its first $-separated field is the title shown.
		Environment.SetEnvironmentVariable("STANDIN_AD", "Warm Shoes$-$For cold feet$Install$-$-");
		Results();
		string ad = Play.Then("click SongList", "wait 0.1", "show");
		Assert.Contains("GameAdPopup/AdTitle: Warm Shoes", ad);
		Assert.Contains("game ad clicked", Play.Then("click GameAdPopup/AdAction"));
		// Closing the ad popup goes on to the song list.
		Assert.Contains("[scene] LevelScenePortrait", Play.Then("click GameAdPopup/Close", "wait 0.1"));
	}

	[Fact]
	public void AFreeRubyOnTheResults()
	{
		Play.Fresh();
		DataUtil.SetRuby(2);
		Results();
		string ruby = Play.Then("click FreeRuby", "wait 0.1", "show");
		Assert.Contains("OneButtonPopup/Message: Got a One Ruby!", ruby);
		// The free ruby adds one to the stored 2, and the results screen shows the new count of 3.
		Assert.Contains("GameOverPopup/Result/Ruby: 3", ruby);
		Assert.Equal(3, DataUtil.GetRuby());
	}
}
