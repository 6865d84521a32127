/*
 * Shows the player's leaderboard rank for a track with an ordinal suffix and an up or down arrow,
 * and stores it through PlayerInfoPrefs. UpdateRankOnView compares a fresh rank with the stored
 * one and saves it. UpdateRankInfoForCurrentTrackOnView later redisplays the saved value for the
 * current track, together with that track's map image.
 */
using UnityEngine;
using Assets.Scripts;
using System.Linq;
using UnityEngine.UI;
using Assets._AGame;

public class PlayerTrackRankingInMenu : MonoBehaviour {
	public TrackInfo.TrackType TrackType;
	public Text Rank;
	public Text TH_postfix;
	public Image RankingArrow;
	public Sprite RankingArrowUp, RankingArrowDown;
	public GameObject ActiveRankInfo;
	public GameObject UnActiveRankInfo;



	public MapImageInfoHelper[] mapImageInfoHelpers;
	public bool inRankingWindow = false;

	public void UpdateRankOnView(BestScoreOnTrackWithRankPosition playerRank){
		var newRankInfo = new RankInfo ();
		newRankInfo.Rank = playerRank.Ranking;
		var oldRank =   PlayerInfoPrefs.GetRankInfo (TrackType.ToString ()).Rank;

		if (PlayerInfoPrefs.HasRecordBeatenKey (TrackType.ToString())) {
			// Lower rank numbers are better, so a rank equal to or smaller than the stored one
			// counts as beaten. When HasRecordBeatenKey is false, the rank is always shown as
			// beaten.
			newRankInfo.wasRankBeaten = playerRank.Ranking <=  PlayerInfoPrefs.GetRankInfo(TrackType.ToString()).Rank;
		} else {
			newRankInfo.wasRankBeaten = true;
		}

		// The stored value is overwritten before display, so the next call compares against this
		// rank.
		PlayerInfoPrefs.SetRankInfo (TrackType.ToString (), newRankInfo);

		Rank.text = playerRank.Ranking.ToString ();
		TH_postfix.text = GetPostfix(playerRank.Ranking);
		if (newRankInfo.wasRankBeaten) {
			RankingArrow.sprite = RankingArrowUp;
		} else {
			RankingArrow.sprite = RankingArrowDown;	
		}
		UnActiveRankInfo.SetActive (false);
		ActiveRankInfo.SetActive (true);
	}

	public void UpdateRankInfoForCurrentTrackOnView() {
		HideAllMaps ();
		var playerRank =   PlayerInfoPrefs.GetRankInfo (PlayerInfoPrefs.CurrentTrack);
		Rank.text = playerRank.Rank.ToString ();
		TH_postfix.text = GetPostfix (playerRank.Rank);
		if (playerRank.wasRankBeaten) {
			RankingArrow.sprite = RankingArrowUp;
		} else {
			RankingArrow.sprite = RankingArrowDown;	
		}
		// Only the map image whose track type matches the current track name is shown; First
		// throws if no helper matches.
		mapImageInfoHelpers.First (trackMap => trackMap.TrackType.ToString () == PlayerInfoPrefs.CurrentTrack).gameObject.SetActive (true);

		// A stored rank of 0 is treated as no ranking yet, so the inactive info panel is shown
		// instead.
		if (playerRank.Rank != 0) {
			ActiveRankInfo.SetActive (true);	
		} else {
			UnActiveRankInfo.SetActive (true);	
		}


	}

	private void HideAllMaps(){
		ActiveRankInfo.SetActive (false);
		UnActiveRankInfo.SetActive (false);
		foreach(var map in mapImageInfoHelpers){
			map.gameObject.SetActive (false);
		}
	}

	private string GetPostfix(int rank) {
		// Teens take "TH" whatever their last digit: 112 gives 12 and "TH", while 21 gives "ST"
		// and 102 gives "ND".
		var lastTwoDigits = rank % 100;
		if (lastTwoDigits >= 11 && lastTwoDigits <= 13) {
			return "TH";
		}
		switch (rank % 10) {
		case 1: 
			return "ST";
		case 2: 
			return "ND";
		case 3: 
			return "RD";
		default :
			return "TH";
		}	
	}
}
