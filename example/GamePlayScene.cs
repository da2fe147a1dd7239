/*
 * Assembles in code the object tree that GamePlayScript and its helpers expect: the bus with its
 * physics, damage, passenger seats and tagged collider, the on-foot player, one spawn point and
 * one inactive level per level number with its parking zone and two passengers, the dialogues and
 * controls, the AI groups and the service objects. Make creates every object inactive and records
 * the ones meant to start active, so components can be added and their fields filled before any
 * Awake or OnEnable runs. The constructor then switches the recorded objects on in creation order.
 * The GamePlay object is appended last, so GamePlayScript starts only after everything it
 * references is live. Program and the tests both build the scene this way and reach its parts
 * through the public fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// Builds the GamePlay scene's objects as its scene file would: everything that GamePlayScript,
/// ParkingScript, PassengerManager and IndicatorScript are wired to, with a spawn point and a level
/// for each of the 8 levels. As a scene load does, components are added to inactive objects and
/// their fields set, then the objects are activated, GamePlayScript's last.
/// </summary>
public class GamePlayScene
{
    public GamePlayScript gamePlay;
    public GameObject busCollider;
    /// <summary>
    /// One ParkingScript per level at index level - 1, so level 3's zone is zones[2].
    /// </summary>
    public ParkingScript[] zones = new ParkingScript[8];
    public IndicatorScript indicators;
    /// <summary>
    /// Objects that Make created with active true, in creation order; the constructor switches them
    /// on once all wiring is done.
    /// </summary>
    private readonly List<GameObject> activeObjects = new List<GameObject>();

    public GamePlayScene()
    {
        // Made with active false so Make does not queue it; it is queued by hand at the end, after
        // every object it points to.
        GameObject gamePlayObject = Make("GamePlay", false);
        gamePlay = gamePlayObject.AddComponent<GamePlayScript>();

        gamePlay.players = Make("Bus");
        gamePlay.players.AddComponent<Rigidbody>();
        RCC_CarControllerV3 carController = gamePlay.players.AddComponent<RCC_CarControllerV3>();
        gamePlay.players.AddComponent<BusDamageManager>();
        PassengerManager passengerManager = gamePlay.players.AddComponent<PassengerManager>();
        GameObject body = Make("Body", true, gamePlay.players);
        busCollider = Make("Collider", true, body);
        // The collider object, not the bus root, carries the Vehicle tag that passengers and AI
        // humans check on whatever touches them, so the tests aim their triggers and collisions at
        // this object.
        busCollider.tag = "Vehicle";
        busCollider.AddComponent<Collider>();
        // Three seats, created inactive under the body; the boarding test expects them to turn on
        // one by one as passengers arrive.
        passengerManager.DummyPerson = new GameObject[3];
        for (int i = 0; i < passengerManager.DummyPerson.Length; i++)
        {
            passengerManager.DummyPerson[i] = Make("Seated passenger " + (i + 1), false, body);
        }

        gamePlay.FPSplayer = Make("FPSPlayer");
        // Tagged Player so a weapon pickup's trigger accepts a collider on this object.
        gamePlay.FPSplayer.tag = "Player";
        gamePlay.FPSplayer.AddComponent<InputControl>();

        gamePlay.spwanPoints = Make("SpawnPoints");
        gamePlay.levels = Make("Levels");
        for (int level = 1; level <= 8; level++)
        {
            // Spawn point n sits at x = n * 100, so level 3 uses child 2 at (300, 0, 0); spawn
            // points start active, levels inactive.
            Make("Spawn point " + level, true, gamePlay.spwanPoints).transform.position = new Vector3(level * 100, 0, 0);
            GameObject levelObject = Make("Level " + level, false, gamePlay.levels);
            ParkingScript zone = Make("Parking zone", true, levelObject).AddComponent<ParkingScript>();
            zone.ParkingImage = Make("Parking image", true, levelObject).AddComponent<Image>();
            zone.parkingFBX = Make("Parking model", true, levelObject);
            zone.FadingImage = Make("Fading image", false, levelObject);
            zone.FadingImage.AddComponent<Animator>();
            zone.NextPoint = Make("Next point", false, levelObject);
            zone.people = Make("Passengers", true, levelObject);
            for (int i = 1; i <= 2; i++)
            {
                GameObject passenger = Make("Passenger " + i, true, zone.people);
                // Movement starts disabled, so each passenger stands still until something enables
                // it.
                passenger.AddComponent<AutoMoveAndRotate>().enabled = false;
                passenger.AddComponent<Animation>();
                passenger.AddComponent<DestroyPassenger>();
            }
            // Every level's zone is marked as a parking level, level 1 included.
            zone.isParkingLevel = true;
            zones[level - 1] = zone;
        }

        gamePlay.TimeText = Make("Time").AddComponent<Text>();
        gamePlay.ObjectiveText = Make("Objective").AddComponent<Text>();
        gamePlay.LevelFailDialogue = Make("Level fail dialogue", false);
        gamePlay.LevelCompleteDialogue = Make("Level complete dialogue", false);
        gamePlay.ObjectiveDialogue = Make("Objective dialogue", false);
        gamePlay.PauseDialogue = Make("Pause dialogue", false);
        gamePlay.rateDialogue = Make("Rate dialogue", false);
        gamePlay.GamePlayControls = Make("Driving controls");
        indicators = gamePlay.GamePlayControls.AddComponent<IndicatorScript>();
        indicators.carController = carController;
        gamePlay.shootingControls = Make("Shooting controls", false);
        gamePlay.killcountBar = Make("Kill count bar", false);
        // The counter text is the bar's first and only child, which is where Program and the tests
        // read it with GetChild(0).
        Make("Kill count", true, gamePlay.killcountBar).AddComponent<Text>();
        gamePlay.thirdPersonData = Make("Third person data");
        gamePlay.firstPersonData = Make("First person data", false);

        gamePlay.AiTill5 = Make("AI till level 5", false);
        for (int i = 1; i <= 4; i++)
        {
            Make("Human " + i, true, gamePlay.AiTill5).AddComponent<AICharacterControl>();
        }
        gamePlay.AiAfter5 = Make("AI after level 5", false);
        // Six people: index 0 is the civilian and 1 to 5 are enemies, enough for level 8's count
        // of five.
        for (int i = 0; i <= 5; i++)
        {
            GameObject person = Make(i == 0 ? "Civilian" : "Enemy " + i, true, gamePlay.AiAfter5);
            person.AddComponent<CharacterDamage>().selectType = i == 0 ? CharacterDamage.PersonType.Civilian : CharacterDamage.PersonType.Enemy;
        }
        gamePlay.carLevel1 = Make("Level one car", false);
        gamePlay.swapButton = Make("Swap button", false);

        gamePlay.gameUI = Make("GameUI").AddComponent<GameUI>();
        gamePlay.gameControls = Make("GameControl").AddComponent<GameControl>();
        gamePlay.joystick = Make("Joystick").AddComponent<CnControls.SimpleJoystick>();
        GameObject ads = Make("Admob");
        ads.tag = "Ads";
        ads.AddComponent<AdmobTest>();
        GameObject sound = Make("SoundManager");
        sound.AddComponent<AudioSource>();
        // One clip at index 0, matching the only NameOfSounds value, horn.
        sound.AddComponent<SoundManager>().clips = new[] { new AudioClip { name = "horn" } };
        // Created active with no components; only its name and state matter, since lookups go by
        // name.
        Make("Crosshair(Clone)");

        // Activated last, so GamePlayScript wakes after every object above. Parents are made
        // before their children, so they also switch on first.
        activeObjects.Add(gamePlayObject);
        foreach (GameObject gameObject in activeObjects)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// An inactive object under parent, to be activated with the scene when active is true.
    /// </summary>
    private GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        // Deactivated at once, so AddComponent calls made before activation run neither Awake nor
        // OnEnable; the object starts with only its Transform.
        gameObject.SetActive(false);
        // A null parent leaves the object at the root.
        gameObject.transform.parent = parent?.transform;
        if (active)
        {
            activeObjects.Add(gameObject);
        }
        return gameObject;
    }
}
