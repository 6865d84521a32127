/*
 * Upload body for a player's best times: player id, nick, game name, installed game version and a
 * list of BestRaceInfo entries.
 */
using System.Collections.Generic;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;

public class SaveBestTimeOnTracksRequest
{
    public string UniqueGuid { get; set; }
    public string Nick { get; set; }
    public string GameName { get; set; }
    public string InstalledGameVersion { get; set; }

    public List<BestRaceInfo> BestTimeOnTracks { get; set; }

}
