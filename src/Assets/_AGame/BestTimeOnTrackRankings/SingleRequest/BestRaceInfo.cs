/*
 * Holds one track's best race as strings: the track, the car type and the best time.
 */
namespace Assets._AGame.BestTimeOnTrackRankings.SingleRequest
{
    public class BestRaceInfo
    {
        public string Track { get; set; }
        public string CarType { get; set; }
        public string BestTime { get; set; }
    }
}
