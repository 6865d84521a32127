/*
 * Fills a fixed set of GUI rows from a ranking list and colours the local player's row
 * differently.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;

public class RankingListController : MonoBehaviour
{
    public Assets.Scripts.LevelScores.BestScoreOnTrackGuiRow[] PlayerRankRows;

    public Color CurrentPlayerColor;
    public Color OtherPlayerColor;

    public int GetRowsCount()
    {
        return PlayerRankRows.Count();
    }

    public void UpdatePlayerRecords(System.Collections.Generic.List<BestScoreOnTrackWithRankPosition> playerRecords)
    {
        foreach (var row in PlayerRankRows)
        {
            row.DisableRow();
        }

        // Every row is disabled first, then rows are filled in order up to the shorter of the
        // records and the rows. With 4 records and 10 rows, 6 rows stay hidden.
        for (int i = 0; i < Mathf.Min(playerRecords.Count, PlayerRankRows.Length); i++)
        {
            PlayerRankRows[i].EnableRow();
            // The local player is found by matching UniqueGuid against PlayerInfoPrefs.
            if (playerRecords[i].UniqueGuid == PlayerInfoPrefs.UniqueGuid)
            {
                PlayerRankRows[i].SetScoreRow(playerRecords[i], CurrentPlayerColor);
            }
            else
            {
                PlayerRankRows[i].SetScoreRow(playerRecords[i], OtherPlayerColor);
            }
        }
    }
}
