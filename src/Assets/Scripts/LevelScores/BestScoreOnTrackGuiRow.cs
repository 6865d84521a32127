/*
 * Fills one leaderboard row's Text fields from a ranked best-score entry and tints them all with
 * one color. The time string is split into minute, second and millisecond texts. Rows are hidden
 * or shown by toggling the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
namespace Assets.Scripts.LevelScores
{
    public class BestScoreOnTrackGuiRow : MonoBehaviour
    {
        public Text Ranking;
        public Text Name;
        public Text BestTimeMinutes;
        public Text BestTimeSeconds;
        public Text BestTimeMiliseconds;
		public Color CurrentPlayerRowColor,OtherPlayerRowColor;

        public void SetScoreRow(BestScoreOnTrackWithRankPosition bestScoreOnTrack,Color color)
        {
			SetColor (color);
            Ranking.text = bestScoreOnTrack.Ranking.ToString();
            Name.text = bestScoreOnTrack.Nick;
            var time = bestScoreOnTrack.BestTime;
            // BestTime is read as colon-separated fields, with minutes at index 1 and seconds at
            // index 2. For example, "00:01:23.4567" gives minutes "01", seconds "23" and
            // milliseconds "456".
            var splitTImeMinutes = time.Split(':');
            var minutes = splitTImeMinutes[1];
            var splitTime = splitTImeMinutes[2].Split('.');

			string miliseconds;
			// Without a fractional part the milliseconds show as "000". With one, only its first
			// three characters are kept, so it needs at least three.
			if (splitTime.Count()>1) {
				miliseconds = splitTime [1].Substring (0, 3);
			} else {
				miliseconds = "000";
			}

            var seconds = splitTime[0];
            if (BestTimeMinutes != null)
            {
                BestTimeMinutes.text = minutes;
                BestTimeSeconds.text = seconds;
                BestTimeMiliseconds.text = miliseconds;
            }
        }

        public void SetColor(Color color)
		{
			Ranking.color = color;
			Name.color = color;
			if (BestTimeSeconds != null)
			{
			BestTimeMinutes.color = color;
			BestTimeSeconds.color = color;
			BestTimeMiliseconds.color = color;
			}
		}

		public void DisableRow(){
			this.gameObject.SetActive (false);
		}

		public void EnableRow(){
			this.gameObject.SetActive (true);
		}


    }
}
