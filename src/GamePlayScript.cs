/*
 * Runs one gameplay level. Awake uses the 1-based GameConstants.currentLevelNumber to pick the AI
 * group, spawn point, level object, time limit and objective. It then starts a one-second
 * countdown and shows the objective dialogue after two seconds. OnEnable subscribes static events
 * from parking zones, damage, weapon pickups, fades and AI deaths, and routes them to
 * LevelCompleted, GameFail, ActivateVehicle and HumenDeath. Every completion path goes through the
 * delayed GameComplete coroutine, which unlocks the next level in PlayerPrefs. Dialogues pause by
 * setting Time.timeScale to 0; Awake, resume, HideObjective and Restart set it back to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePlayScript : MonoBehaviour
{
    //*************************************Variables********************//

    public GameObject players;
    public GameObject FPSplayer;
    public GameObject levels;
    public GameObject spwanPoints;
    public Text TimeText;
    public Text ObjectiveText;
    public Text TotalCoinsText;
    /// <summary>
    /// Seconds left on the level clock, loaded from GameConstants.timeLevelVise and lowered by one
    /// on each showTime tick.
    /// </summary>
    private float currentLevelTime;
    public GameObject currentPlayer;
    public GameObject LevelFailDialogue;
    public GameObject LevelCompleteDialogue;
    public GameObject ObjectiveDialogue;
    public GameObject GamePlayControls;
    public GameObject shootingControls;
    public GameObject PauseDialogue;
    public GameObject rateDialogue;
    public GameObject killcountBar;
    /// <summary>
    /// Static, so the values outlive a scene reload; Awake resets them so each level starts in the
    /// thirdPerson state.
    /// </summary>
    public static bool thirdPerson = true, firstPerson;
    public GameObject thirdPersonData, firstPersonData;
    public GameObject AiTill5;
    public GameObject AiAfter5;
    public GameObject carLevel1;
    public GameObject swapButton;

    //for the time being parking only
    public GameUI gameUI;
    public GameControl gameControls;
    public CnControls.SimpleJoystick joystick;
    /// <summary>
    /// Enemy kills counted by OnDie, reset to zero in Awake.
    /// </summary>
    public int killCount = 0;
    /// <summary>
    /// Set by ShowObjectiveDialogue; when true, HideObjective calls SwapControls after closing the
    /// dialogue.
    /// </summary>
    private bool swapOnHide = false;
    /// <summary>
    /// Found lazily by its instantiated clone name and cached; it stays null until such an object
    /// exists.
    /// </summary>
    private GameObject crossHair;

    /// <summary>
    /// Each subscription here has a matching removal in OnDisable, so a destroyed instance does not
    /// stay attached to the static events after a scene change.
    /// </summary>
    private void OnEnable()
    {
        ParkingScript.OnObjectParked += LevelCompleted;
        BusDamageManager.OnHealthLose += GameFail;
        ParkingScript.OnShowNext += ActivateVehicle;
        GameControl.onShowLevelComplete += LevelCompleted;
        ActivateWeopen.onWeopanEquiped += LevelCompleted;
        AICharacterControl.onHumenDeath += HumenDeath;
        LevelLoadFade.OnHealthLost += GameFail;
    }
    private void OnDisable()
    {
        ParkingScript.OnObjectParked -= LevelCompleted;
        BusDamageManager.OnHealthLose -= GameFail;
        ParkingScript.OnShowNext -= ActivateVehicle;
        GameControl.onShowLevelComplete -= LevelCompleted;
        AICharacterControl.onHumenDeath -= HumenDeath;
        ActivateWeopen.onWeopanEquiped -= LevelCompleted;
        LevelLoadFade.OnHealthLost -= GameFail;
    }

    // Use this for initialization
    void Awake()
    {
        // Time.timeScale is global and survives scene loads, so a level entered after a pause or
        // fail dialogue would otherwise start frozen.
        Time.timeScale = 1;

        thirdPerson = true;
        firstPerson = false;
        // Levels 1 to 5 use the AiTill5 group. Level 6 and above use AiAfter5 and also show the
        // swap button.
        if (GameConstants.currentLevelNumber < 6)
        {
            AiTill5.SetActive(true);
            AiAfter5.SetActive(false);
        }
        else
        {
            swapButton.SetActive(true);
            AiAfter5.SetActive(true);
            AiTill5.SetActive(false);
        }
        // Levels 1 and 2 enable carLevel1 and reset the vehicle through GameControl.
        if (GameConstants.currentLevelNumber == 1 || GameConstants.currentLevelNumber == 2)
        {
            carLevel1.SetActive(true);
            gameControls.resetVehicle();
            
        }
        loadLevelData();
        StartCoroutine(showTime());
        StartCoroutine(showObjectiveDialogueAfterDelay());
        // Driving controls stay hidden until the first SwapControls, which runs when the opening
        // objective dialogue is closed.
        GamePlayControls.SetActive(false);
        killCount = 0;
        UnityEngine.Analytics.Analytics.CustomEvent("Game Play satrted  " + GameConstants.currentLevelNumber);

    }
    //***********************************Load Resoures**********************//


    void loadLevelData()
    {
        shootingControls.SetActive(false);
        players.gameObject.SetActive(true);


        currentPlayer = players;

        // Level numbers are 1-based and child indices 0-based: level 3 uses spawn point child 2,
        // level child 2, timeLevelVise[2] and ObjectiveStrings[2].
        currentPlayer.transform.position = spwanPoints.transform.GetChild(GameConstants.currentLevelNumber - 1).position;
        currentPlayer.transform.eulerAngles = spwanPoints.transform.GetChild(GameConstants.currentLevelNumber - 1).eulerAngles;

        levels.transform.GetChild(GameConstants.currentLevelNumber - 1).gameObject.SetActive(true);

        currentLevelTime = GameConstants.timeLevelVise[GameConstants.currentLevelNumber - 1];

        ObjectiveText.text = GameConstants.ObjectiveStrings[GameConstants.currentLevelNumber - 1];

        GameConstants.deathCount = 0;
        // Only levels 3, 4, 6, 7 and 8 show the kill bar, which starts as "0/N" with N taken from
        // GameConstants.killCount.
        if(GameConstants.currentLevelNumber==3 || GameConstants.currentLevelNumber == 4 || GameConstants.currentLevelNumber == 6 || GameConstants.currentLevelNumber == 7 || GameConstants.currentLevelNumber == 8)
        {
            killcountBar.SetActive (true) ;
            killcountBar.transform.GetChild(0).GetComponent<Text>().text = GameConstants.deathCount+"/"+ GameConstants.killCount[GameConstants.currentLevelNumber - 1];
            
        }
        else
        {
            killcountBar.SetActive(false);
        }
        
    }

    /// <summary>
    /// Shows the objective, hides the crosshair if one is found and pauses the game; flag decides
    /// whether closing the dialogue swaps control modes.
    /// </summary>
    public void ShowObjectiveDialogue(bool flag)
    {
        ObjectiveDialogue.SetActive(true);
        swapOnHide = flag;
        if (crossHair != null)
        {
            crossHair.SetActive(false);
        }
        else
        {

            crossHair = GameObject.Find("Crosshair(Clone)");
            if (crossHair != null)
            {
                crossHair.SetActive(false);
            }
        }
        Time.timeScale = 0;
    }
    public void HideObjective()
    {

        ObjectiveDialogue.SetActive(false);
        Time.timeScale = 1;
        if (swapOnHide)
        {
            SwapControls();
        }

    }
    //************************************************Objective incrementaion or FAil control********************//


    IEnumerator showTime()
    {
        // Each tick waits one scaled second, so the clock halts while timeScale is 0. It shows the
        // current value, subtracts one and starts a fresh coroutine for the next tick. Example:
        // with 2 left it shows 00 : 02 and drops to 1; the next tick shows 00 : 01, drops to 0,
        // redraws 00 : 00 and fails the level.
        yield return new WaitForSeconds(1);
        Timer();
        currentLevelTime -= 1;
        if (currentLevelTime <= 0)
        {
            currentLevelTime = 0;
            Timer();
            StopCoroutine(showTime());

            GameFail();

        }
        else
        {
            StartCoroutine(showTime());
        }
    }

    void Timer()
    {
        // Splits the seconds into minutes and remainder, so 125 gives 2 and 5 and is shown as "02
        // : 05 ".
        int minutes = Mathf.FloorToInt(currentLevelTime / 60);
        int secounds = Mathf.FloorToInt(currentLevelTime - minutes * 60);
        TimeText.text = string.Format("{0:00} : {1:00} ", minutes, secounds);
    }

    void GameFail()
    {
        GamePlayControls.SetActive(false);
        LevelFailDialogue.SetActive(true);
        UnityEngine.Analytics.Analytics.CustomEvent("level number   " + GameConstants.currentLevelNumber + "  failed");
        // The ad object is looked up by tag on every call and skipped when absent; Restart,
        // GameComplete, pause and Home repeat this pattern.
        GameObject admob = GameObject.FindGameObjectWithTag("Ads");
        if (admob != null)
        {
            admob.GetComponent<AdmobTest>().ShowAdmobeInterstitial();
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// Resets timeScale, may show an interstitial, then reloads the GamePlay scene.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;
        GameObject admob = GameObject.FindGameObjectWithTag("Ads");
        if (admob != null)
        {
            admob.GetComponent<AdmobTest>().ShowAdmobeInterstitial();
        }
        SceneManager.LoadSceneAsync("GamePlay");
    }

    
    /// <summary>
    /// Waits the given delay in scaled time and freezes the current player's rigidbody. It then
    /// records progress, shows the complete and rate dialogues, and pauses.
    /// </summary>
    IEnumerator GameComplete(float delay)
    {
        yield return new WaitForSeconds(delay);
        currentPlayer.GetComponent<Rigidbody>().isKinematic = true;
        GamePlayControls.SetActive(false);

        // Progress only advances when the finished level is the highest unlocked one, with a cap
        // of 8. Finishing level 8 with UnLocked at 8 stores 9, which is clamped back to 8.
        // Replaying an earlier level leaves the value unchanged.
        if (GameConstants.currentLevelNumber == PlayerPrefs.GetInt("UnLocked"))
        {
            PlayerPrefs.SetInt("UnLocked", PlayerPrefs.GetInt("UnLocked") + 1);

            if (PlayerPrefs.GetInt("UnLocked") > 8)
            {
                PlayerPrefs.SetInt("UnLocked", 8);
            }
        }
        UnityEngine.Analytics.Analytics.CustomEvent("level number   " + GameConstants.currentLevelNumber + "  completed");
        LevelCompleteDialogue.SetActive(true);
        ShowRateDialogue();
        GameObject admob = GameObject.FindGameObjectWithTag("Ads");
        if (admob != null)
        {
            admob.GetComponent<AdmobTest>().ShowAdmobeInterstitial();
        }
        Time.timeScale = 0;
    }
    public void pause()
    {
        UnityEngine.Analytics.Analytics.CustomEvent("level number   " + GameConstants.currentLevelNumber + "  paused");
        PauseDialogue.SetActive(true);
        GameObject admob = GameObject.FindGameObjectWithTag("Ads");
        if (admob != null)
        {
            admob.GetComponent<AdmobTest>().ShowAdmobeInterstitial();
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// Unpauses, hides the pause dialogue and resets the joystick through ResetJoyStick before play
    /// continues.
    /// </summary>
    public void resume()
    {
        Time.timeScale = 1;
        PauseDialogue.SetActive(false);
        joystick.ResetJoyStick();
    }


    /// <summary>
    /// Shows the opening objective two seconds after load with swap enabled, so closing it triggers
    /// the first SwapControls.
    /// </summary>
    IEnumerator showObjectiveDialogueAfterDelay()
    {
        yield return new WaitForSeconds(2);
        ShowObjectiveDialogue(true);
    }


    public void Next()
    {
        SceneManager.LoadSceneAsync("LevelSelection");

    }

    public void Home()
    {
        GameObject admob = GameObject.FindGameObjectWithTag("Ads");
        if (admob != null)
        {
            admob.GetComponent<AdmobTest>().ShowAdmobeInterstitial();
        }
        SceneManager.LoadSceneAsync("MainMenuScene");
    }


    /// <summary>
    /// Shared handler for several completion events: level 1 waits 20 seconds before GameComplete,
    /// every other level waits 5.
    /// </summary>
    public void LevelCompleted()
    {
        var delay = 5f;
        if (GameConstants.currentLevelNumber == 1)
        {
            delay = 20f;
            Debug.Log("level 1 delay ");
        }
        StartCoroutine(GameComplete(delay));
    }

    public void hornPressed()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.horn);
    }


    //****************for the time being for parking levels*************//// 




    void ActivateVehicle(int index)
    {
        // index is 1-based, as sent by ParkingScript.OnShowNext. All children of players are
        // hidden, then child index - 1 is shown, becomes currentPlayer and is placed on the
        // current level's spawn point.
        for (int i = 0; i < players.transform.childCount; i++)
        {

            players.transform.GetChild(i).gameObject.SetActive(false);


        }
        players.transform.GetChild(index - 1).gameObject.SetActive(true);

        currentPlayer = players.transform.GetChild(index - 1).gameObject;
        currentPlayer.transform.position = spwanPoints.transform.GetChild(GameConstants.currentLevelNumber - 1).position;
        currentPlayer.transform.eulerAngles = spwanPoints.transform.GetChild(GameConstants.currentLevelNumber - 1).eulerAngles;


    }





    void HumenDeath()
    {
        // AI deaths only count on levels 3 and 4. The bar updates on each death, and reaching the
        // level's GameConstants.killCount completes the level after 2 seconds; with a target of
        // 10, the tenth death completes it.
        if (GameConstants.currentLevelNumber == 3 || GameConstants.currentLevelNumber == 4)
        {
            GameConstants.deathCount++;
            killcountBar.transform.GetChild(0).GetComponent<Text>().text = GameConstants.deathCount + "/" + GameConstants.killCount[GameConstants.currentLevelNumber - 1];
            if (GameConstants.deathCount >= GameConstants.killCount[GameConstants.currentLevelNumber - 1])
            {
                StartCoroutine(GameComplete(2f));
            }
        }



    }

    //*******************************SwapControl*****************************************//

    public void SwapControls()
    {
        // Because Awake sets thirdPerson, the first call takes this branch. It moves players to
        // FPSplayer's x and z while keeping its own height, zeroes its rotation, shows the driving
        // controls, points gameUI at players and hides the crosshair. The other branch reverses
        // this: it places FPSplayer at players' x and z with players' rotation, and shows the
        // shooting controls and the crosshair.
        if (thirdPerson)
        {
            thirdPerson = false;
            firstPerson = true;
            GamePlayControls.SetActive(true);
            shootingControls.SetActive(false);
            thirdPersonData.SetActive(true);
            players.transform.position = new Vector3(FPSplayer.transform.position.x, players.transform.position.y, FPSplayer.transform.position.z);
            players.transform.eulerAngles = Vector3.zero;
            gameUI.player = players.transform;
            firstPersonData.SetActive(false);
            joystick.ResetJoyStick();
            FPSplayer.GetComponent<InputControl>().ResetFPSPlayerInput();
            if (crossHair != null)
            {
                crossHair.SetActive(false);
            }
            else
            {
                crossHair = GameObject.Find("Crosshair(Clone)");
                if (crossHair != null)
                {
                    crossHair.SetActive(false);
                }
            }
            Debug.Log("Third Person ");
        }
        else if (firstPerson)
        {
            thirdPerson = true;
            firstPerson = false;
            FPSplayer.transform.position = new Vector3(players.transform.position.x, FPSplayer.transform.position.y, players.transform.position.z);
            FPSplayer.transform.eulerAngles = players.transform.eulerAngles;
            FPSplayer.GetComponent<InputControl>().ResetFPSPlayerInput();
            GamePlayControls.SetActive(false);
            shootingControls.SetActive(true);
            thirdPersonData.SetActive(false);
            firstPersonData.SetActive(true);
            gameUI.player = FPSplayer.transform;
            if (crossHair != null)
            {
                crossHair.SetActive(true);
            }
            else
            {
                crossHair = GameObject.Find("Crosshair(Clone)");
                if (crossHair != null)
                {
                    crossHair.SetActive(true);
                }
            }
            Debug.Log("First Person ");

        }
    }

    //*********************************OnDie*****************************************//

    public void OnDie(GameObject target)
    {
        // Only targets whose CharacterDamage type is Enemy are counted. The bar shows killCount
        // against the level's GameConstants.EnemyCount, and the level completes 5 seconds after
        // the two are equal.
        CharacterDamage targetScript = target.GetComponent<CharacterDamage>();
        if (targetScript.selectType.Equals(CharacterDamage.PersonType.Enemy))
        {
            Debug.Log("enemy killed " + killCount);
            killCount += 1;
            killcountBar.transform.GetChild(0).GetComponent<Text>().text = killCount + "/" + GameConstants.EnemyCount[GameConstants.currentLevelNumber - 1];
            if (killCount == GameConstants.EnemyCount[GameConstants.currentLevelNumber - 1])
            {
                Debug.Log("Level Complete ");
                StartCoroutine(GameComplete(5f));
            }

        }

    }

    /// <summary>
    /// Shows the rate dialogue while the "rate" preference is unset or 0.
    /// </summary>
    void ShowRateDialogue()
    {
        if (PlayerPrefs.GetInt("rate", 0) == 0)
        {
            rateDialogue.SetActive(true);
        }

    }

}
