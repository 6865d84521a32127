/*
 * Stores the player's settings and progress as key-value entries through GamePrefs, and exposes
 * each one as a static property or a get/set method pair. Several boolean getters, and the current
 * car and track getters, write a default when their key is missing, so the first read both returns
 * and stores that default. Best race results are kept per track under two keys built from a fixed
 * prefix plus the track name. GetBestTimeOnTracks walks AvailableTracks to collect the tracks that
 * have a stored time. Rank data is kept the same way under "Rank" and "wasRankBeaten" prefixes.
 */
using System;
using System.Collections.Generic;
using Assets._AGame;
using Assets._AGame.BestTimeOnTrackRankings.SingleRequest;


namespace Assets.Scripts
{
    public static class PlayerInfoPrefs
    {
        public static string GameName = "ECS";

        private const string NameKey = "nickKey";
        private const string UniqueGuidKey = "UniqueGuid";
        private const string GameVersionInstalledKey = "GameVersionInstalledKey";
        private const string CurrentCarKey = "CurrentCarKey";
        private const string GameModeKey = "GameModeKey";
        /// <summary>
        /// WasGamePlayed is saved under this key string, which differs from the constant's name;
        /// changing the string would make reads look up a different key than the one already saved.
        /// </summary>
        private const string WasGamePlayedKey = "LastTrackPlayedKey";
        private const string CurrentTrackKey = "CurrentTrackKey";
        private const string SeeRanksKey = "SeeRanksKey";
        private const string CarPointsCollectedKey = "CarPointsCollectedKey";
        private const string WasGamePlayedInThisSessionKey = "WasGamePlayedInThisSessionKey";
        private const string WasRateMessageBoxShownKey = "WasRateMessageBoxShownKey";
        private const string HasPlayerAgreedToPolicyKey = "HasPlayerAgreedToPolicyKey";
        private const string GyroScopeSteeringIsOnKey = "GyroScopeSteeringIsOnKey";
        /// <summary>
        /// GetBestTimeOnTracks scans only the tracks in this list. A best time stored for any other
        /// track name is still readable through GetBestRaceInfoOnTrack but never shows up in that
        /// list.
        /// </summary>
        public static readonly List<string> AvailableTracks = new List<string> { "Track01", "Track02", "Track03", "Track04", "Track05" };


        public static bool GyroScopeSteeringIsOn {
            // When the key is absent, the setter is called with false first, so after the first
            // read the key exists and the stored value is what gets returned.
            get { if (!GamePrefs.HasKey(GyroScopeSteeringIsOnKey)) GyroScopeSteeringIsOn = false; return GamePrefs.GetBool(GyroScopeSteeringIsOnKey); }
            set { GamePrefs.SetBool(GyroScopeSteeringIsOnKey, value); }
        }

        public static string Nick {
            get { return GamePrefs.GetString(NameKey); }
            set { GamePrefs.SetString(NameKey, value); }
        }
        //Which Car Parts was collected - can be delete to reset player car points!
        public static bool GetWasCarPartCollected(int number) { return GamePrefs.GetBool(number + CarPointsCollectedKey); }
        /// <summary>
        /// Part flags use the part number as a prefix, e.g. part 2 is stored under
        /// "2CarPointsCollectedKey". This keeps them apart from the CarPointsCollected counter,
        /// which is stored under the bare key.
        /// </summary>
        public static void SetWasPartCollected(int number, bool value) { GamePrefs.SetBool(number + CarPointsCollectedKey, value); }
        /// <summary>
        /// CarMenuInfo compares this collected-point counter against each car's unlock threshold,
        /// and MenuController checks it for exactly 3 or 5 before offering the rate box.
        /// </summary>
        public static int CarPointsCollected 
        {
            get { return GamePrefs.GetInt(CarPointsCollectedKey); }
            set { GamePrefs.SetInt(CarPointsCollectedKey, value); }
        }
        public static bool WasGamePlayedInThisSession {
            get { if (!GamePrefs.HasKey(WasGamePlayedInThisSessionKey)) WasGamePlayedInThisSession = false; return GamePrefs.GetBool(WasGamePlayedInThisSessionKey); }
            set { GamePrefs.SetBool(WasGamePlayedInThisSessionKey, value); }
        }
        public static bool HasPlayerAgreedToPolicy 
        {
            get { if (!GamePrefs.HasKey(HasPlayerAgreedToPolicyKey)) HasPlayerAgreedToPolicy = false; return GamePrefs.GetBool(HasPlayerAgreedToPolicyKey); }
            set { GamePrefs.SetBool(HasPlayerAgreedToPolicyKey, value); }
        }
        public static bool WasRateMessageBoxShown 
        {
            get { if (!GamePrefs.HasKey(WasRateMessageBoxShownKey)) WasRateMessageBoxShown = false; return GamePrefs.GetBool(WasRateMessageBoxShownKey); }
            set { GamePrefs.SetBool(WasRateMessageBoxShownKey, value); }
        }

        /// <summary>
        /// True once a nick has been stored; MenuController uses this to decide whether to generate
        /// a new UniqueGuid.
        /// </summary>
        public static bool HasNameBeenChoosen()
        {
            return GamePrefs.HasKey(NameKey);
        }

        public static string CurrentCar {
            // With no stored car, F1_1 is written first, so the value returned always comes from
            // the store.
            get { if (!HasCarBeenChoosen()) CurrentCar = CarMenuInfo.CarType.F1_1.ToString(); return GamePrefs.GetString(CurrentCarKey); }
            set { GamePrefs.SetString(CurrentCarKey, value); }
        }

        public static string CurrentTrack {
            // With no stored track, Track01 is written first, in the same way as CurrentCar.
            get { if (!HasTrackBeenChoosen()) CurrentTrack = TrackInfo.TrackType.Track01.ToString(); ; return GamePrefs.GetString(CurrentTrackKey); }
            set { GamePrefs.SetString(CurrentTrackKey, value); }
        }
        
        private static bool HasCarBeenChoosen() {
            return GamePrefs.HasKey(CurrentCarKey);
        }

        private static bool HasTrackBeenChoosen() {
            return GamePrefs.HasKey(CurrentTrackKey);
        }

        
        /// <summary>
        /// Reads the time string stored for CurrentTrack and parses it back into a TimeSpan. A time
        /// must already be stored for that track, which WasCurrentTrackFinnished reports.
        /// </summary>
        public static TimeSpan GetBestRaceTimeOnCurrentTrack() {
            BestRaceInfo bestRaceInfo = GetBestRaceInfoOnTrack(CurrentTrack);
            var bestRaceTime = TimeSpan.Parse(bestRaceInfo.BestTime);
            return bestRaceTime;
        }

        /// <summary>
        /// Overwrites the current track's record with raceTime and the current car, without
        /// comparing against the earlier time. TimeSpan.ToString uses the constant format, e.g.
        /// 83.45 seconds becomes "00:01:23.4500000", which TimeSpan.Parse reads back to the same
        /// value.
        /// </summary>
        public static void SetBestRaceInfoOnCurrentTrack(TimeSpan raceTime) {
            var raceInfo = new BestRaceInfo() {CarType = CurrentCar, BestTime = raceTime.ToString(), Track = CurrentTrack};
            SetBestRaceInfo(raceInfo);
        }

        public static string UniqueGuid {
            get { return GamePrefs.GetString(UniqueGuidKey); }
            set { GamePrefs.SetString(UniqueGuidKey, value); }
        }
        public static string InstalledGameVersion {
            get { return GamePrefs.GetString(GameVersionInstalledKey); }
            set { GamePrefs.SetString(GameVersionInstalledKey, value); }
        }
        public static bool WasGamePlayed {
            get { return GamePrefs.GetBool(WasGamePlayedKey); }
            set { GamePrefs.SetBool(WasGamePlayedKey, value); }
        }
        public static bool SeeRanks {
            get { return GamePrefs.GetBool(SeeRanksKey); }
            set { GamePrefs.SetBool(SeeRanksKey, value); }
        }
        public static string GameMode {
            get { return GamePrefs.GetString(GameModeKey); }
            set { GamePrefs.SetString(GameModeKey, value); }
        }

        /// <summary>
        /// Builds a new BestRaceInfo for each finished track, in AvailableTracks order. An empty
        /// result means no listed track has a stored time, which MenuController.TrackWasPlayed
        /// tests through Count.
        /// </summary>
        public static List<BestRaceInfo> GetBestTimeOnTracks() {
            var bestTimeInfos = new List<BestRaceInfo>();
            foreach (var track in AvailableTracks) {
                var bestTimeInfo = new BestRaceInfo();
                if (WasTrackFinnished(track)) {
                    BestRaceInfo raceInfo = GetBestRaceInfoOnTrack(track);
                    bestTimeInfo.BestTime = raceInfo.BestTime;
                    bestTimeInfo.CarType = raceInfo.CarType;
                    bestTimeInfo.Track = track;
                    bestTimeInfos.Add(bestTimeInfo);
                }
            }
            return bestTimeInfos;
        }

        /// <summary>
        /// Keys are the prefix plus the track name, e.g. "Track03" maps to "bestTimeOnTrackTrack03"
        /// and "bestCarOnTrackTrack03". No existence check is made here, so an unfinished track
        /// yields whatever GetString returns for a missing key.
        /// </summary>
        public static BestRaceInfo GetBestRaceInfoOnTrack(string trackType) {
            var bestRaceInfo = new BestRaceInfo();
            bestRaceInfo.Track = trackType;
            bestRaceInfo.BestTime = GamePrefs.GetString("bestTimeOnTrack" + bestRaceInfo.Track);
            bestRaceInfo.CarType = GamePrefs.GetString("bestCarOnTrack" + bestRaceInfo.Track);
            return bestRaceInfo;
        }

        /// <summary>
        /// Looks up the "wasRankBeaten" plus track key in UnityEngine.PlayerPrefs.
        /// </summary>
        public static bool HasRecordBeatenKey(string trackType)
        {
            return UnityEngine.PlayerPrefs.HasKey("wasRankBeaten" + trackType);
        }

        public static RankInfo GetRankInfo(string trackType) {
            var rankInfo = new RankInfo();
            rankInfo.Rank = GamePrefs.GetInt("Rank" + trackType);

            // With no stored flag, the rank counts as beaten, so a track that was never ranked
            // reports true.
            if (!HasRecordBeatenKey(trackType))
            {
                rankInfo.wasRankBeaten = true;
            }
            else
            {
                rankInfo.wasRankBeaten = GamePrefs.GetBool("wasRankBeaten" + trackType);
            }
            
            return rankInfo;
        }

        /// <summary>
        /// Writes both the rank and the beaten flag, under the same prefixes GetRankInfo reads.
        /// </summary>
        public static void SetRankInfo(string trackType, RankInfo rankInfo) {
            GamePrefs.SetInt("Rank" + trackType, rankInfo.Rank);
            GamePrefs.SetBool("wasRankBeaten" + trackType, rankInfo.wasRankBeaten);
        }

        /// <summary>
        /// Counterpart of GetBestRaceInfoOnTrack, using the same two key prefixes. Once the time
        /// key exists, the track counts as finished.
        /// </summary>
        public static void SetBestRaceInfo(BestRaceInfo bestRaceInfo) {
            GamePrefs.SetString("bestTimeOnTrack" + bestRaceInfo.Track, bestRaceInfo.BestTime);
            GamePrefs.SetString("bestCarOnTrack" + bestRaceInfo.Track, bestRaceInfo.CarType);
        }
        /// <summary>
        /// A track counts as finished as soon as its best-time key exists, whatever value it holds.
        /// </summary>
        private static bool WasTrackFinnished(string track) {
            return GamePrefs.HasKey("bestTimeOnTrack" + track);
        }
        /// <summary>
        /// Same test as WasTrackFinnished, applied to CurrentTrack, which stores Track01 first if
        /// no track has been chosen.
        /// </summary>
        public static bool WasCurrentTrackFinnished() {
            return GamePrefs.HasKey("bestTimeOnTrack" + CurrentTrack);
        }
    }
}
