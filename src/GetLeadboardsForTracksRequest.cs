/*
 * Holds the fields of a leaderboard request: game name, player id, track names and an amount.
 */
using System.Collections.Generic;

public class GetLeadboardsForTracksRequest
{

    public string GameName { get; set; }
    public string UniqueGuid { get; set; }
    public List<string> Tracks { get; set; }
    public int Amount { get; set; }
}
