/*
 * Pushes ranking results to the menu's per-track rank views, then refreshes the ranking window's
 * view for the current track.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerRanksDisplayController : MonoBehaviour
{

    public PlayerTrackRankingInMenu[] playerTrackRankingsInMenu;
    public PlayerTrackRankingInMenu playerTrackRankingInMenuInRankingWindow;

    public void UpdatePlayerRanksInfo(Dictionary<string, BestScoreOnTrackWithRankPosition> playerRankPosistions) {
        foreach(var playerTrackRanking in playerTrackRankingsInMenu)
        {
            // Results are keyed by track type name, e.g. "Track02"; views with no matching entry
            // keep what they already show.
            if (playerRankPosistions.ContainsKey(playerTrackRanking.TrackType.ToString()))
            {
                playerTrackRanking.UpdateRankOnView(playerRankPosistions[playerTrackRanking.TrackType.ToString()]);
            }
        }

        // Runs whether or not any entry matched, and takes no data from the dictionary.
        playerTrackRankingInMenuInRankingWindow.UpdateRankInfoForCurrentTrackOnView();

    }
}
