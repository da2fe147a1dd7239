/*
 * Drives the scene that GamePlayScene builds through the static Engine stub, one behaviour per
 * test. It checks what the player would see: active dialogues, texts, time scale, saved unlock
 * progress and the lines the stubs write to the console. Every test starts from Engine.Reset,
 * called by the constructor that xUnit runs per test and again by Load, so a test can load a
 * second scene after the first. Load sets the level and unlock progress before building; Play also
 * lets two seconds pass and closes the objective so the bus can be driven, and Park makes the bus
 * fill a zone. Time moves only through Run in half-second frames, and physics events are delivered
 * by hand with SendMessage.
 */
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Water;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the GamePlay scene, built by the example's GamePlayScene, then the rules the
/// jobs rest on. The engine stand-in is static, so the tests of this one class run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a fresh instance for each test, so this wipes the objects, coroutines, prefs,
    /// keywords and time scale left by the last test.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
    }

    private static GamePlayScene Load(int level)
    {
        // Reset again so a test that loads twice gets its second scene without the first scene's
        // objects, routines or time scale; deactivating them sends OnDisable to the old
        // behaviours.
        Engine.Reset();
        GameConstants.currentLevelNumber = level;
        // Set before the scene is built, so the level counts as the newest one unlocked.
        PlayerPrefs.SetInt("UnLocked", level);
        return new GamePlayScene();
    }

    /// <summary>
    /// Loads the level and closes its objective when it shows, 2 s in: the bus is driven from then.
    /// </summary>
    private static GamePlayScene Play(int level)
    {
        GamePlayScene scene = Load(level);
        // Four half-second frames; the objective dialogue first appears on the fourth.
        Run(2);
        scene.gamePlay.HideObjective();
        return scene;
    }

    private static void Run(float seconds)
    {
        // Half a second is exact in binary, so the counter does not drift: Run(1.5f) is three
        // frames and Run(4.5f) nine, and a length that is not a multiple of 0.5 rounds up to the
        // next frame. While Time.timeScale is 0 these frames add no scaled time, so waiting
        // coroutines do not advance.
        for (float time = 0; time < seconds; time += 0.5f)
        {
            Engine.Update(0.5f);
        }
    }

    private static ParkingScript Park(GamePlayScene scene, int level)
    {
        ParkingScript zone = scene.zones[level - 1];
        zone.gameObject.SendMessage("OnTriggerEnter", scene.busCollider.GetComponent<Collider>());
        // Sixty stay messages in a row, with no frames in between, are what the parking tests
        // count on to fill the zone.
        for (int i = 0; i < 60; i++)
        {
            zone.gameObject.SendMessage("OnTriggerStay", scene.busCollider.GetComponent<Collider>());
        }
        return zone;
    }

    /// <summary>
    /// The kill counter Text that GamePlayScene places as the bar's only child.
    /// </summary>
    private static string KillBar(GamePlayScene scene) => scene.gamePlay.killcountBar.transform.GetChild(0).GetComponent<Text>().text;

    private static string Log(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        // Debug.Log in the stub writes through Console, so redirecting Console.Out also captures
        // the ad, sound and scene-load lines.
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so an assertion thrown inside action does not leave later
            // output captured.
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void LevelStartPutsTheBusAtItsSpawnPointAndShowsTheObjectiveAfterTwoSeconds()
    {
        GamePlayScene scene = Load(3);
        GamePlayScript gamePlay = scene.gamePlay;
        // Level 3 maps to index 2 in both spawn points and levels, and its kill bar starts at 0 of
        // killCount[2] = 3.
        Assert.Equal(gamePlay.spwanPoints.transform.GetChild(2).position, gamePlay.players.transform.position);
        Assert.True(gamePlay.levels.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(gamePlay.levels.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal(GameConstants.ObjectiveStrings[2], gamePlay.ObjectiveText.text);
        Assert.Equal("0/3", KillBar(scene));
        // Three frames reach 1.5 s, with neither the objective nor the driving controls up yet;
        // the fourth frame, at 2 s, shows the objective.
        Run(1.5f);
        Assert.False(gamePlay.ObjectiveDialogue.activeSelf);
        Assert.False(gamePlay.GamePlayControls.activeSelf);
        Run(0.5f);
        Assert.True(gamePlay.ObjectiveDialogue.activeSelf);
    }

    /// <summary>
    /// Level 5 still counts as up to five. Level 4 shows the kill bar because killCount[3] is 3,
    /// level 5 does not because killCount[4] is 0, and only level 1 shows the level-one car.
    /// </summary>
    [Theory]
    [InlineData(1, false, false, true)]
    [InlineData(4, false, true, false)]
    [InlineData(5, false, false, false)]
    [InlineData(8, true, true, false)]
    public void LevelNumberPicksAiSetSwapButtonKillBarAndLevelOneCar(int level, bool after5, bool killBar, bool carLevel1)
    {
        GamePlayScript gamePlay = Load(level).gamePlay;
        Assert.Equal(after5, gamePlay.AiAfter5.activeSelf);
        Assert.Equal(!after5, gamePlay.AiTill5.activeSelf);
        Assert.Equal(after5, gamePlay.swapButton.activeSelf);
        Assert.Equal(killBar, gamePlay.killcountBar.activeSelf);
        Assert.Equal(carLevel1, gamePlay.carLevel1.activeSelf);
    }

    [Fact]
    public void ObjectiveDialoguePausesAndSwapsControlsOnCloseOnlyWhenFlagged()
    {
        GamePlayScript gamePlay = Load(2).gamePlay;
        // Found before the dialogue opens, because Find skips inactive objects and the dialogue
        // hides the crosshair.
        GameObject crossHair = GameObject.Find("Crosshair(Clone)");
        gamePlay.ShowObjectiveDialogue(false);
        Assert.Equal(0, Time.timeScale);
        Assert.False(crossHair.activeSelf);
        gamePlay.HideObjective();
        Assert.Equal(1, Time.timeScale);
        Assert.False(gamePlay.ObjectiveDialogue.activeSelf);
        Assert.False(gamePlay.GamePlayControls.activeSelf);
        // Only a dialogue opened with true brings the driving controls back when it closes.
        gamePlay.ShowObjectiveDialogue(true);
        gamePlay.HideObjective();
        Assert.True(gamePlay.GamePlayControls.activeSelf);
    }

    [Fact]
    public void TimerCountsDownOnceASecondUnlessPausedAndFailsAtZero()
    {
        GamePlayScript gamePlay = Play(2).gamePlay;
        // The clock text is two-digit minutes, a spaced colon, two-digit seconds and a trailing
        // space.
        Assert.Equal("02 : 29 ", gamePlay.TimeText.text);
        gamePlay.pause();
        // The five paused seconds add no scaled time, so after resuming a single second moves the
        // clock only to 02 : 28.
        Run(5);
        gamePlay.resume();
        Run(1);
        Assert.Equal("02 : 28 ", gamePlay.TimeText.text);
        // The fail dialogue stays hidden until the last second, when the clock reads 00 : 00.
        Run(146);
        Assert.False(gamePlay.LevelFailDialogue.activeSelf);
        Run(1);
        Assert.Equal("00 : 00 ", gamePlay.TimeText.text);
        Assert.True(gamePlay.LevelFailDialogue.activeSelf);
    }

    [Fact]
    public void LevelFailsOnceWhenTheBusHealthRunsOutAndWhenThePlayerLosesHealth()
    {
        GamePlayScript gamePlay = Play(2).gamePlay;
        BusDamageManager bus = gamePlay.players.GetComponent<BusDamageManager>();
        // Two hits' worth of health: the first hit leaves one hit's worth, and the second reaches
        // 0 and fails the level.
        bus.health = 2 * bus.damage;
        var hit = new Collision(new GameObject("Wall"));
        gamePlay.players.SendMessage("OnCollisionEnter", hit);
        Assert.False(gamePlay.LevelFailDialogue.activeSelf);
        string log = Log(() => gamePlay.players.SendMessage("OnCollisionEnter", hit));
        Assert.True(gamePlay.LevelFailDialogue.activeSelf);
        Assert.False(gamePlay.GamePlayControls.activeSelf);
        Assert.Contains("ShowAdmobeInterstitial", log);
        Assert.Equal(0, Time.timeScale);
        // With the dialogue hidden, a third hit finds health already at 0 and returns before
        // raising the event, so the dialogue stays hidden.
        gamePlay.LevelFailDialogue.SetActive(false);
        gamePlay.players.SendMessage("OnCollisionEnter", hit);
        Assert.False(gamePlay.LevelFailDialogue.activeSelf);

        gamePlay = Play(2).gamePlay;
        // LoseHealth raises LevelLoadFade.OnHealthLost at once, the second way to fail.
        new GameObject("Fade").AddComponent<LevelLoadFade>().LoseHealth();
        Assert.True(gamePlay.LevelFailDialogue.activeSelf);
    }

    [Fact]
    public void RestartNextAndHomeLoadTheirScenes()
    {
        GamePlayScript gamePlay = Play(2).gamePlay;
        // Paused first, so the time-scale check shows that leaving the scene unpauses the game.
        gamePlay.pause();
        string log = Log(() =>
        {
            gamePlay.Restart();
            gamePlay.Next();
            gamePlay.Home();
        });
        Assert.Equal(1, Time.timeScale);
        // In call order the log must hold exactly these five lines, two of them interstitials;
        // RemoveEmptyEntries drops the blank entry after the last newline.
        Assert.Equal(new[] { "AdmobTest.ShowAdmobeInterstitial", "Loading scene GamePlay", "Loading scene LevelSelection",
            "AdmobTest.ShowAdmobeInterstitial", "Loading scene MainMenuScene" }, log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void LevelCompletesFiveSecondsAfterTheKitOrAWeaponAndUnlocksTheNext()
    {
        GamePlayScript gamePlay = Play(2).gamePlay;
        // The parking kit's event starts a five-second wait: nine frames reach 4.5 s with no
        // dialogue, and the tenth shows it.
        gamePlay.gameControls.LevelComplete();
        Run(4.5f);
        Assert.False(gamePlay.LevelCompleteDialogue.activeSelf);
        string log = Log(() => Run(0.5f));
        Assert.True(gamePlay.LevelCompleteDialogue.activeSelf);
        Assert.True(gamePlay.rateDialogue.activeSelf);
        Assert.True(gamePlay.players.GetComponent<Rigidbody>().isKinematic);
        Assert.False(gamePlay.GamePlayControls.activeSelf);
        // Completing level 2 while it is the newest unlocked raises UnLocked from 2 to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("UnLocked"));
        Assert.Contains("ShowAdmobeInterstitial", log);
        Assert.Equal(0, Time.timeScale);

        gamePlay = Play(6).gamePlay;
        GameObject pickup = new GameObject("Pickup");
        ActivateWeopen weapon = pickup.AddComponent<ActivateWeopen>();
        weapon.weopen = new GameObject("Gun");
        weapon.weopen.SetActive(false);
        // Adding a Collider to FPSplayer gives the pickup a collider whose object carries the
        // Player tag.
        pickup.SendMessage("OnTriggerEnter", gamePlay.FPSplayer.AddComponent<Collider>());
        Assert.True(weapon.weopen.activeSelf);
        Assert.False(pickup.activeSelf);
        Run(5);
        Assert.True(gamePlay.LevelCompleteDialogue.activeSelf);
    }

    /// <summary>
    /// Rows read: level, saved UnLocked, saved rate, wait in seconds, UnLocked afterwards, rate
    /// dialogue shown. Level 1 waits 20 s and the others 5 s. Level 2 with 5 unlocked is not the
    /// newest, so UnLocked stays 5, and level 8 stays at 8. A saved rate of 1 keeps the rate
    /// dialogue hidden.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 0, 20, 2, true)]
    [InlineData(2, 5, 0, 5, 5, true)]
    [InlineData(8, 8, 1, 5, 8, false)]
    public void CompletingWaitsByLevelUnlocksOnlyFromTheNewestLevelUpToEightAndAsksToRateUntilRated(int level, int unlocked, int rate, float delay, int unlockedAfter, bool rateShown)
    {
        GamePlayScript gamePlay = Play(level).gamePlay;
        // Set after Play, so these values rather than Load's are what LevelCompleted reads.
        PlayerPrefs.SetInt("UnLocked", unlocked);
        PlayerPrefs.SetInt("rate", rate);
        gamePlay.LevelCompleted();
        // Half a second before the wait ends nothing shows; the next frame lands exactly on it.
        Run(delay - 0.5f);
        Assert.False(gamePlay.LevelCompleteDialogue.activeSelf);
        Run(0.5f);
        Assert.True(gamePlay.LevelCompleteDialogue.activeSelf);
        Assert.Equal(unlockedAfter, PlayerPrefs.GetInt("UnLocked"));
        Assert.Equal(rateShown, gamePlay.rateDialogue.activeSelf);
    }

    [Fact]
    public void PauseShowsItsDialogueAndResumeHidesItAndResetsTheJoystick()
    {
        GamePlayScript gamePlay = Play(2).gamePlay;
        string log = Log(gamePlay.pause);
        Assert.True(gamePlay.PauseDialogue.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ShowAdmobeInterstitial", log);
        log = Log(gamePlay.resume);
        Assert.False(gamePlay.PauseDialogue.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("SimpleJoystick.ResetJoyStick", log);
    }

    [Fact]
    public void HornPlaysTheHornClip()
    {
        // The scene's only clip is named horn, and the AudioSource logs the name of what it plays.
        Assert.Contains("AudioSource plays horn", Log(Play(2).gamePlay.hornPressed));
    }

    [Fact]
    public void SwapControlsMovesBetweenDrivingAndOnFootKeepingEachHeight()
    {
        GamePlayScript gamePlay = Play(6).gamePlay;
        Transform bus = gamePlay.players.transform, player = gamePlay.FPSplayer.transform;
        // Heights differ on purpose: each swap moves to the other's x and z but keeps the mover's
        // own y, so a bus at (10, 2, 20) brings the player to (10, 1, 20).
        bus.position = new Vector3(10, 2, 20);
        player.position = new Vector3(0, 1, 0);
        gamePlay.SwapControls();
        Assert.Equal(new Vector3(10, 1, 20), player.position);
        Assert.True(gamePlay.shootingControls.activeSelf);
        Assert.False(gamePlay.GamePlayControls.activeSelf);
        Assert.True(gamePlay.firstPersonData.activeSelf);
        Assert.False(gamePlay.thirdPersonData.activeSelf);
        Assert.Same(player, gamePlay.gameUI.player);
        // Find sees only active objects, so the crosshair is up on foot and gone once driving
        // again.
        Assert.NotNull(GameObject.Find("Crosshair(Clone)"));
        player.position = new Vector3(5, 1, 6);
        gamePlay.SwapControls();
        Assert.Equal(new Vector3(5, 2, 6), bus.position);
        Assert.True(gamePlay.GamePlayControls.activeSelf);
        Assert.False(gamePlay.shootingControls.activeSelf);
        Assert.Same(bus, gamePlay.gameUI.player);
        Assert.Null(GameObject.Find("Crosshair(Clone)"));
    }

    [Fact]
    public void HumansRunOverByAVehicleCountOnceAndCompleteLevelThreeOrFourAtItsKillCount()
    {
        GamePlayScene scene = Play(3);
        Transform humans = scene.gamePlay.AiTill5.transform;
        // A collision with the Player-tagged FPSplayer is not a vehicle hit and leaves the count
        // at 0.
        humans.GetChild(0).gameObject.SendMessage("OnCollisionEnter", new Collision(scene.gamePlay.FPSplayer));
        Assert.Equal("0/3", KillBar(scene));
        for (int i = 0; i < 4; i++)
        {
            // Children 0, 1, 2, 0: the fourth hit reaches a human already deactivated, which
            // AICharacterControl ignores, so the count stops at 3.
            humans.GetChild(i % 3).gameObject.SendMessage("OnCollisionEnter", new Collision(scene.busCollider));
        }
        Assert.False(humans.GetChild(0).gameObject.activeSelf);
        Assert.Equal("3/3", KillBar(scene));
        // Three kills meet level 3's count, and completion follows within two seconds.
        Run(2);
        Assert.True(scene.gamePlay.LevelCompleteDialogue.activeSelf);

        scene = Play(6);
        // The human is still active itself, since its parent's inactivity does not reach it here,
        // yet on level 6 the bar stays at 0/3.
        scene.gamePlay.AiTill5.transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", new Collision(scene.busCollider));
        Assert.Equal("0/3", KillBar(scene));
    }

    [Fact]
    public void EnemiesKilledCompleteTheLevelAtExactlyItsEnemyCountAndCiviliansDoNotCount()
    {
        GamePlayScene scene = Play(6);
        GamePlayScript gamePlay = scene.gamePlay;
        Transform people = gamePlay.AiAfter5.transform;
        for (int i = 0; i < 3; i++)
        {
            // Child 0 is the civilian, so three deaths give 2/3; the fourth, enemy 3, reaches
            // level 6's count of three.
            gamePlay.OnDie(people.GetChild(i).gameObject);
        }
        Assert.Equal("2/3", KillBar(scene));
        // Five seconds without the count met bring no completion.
        Run(5);
        Assert.False(gamePlay.LevelCompleteDialogue.activeSelf);
        gamePlay.OnDie(people.GetChild(3).gameObject);
        Run(5);
        Assert.True(gamePlay.LevelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void FilledMultiParkingZoneHandsOverToTheNamedVehicleAtTheSpawnPoint()
    {
        GamePlayScene scene = Play(2);
        GamePlayScript gamePlay = scene.gamePlay;
        // The bus's first child is the body from GamePlayScene; the extra car becomes its second
        // child.
        GameObject body = gamePlay.players.transform.GetChild(0).gameObject, car = new GameObject("Car");
        car.transform.parent = gamePlay.players.transform;
        scene.zones[1].isMultiParking = true;
        scene.zones[1].nextVehicleNumber = 2;
        ParkingScript zone = Park(scene, 2);
        Assert.False(body.activeSelf);
        Assert.True(car.activeSelf);
        Assert.Same(car, gamePlay.currentPlayer);
        // The car is moved to level 2's spawn point, child index 1.
        Assert.Equal(gamePlay.spwanPoints.transform.GetChild(1).position, car.transform.position);
        Assert.True(zone.NextPoint.activeSelf);
        // Ten seconds with the next point shown do not complete the level.
        Run(10);
        Assert.False(gamePlay.LevelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void ParkedBusIsFrozenAndCompletesAParkingLevelAfterThreeSeconds()
    {
        GamePlayScene scene = Play(2);
        ParkingScript zone = Park(scene, 2);
        Assert.True(scene.gamePlay.players.GetComponent<Rigidbody>().isKinematic);
        Assert.False(zone.ParkingImage.enabled);
        Assert.False(zone.parkingFBX.activeSelf);
        // Fifteen frames (7.5 s) show nothing; the sixteenth, 8 s after parking, shows the
        // completion dialogue.
        Run(7.5f);
        Assert.False(scene.gamePlay.LevelCompleteDialogue.activeSelf);
        Run(0.5f);
        Assert.True(scene.gamePlay.LevelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void ParkedBusOnLevelOneBoardsPassengersOneASecondThenMovesOnWithoutCompleting()
    {
        GamePlayScene scene = Play(1);
        ParkingScript zone = Park(scene, 1);
        Transform people = zone.people.transform;
        AutoMoveAndRotate first = people.GetChild(0).GetComponent<AutoMoveAndRotate>(), second = people.GetChild(1).GetComponent<AutoMoveAndRotate>();
        // The first passenger is aimed at the bus and walks at once; the second starts a second
        // later.
        Assert.Same(scene.gamePlay.players.transform, first.target);
        Assert.True(first.enabled);
        Assert.True(people.GetChild(0).GetComponent<Animation>().IsPlaying("walk"));
        Assert.False(second.enabled);
        Run(1);
        Assert.True(second.enabled);
        // The zone stays until 4 s after parking: at 3.5 s it is still active, and at 4 s it is
        // gone, the next point shows and the bus can move again.
        Run(2.5f);
        Assert.True(zone.gameObject.activeSelf);
        Run(0.5f);
        Assert.False(zone.gameObject.activeSelf);
        Assert.True(zone.NextPoint.activeSelf);
        Assert.False(scene.gamePlay.players.GetComponent<Rigidbody>().isKinematic);
        // On level 1 parking alone never completes; Program completes it through the kit once the
        // next point shows.
        Run(25);
        Assert.False(scene.gamePlay.LevelCompleteDialogue.activeSelf);
    }

    [Fact]
    public void ZoneFillResetsWhenTheBusOrPlayerEntersOrLeaves()
    {
        GamePlayScene scene = Play(2);
        ParkingScript zone = scene.zones[1];
        Collider bus = scene.busCollider.GetComponent<Collider>();
        // A single stay, without an enter first, already shows the fading image.
        zone.gameObject.SendMessage("OnTriggerStay", bus);
        Assert.True(zone.FadingImage.activeSelf);
        zone.gameObject.SendMessage("OnTriggerExit", bus);
        Assert.Equal(0, zone.ParkingImage.fillAmount);
        Assert.False(zone.FadingImage.activeSelf);
        zone.gameObject.SendMessage("OnTriggerStay", bus);
        // The player on foot entering the zone also resets the fill.
        zone.gameObject.SendMessage("OnTriggerEnter", scene.gamePlay.FPSplayer.AddComponent<Collider>());
        Assert.Equal(0, zone.ParkingImage.fillAmount);
    }

    [Fact]
    public void PassengersReachingTheBusTakeTheNextFreeSeatUntilTheSeatsRunOut()
    {
        GamePlayScene scene = Play(1);
        PassengerManager manager = scene.gamePlay.players.GetComponent<PassengerManager>();
        // Passengers come from zones 1 and 2. Level 2's object is inactive, but each passenger is
        // active itself here, so its trigger still runs.
        Transform first = scene.zones[0].people.transform, second = scene.zones[1].people.transform;
        GameObject[] passengers = { first.GetChild(0).gameObject, first.GetChild(1).gameObject, second.GetChild(0).gameObject, second.GetChild(1).gameObject };
        Collider bus = scene.busCollider.GetComponent<Collider>();
        // A passenger reaching the bus is destroyed, and the next free seat in DummyPerson order
        // turns on.
        passengers[0].SendMessage("OnTriggerEnter", bus);
        Assert.False(passengers[0].activeSelf);
        Assert.True(manager.DummyPerson[0].activeSelf);
        Assert.False(manager.DummyPerson[1].activeSelf);
        for (int i = 1; i < passengers.Length; i++)
        {
            passengers[i].SendMessage("OnTriggerEnter", bus);
        }
        // All four are recorded in order though there are only three seats, and every seat ends up
        // filled.
        Assert.Equal(passengers, manager.passengers);
        Assert.All(manager.DummyPerson, seat => Assert.True(seat.activeSelf));
    }

    [Fact]
    public void IndicatorTurnsTheOtherSideOffAndASecondPressSwitchesItOff()
    {
        IndicatorScript indicators = Load(2).indicators;
        RCC_CarControllerV3 car = indicators.carController;
        indicators.LeftIndicator(true);
        Assert.True(car.leftIndicatorOn);
        Assert.False(car.leftIndicatorOff);
        // Turning right on switches the left indicator off.
        indicators.RightIndicator(true);
        Assert.False(car.leftIndicatorOn);
        Assert.True(car.rightIndicatorOn);
        Assert.False(car.rightIndicatorOff);
        // A second right press sets the right off flag.
        indicators.RightIndicator(true);
        Assert.True(car.rightIndicatorOff);
        // Pressing left then clears the left off flag.
        indicators.LeftIndicator(true);
        Assert.False(car.leftIndicatorOff);
    }

    [Fact]
    public void DisplaceKeywordFollowsTheEnabledStateFromLoad()
    {
        var water = new GameObject("Water");
        // Built inactive with the displace script disabled, so activation runs its Awake but
        // neither OnEnable nor OnDisable, and the OFF keyword has to come from its disabled state
        // at load.
        water.SetActive(false);
        water.AddComponent<WaterBase>();
        water.AddComponent<GerstnerDisplace>().enabled = false;
        water.SetActive(true);
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        // Added to an active object, Displace wakes and enables at once, switching to ON.
        Displace displace = new GameObject("Sea").AddComponent<Displace>();
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
        Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
        // Disabling calls OnDisable, which switches back to OFF.
        displace.enabled = false;
        Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
    }

    [Fact]
    public void MeshContainerEditsReachTheMeshOnlyOnUpdate()
    {
        var mesh = new Mesh { vertices = new[] { Vector3.zero }, normals = new[] { Vector3.zero } };
        var container = new MeshContainer(mesh);
        // Writes go into the container's own arrays. The Mesh returns copies from its getters, so
        // mesh.vertices stays at zero until Update writes the arrays back.
        container.vertices[0] = new Vector3(1, 2, 3);
        container.normals[0] = new Vector3(0, 1, 0);
        Assert.Equal(Vector3.zero, mesh.vertices[0]);
        container.Update();
        Assert.Equal(new Vector3(1, 2, 3), mesh.vertices[0]);
        Assert.Equal(new Vector3(0, 1, 0), mesh.normals[0]);
    }
}
