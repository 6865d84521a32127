/*
 * Pairs a rank number with a flag that says whether that rank was beaten.
 */
namespace Assets._AGame
{
    public class RankInfo
    {
        public int Rank { get; set; }
        public bool wasRankBeaten { get; set; }
    }
}
