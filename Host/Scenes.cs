// The scenes, built in code from the game's real components as the engine's scene files would hold them:
// the values that differ and the shared references are set here; Fill gives every plain engine reference
// that is still empty a child object named after its field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Assets._AGame.LevelScores;
using Assets.Scripts.LevelScores;

public static class Scenes
{
    /// <summary>
    /// Objects that Screen lists as [on] while visible: filled by Window and by Fill for each new
    /// GameObject child.
    /// </summary>
    public static readonly HashSet<GameObject> Windows = new HashSet<GameObject>();
    const string PrivacyPolicyLink = "https://privacy.example.com/city-racing";
    /// <summary>
    /// Track names and distances are indexed by track number 0 to 4, matching the five tracks Track
    /// builds.
    /// </summary>
    static readonly string[] TrackNames = { "Downtown Loop", "Harbour Run", "Old Town", "Bridges", "Skyline" };
    static readonly string[] TrackDistances = { "2.1 KM", "3.4 KM", "2.8 KM", "4.0 KM", "5.2 KM" };
    /// <summary>
    /// Points needed per car index: car 0 is free, car 4 needs 15.
    /// </summary>
    static readonly int[] CarPointsToUnlock = { 0, 3, 6, 10, 15 };
    static readonly Color White = new Color(1, 1, 1), Yellow = new Color(1, 0.8f, 0), Green = new Color(0, 1, 0), Red = new Color(1, 0, 0);
    /// <summary>
    /// Kept from Register for the Menu builder, which runs later, when the engine loads that scene.
    /// </summary>
    static string apiUrl;

    /// <summary>
    /// Only registers builders; each runs when its scene is loaded, and Splash holds nothing but a
    /// LoadMenu object.
    /// </summary>
    public static void Register(string levelScoresApiUrl)
    {
        apiUrl = levelScoresApiUrl;
        Engine.AddScene("Policy", Policy);
        Engine.AddScene("Splash", () => Add<LoadMenu>("LoadMenu"));
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game_city", GameCity);
    }

    static void Policy()
    {
        var policy = Add<PolicyController>("PolicyController");
        policy.PolicyWindow = Window("PolicyWindow", policy.transform);
        policy.PolicyMessage = New("PolicyMessage", policy.PolicyWindow.transform);
        // Adverts and UnityAdsObject start inactive at the root.
        policy.Adverts = New("Adverts", null, false);
        policy.Adverts.AddComponent<InterstitialHandler>().actionsBeforeShowing = 3;
        policy.UnityAdsObject = New("UnityAdsObject", null, false);
        policy.UnityAdsObject.AddComponent<UnityAdsController>();
        policy.PrivacyPolicyLink = PrivacyPolicyLink;
        Add<EventsSender>("EventsSender");
        // Fill runs last in each builder so it sees every object made above and only fills
        // references still empty.
        Fill();
    }

    static void Menu()
    {
        var menu = Add<MenuController>("MenuController");
        menu.ScrollMenu = Add<SmoothMovement>("MenuCamera");

        var mode = menu.SelectGameModeWindowController = Add<SelectGameModeWindowController>("SelectGameModeWindow");
        mode.TopPanel = Panel("GameModeTopPanel", mode.transform);
        mode.BottomPanel = Panel("GameModeBottomPanel", mode.transform);
        Button("RankingRaceButton", mode.BottomPanel.transform, mode.RankingRaceButtonClicked);
        Button("FreePlayButton", mode.BottomPanel.transform, mode.FreePlayButtonClicked);

        var tracks = menu.SelectTrackWindowController = Add<SelectTrackWindowController>("SelectTrackWindow");
        tracks.TopPanel = Panel("TrackTopPanel", tracks.transform);
        tracks.BottomPanel = Panel("TrackBottomPanel", tracks.transform);
        tracks.SmoothCameraMovement = Add<SmoothMovement>("TrackCamera");
        tracks.SmoothActiveRectMovement = Add<SmoothMovement>("ActiveTrackRect");
        // Five inactive TrackInfo objects, Track01 to Track05, one per track index.
        tracks.Tracks = Enumerable.Range(0, 5).Select(i => Track(i, tracks.transform)).ToArray();
        // Named ScrollPivotPosition so Fill, which reuses a direct child named after an empty
        // field, can bind it; the track pivot stands at x 1000, the car pivot at 2000.
        At(New("ScrollPivotPosition", tracks.transform), 1000, 0, 0);

        var ranking = menu.RankingWindowController = Add<RankingWindowController>("RankingWindow");
        ranking.TopPanel = Panel("RankingTopPanel", ranking.transform);
        ranking.BottomPanel = Panel("RankingBottomPanel", ranking.transform);
        ranking.NameChangePanel = Panel("NameChangePanel", ranking.transform);
        // The name controller sits on the NameChangePanel object itself, so its input and texts
        // are children of that sliding panel.
        var name = ranking.ChooseNameWindowController = ranking.NameChangePanel.gameObject.AddComponent<ChooseNameWindowController>();
        name.nameInputField = Add<InputField>("NameInputField", name.transform);
        // One Text is both the field's text component and PlayerNameInput, so both references see
        // the same text.
        name.nameInputField.textComponent = name.PlayerNameInput = Add<Text>("PlayerNameInput", name.transform);
        Add<Text>("InputPlaceHolder", name.transform).text = "Racer";
        // Two objects named PlayerName are made, under RankingTopPanel and PlayerProfilePanel;
        // commands need a path such as PlayerProfilePanel/PlayerName to pick one.
        name.NameInRankingWindow = Add<Text>("PlayerName", ranking.TopPanel.transform);
        ranking.PlayerProfilePanel = Panel("PlayerProfilePanel", ranking.transform);
        ranking.PlayerProfilePanel.gameObject.AddComponent<PlayerProfileWindowController>().PrivacyPolicyLink = PrivacyPolicyLink;
        name.NameInProfilePanel = Add<Text>("PlayerName", ranking.PlayerProfilePanel.transform);
        // TrackType, TrackName and TrackDistance each exist twice, under TrackTopPanel and
        // RankingTopPanel, so a command needs a path to pick one.
        tracks.TrackType = Add<Text>("TrackType", tracks.TopPanel.transform);
        tracks.TrackName = Add<Text>("TrackName", tracks.TopPanel.transform);
        tracks.TrackDistance = Add<Text>("TrackDistance", tracks.TopPanel.transform);
        tracks.TrackTypeInRanksWindow = Add<Text>("TrackType", ranking.TopPanel.transform);
        tracks.TrackNameInRanksWindow = Add<Text>("TrackName", ranking.TopPanel.transform);
        tracks.TrackDistanceInRanksWindow = Add<Text>("TrackDistance", ranking.TopPanel.transform);
        ranking.AccountDeletePanel = Panel("AccountDeletePanel", ranking.transform);
        ranking.AccountDeleteInProgressPanel = Panel("AccountDeleteInProgressPanel", ranking.transform);
        // The deletion controller lives on the in-progress panel and is shared with the
        // leaderboards controller below.
        var deletion = ranking.AccountDeleteInProgressPanel.gameObject.AddComponent<DeleteAccountInProgressController>();
        deletion.SuccessfulColor = Green;
        deletion.UnSuccessfulColor = Red;
        // The ranking window's display is for track 0, with five inactive map helpers MapTrack01
        // to MapTrack05 under it.
        var rankInWindow = ranking.playerRankInfoInRankingWindow = RankDisplay("RankInRankingWindow", ranking.TopPanel.transform, 0);
        rankInWindow.mapImageInfoHelpers = Enumerable.Range(0, 5).Select(i => Add<MapImageInfoHelper>("MapTrack0" + (i + 1), rankInWindow.transform, false)).ToArray();
        // Helper i gets the i-th TrackType value, so the order matches the tracks.
        for (var i = 0; i < 5; i++) rankInWindow.mapImageInfoHelpers[i].TrackType = (TrackInfo.TrackType)i;

        var database = Add<RankingRaceDatabase>("RankingRaceDatabase");
        database.LeaderboardsRepository = database.gameObject.AddComponent<LeaderboardsRepository>();
        database.LeaderboardsRepositoryForIos = database.gameObject.AddComponent<LeaderboardsRepositoryForIos>();
        // The scores URL passed to Register reaches the database here.
        database.LevelScoresApiUrl = apiUrl;

        var boards = ranking.LeaderboardsWindowController = Add<LeaderboardsWindowController>("Leaderboards", ranking.TopPanel.transform);
        boards.RankingRaceDatabase = database;
        boards.DeleteAccountInProgressController = deletion;
        // Each list is inactive and gets rows Row1 to RowN: 3 for the top list, 11 for the other
        // two.
        boards.TopPlayersRankiListControllerController = RankingList("TopRanks", boards.transform, 3);
        boards.PlayerSourandingsRankingListController = RankingList("PlayerSourandings", boards.transform, 11);
        boards.TopPlayersRankingListAloneController = RankingList("TopRanksAlone", boards.transform, 11);
        // PlayerRanks is built under the track window though the leaderboards controller refers to
        // it; its displays Track01Rank to Track05Rank follow track index, and the ranking window's
        // display is shared in.
        var ranks = boards.PlayerRanksDisplayController = Add<PlayerRanksDisplayController>("PlayerRanks", tracks.transform);
        ranks.playerTrackRankingsInMenu = Enumerable.Range(0, 5).Select(i => RankDisplay("Track0" + (i + 1) + "Rank", ranks.transform, i)).ToArray();
        ranks.playerTrackRankingInMenuInRankingWindow = rankInWindow;

        var cars = menu.SelectCarWindowController = Add<SelectCarWindowController>("SelectCarWindow");
        cars.TopPanel = Panel("CarTopPanel", cars.transform);
        cars.BottomPanel = Panel("CarBottomPanel", cars.transform);
        cars.CarLockedPanel = Panel("CarLockedPanel", cars.transform);
        cars.GetCarPointsPanel = Panel("GetCarPointsPanel", cars.transform);
        cars.YouEarnedCarPointPanel = Panel("YouEarnedCarPointPanel", cars.transform);
        cars.NewCarUnlockedPanel = Panel("NewCarUnlockedPanel", cars.transform);
        // Five inactive CarMenuInfo objects with their unlock points.
        cars.Cars = Enumerable.Range(0, 5).Select(i => Car(i, cars.transform)).ToArray();
        cars.GetCarPointsPanel.gameObject.AddComponent<GetCarPointsWindowController>();
        // The rewarded-video controller gets the car window back as a reference.
        cars.GetCarPointsPanel.gameObject.AddComponent<RewardedVideoController>().SelectCarWindowController = cars;
        At(New("ScrollPivotPosition", cars.transform), 2000, 0, 0);

        // Loading, free-play loading and rate windows are root objects, hidden and listed in
        // Windows.
        menu.LoadingWindowController = Window<LoadingWindowController>("LoadingWindow");
        menu.LoadingWindowControllerOnFreePlay = Window<LoadingWindowController>("LoadingWindowOnFreePlay");
        menu.RateMessageBoxController = Window<RateMessageBox>("RateMessageBox");
        Fill();
    }

    static void GameCity()
    {
        var game = Add<GameController>("GameController");
        var cars = New("Cars");
        // The game builds its own five cars, separate from the menu's, each under Cars and
        // inactive.
        game.Cars = Enumerable.Range(0, 5).Select(i => Car(i, cars.transform)).ToArray();
        foreach (var each in game.Cars)
        {
            // Torque rises by 50 per car type: type 0 gets 300, type 4 gets 500.
            each.gameObject.AddComponent<RCCCarControllerV2>().engineTorque = 300 + 50 * (int)each.carType;
            each.Collider = New("Collider", each.transform);
            // The tag lets the enter command find a car collider by tag Car.
            each.Collider.tag = "Car";
            each.Collider.AddComponent<Collider>();
        }
        // Five inactive race tracks under the game controller.
        game.Tracks = Enumerable.Range(0, 5).Select(i => RaceTrack(i, game.transform)).ToArray();
        game.CarCamera = Add<RCCCarCamera>("CarCamera");
        game.ExitWindowController = Window<Assets.ExitWindowController>("ExitWindow");
        game.NewRecordWindowController = Window<NewRecordWindowController>("NewRecordWindow");
        game.NoRecordWindowController = Window<NoRecordWindowController>("NoRecordWindow");
        game.RacingUI = New("RacingUI");
        game.TimerController = Add<TimerController>("Timer", game.RacingUI.transform, false);
        game.GamePlayTimer = Add<GamePlayTimer>("GamePlayTimer");
        game.InterstitialController = Add<InterstitialController>("InterstitialController");
        game.AllCarPointsCollectedWindow = Window("AllCarPointsCollectedWindow", game.transform);
        game.CarPointsCollected = Add<Text>("CarPointsCollected", game.AllCarPointsCollectedWindow.transform);
        // Car points sit under an inactive holder, so all fifteen start out inactive in the
        // hierarchy.
        game.CarPointsCollectionController = New("CarPointsCollectionController", null, false);
        for (var i = 1; i <= 15; i++)
        {
            var point = Add<CarPointTrigger>("CarPoint" + i, game.CarPointsCollectionController.transform);
            // The number is a private field, so it is set by reflection; numbers run 1 to 15.
            typeof(CarPointTrigger).GetField("_carPointNumber", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(point, i);
            point.gameObject.AddComponent<RotateAround>();
            // Points line up along x, 20 apart: CarPoint3 stands at (60, 1, 40).
            At(point.gameObject, 20 * i, 1, 40);
        }
        Add<AudioController>("AudioController");

        // The cameras and the arrow follow the chosen car, as the scene's camera rig does.
        var car = game.Cars.First(c => c.carType.ToString() == Assets.Scripts.PlayerInfoPrefs.CurrentCar);
        game.distanceCounter = Add<DistanceCounter>("DistanceCounter");
        game.distanceCounter.carController = car.GetComponent<RCCCarControllerV2>();
        Add<SmoothFollow>("ChaseCamera").target = car.transform;
        Add<FollowCar>("MapCamera").Car = car.transform;
        var arrow = Add<PointAtObject>("Arrow");
        arrow.CarPossition = car.transform;
        // Named target, so if the arrow has an empty reference of that name Fill binds this child
        // at (50, 0, 50) instead of making one.
        At(New("target", arrow.transform), 50, 0, 50);
        var pedal = Add<ChangeImageOnClick>("Pedal");
        // The UI controller is put on the pedal's own object.
        pedal.Rccngui = pedal.gameObject.AddComponent<RCCUIController>();
        Fill();
    }

    static TrackInGameInfo RaceTrack(int i, Transform parent)
    {
        // Built inactive, with a start position at x 100 per index: Track02 starts at (100, 0,
        // -100).
        var track = Add<TrackInGameInfo>("Track0" + (i + 1), parent, false);
        track.trackType = (TrackInfo.TrackType)i;
        At(New("RaceStartingPosition", track.transform), 100 * i, 0, -100);
        var checkPoints = Add<CheckPointsController>("CheckPoints", track.transform);
        // Three inactive checkpoints, each linked back to the controller; only the third is marked
        // final.
        checkPoints.CheckPoints = Enumerable.Range(1, 3).Select(n => Add<CheckPoint>("CheckPoint" + n, checkPoints.transform, false)).ToArray();
        foreach (var checkPoint in checkPoints.CheckPoints) checkPoint.CheckPointsController = checkPoints;
        checkPoints.CheckPoints.Last().FinalCheckPoint = true;
        return track;
    }

    static GameObject New(string name, Transform parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.SetActive(active);
        return o;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return New(name, parent, active).AddComponent<T>();
    }

    static void At(GameObject o, float x, float y, float z) { o.transform.position = new Vector3(x, y, z); }

    static GameObject Window(string name, Transform parent = null)
    {
        // Windows start hidden and are recorded so Screen lists them once active.
        var window = New(name, parent, false);
        Windows.Add(window);
        return window;
    }

    static T Window<T>(string name) where T : Component, new() { return Window(name).AddComponent<T>(); }

    /// <summary>A sliding panel, moved by its own SmoothMovement between its active and inactive positions.</summary>
    static SlideAppearPanel Panel(string name, Transform parent)
    {
        var panel = Add<SlideAppearPanel>(name, parent);
        panel._panelSmothMovement = panel.gameObject.AddComponent<SmoothMovement>();
        // The panel starts aimed at its inactive position at y -1000, so Program.Shown counts it
        // hidden until its target changes; its active and keyboard positions are left for Fill.
        panel._panelSmothMovement.target = panel.PanelDisactivePosition = New("PanelDisactivePosition", panel.transform).transform;
        panel.PanelDisactivePosition.position = new Vector3(0, -1000, 0);
        return panel;
    }

    static void Button(string name, Transform parent, Action onClick)
    {
        var button = Add<Button>(name, parent);
        // Each button carries an AudioSource with a blank clip named click, alongside ButtonSound.
        button.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "click" };
        button.gameObject.AddComponent<ButtonSound>();
        button.onClick.AddListener(onClick);
    }

    static TrackInfo Track(int i, Transform parent)
    {
        var track = Add<TrackInfo>("Track0" + (i + 1), parent, false);
        track.trackType = (TrackInfo.TrackType)i;
        track.Name = TrackNames[i];
        track.Distance = TrackDistances[i];
        // The camera pivot of track i stands at (100 i, 30, -50).
        At(New("CameraPivot", track.transform), 100 * i, 30, -50);
        return track;
    }

    static CarMenuInfo Car(int i, Transform parent)
    {
        // Named Car plus the CarType name of i, and inactive.
        var car = Add<CarMenuInfo>("Car" + (CarMenuInfo.CarType)i, parent, false);
        car.carType = (CarMenuInfo.CarType)i;
        car.carPointToUnlock = CarPointsToUnlock[i];
        return car;
    }

    static PlayerTrackRankingInMenu RankDisplay(string name, Transform parent, int track)
    {
        var display = Add<PlayerTrackRankingInMenu>(name, parent);
        display.TrackType = (TrackInfo.TrackType)track;
        // Both the ranked block (Rank, postfix, arrow) and the NO RANK text start inactive.
        var active = New("ActiveRankInfo", display.transform, false);
        display.Rank = Add<Text>("Rank", active.transform);
        display.TH_postfix = Add<Text>("TH_postfix", active.transform);
        // The postfix's position helper is handed the Rank text's transform.
        display.TH_postfix.gameObject.AddComponent<TH_postfixPosition>().Rank = display.Rank.transform;
        display.RankingArrow = Add<Image>("RankingArrow", active.transform);
        Add<Text>("UnActiveRankInfo", display.transform, false).text = "NO RANK";
        return display;
    }

    static RankingListController RankingList(string name, Transform parent, int rows)
    {
        var list = Add<RankingListController>(name, parent, false);
        list.CurrentPlayerColor = Yellow;
        list.OtherPlayerColor = White;
        list.PlayerRankRows = Enumerable.Range(1, rows).Select(i => Add<BestScoreOnTrackGuiRow>("Row" + i, list.transform)).ToArray();
        return list;
    }

    /// <summary>Each empty plain engine reference (public or [SerializeField]) gets the child named after its
    /// field: an existing one, or a new one (a GameObject field's new child starts hidden); missing art is blank.</summary>
    static void Fill()
    {
        // The object list is copied first because New adds objects during the loop; components
        // added inside this pass are not visited, so their own empty references stay empty.
        foreach (var c in Engine.AliveObjects().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList())
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var type = f.FieldType;
                // Skips private fields without SerializeField, references already set and types
                // outside GameObject's assembly, such as string, int or the game's own components.
                if ((f.IsPrivate && !f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null || type.Assembly != typeof(GameObject).Assembly) continue;
                if (type == typeof(Sprite) || type == typeof(AudioClip))
                {
                    // Sprites and audio clips get a new blank object named after the field rather
                    // than a child.
                    var art = (UnityEngine.Object)Activator.CreateInstance(type);
                    art.name = f.Name;
                    f.SetValue(c, art);
                    continue;
                }
                if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) continue;
                // An existing direct child named after the field is reused, so a child a builder
                // named after the field is picked up.
                var child = Engine.AliveObjects().FirstOrDefault(o => o.transform.parent == c.transform && o.name == f.Name);
                if (child == null)
                {
                    // A new child for a GameObject field starts hidden and is listed in Windows;
                    // one for a component starts active.
                    child = New(f.Name, c.transform, type != typeof(GameObject));
                    if (type == typeof(GameObject)) Windows.Add(child);
                }
                // A GameObject field takes the child; a component field takes the child's first
                // component of that type, else one added by calling AddComponent for the run-time
                // type.
                f.SetValue(c, type == typeof(GameObject) ? child : (object)(child.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType)
                    ?? typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(child, null)));
            }
    }
}
