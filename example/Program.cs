using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The start: loads the GamePlay scene for the level given, 1 to 8 (1 when none is given), as the
/// level selection and the saved progress leave it, then plays it as a player would, one physics
/// step a frame, printing what the screen shows whenever it changes.
/// </summary>
public static class Program
{
    private static GamePlayScene scene;
    private static string shown;

    public static void Main(string[] args)
    {
        int level = args.Length > 0 ? int.Parse(args[0]) : 1;
        GameConstants.currentLevelNumber = level;
        PlayerPrefs.SetInt("UnLocked", level);
        scene = new GamePlayScene();
        GamePlayScript gamePlay = scene.gamePlay;
        Console.WriteLine("Level " + level + ", bus at " + gamePlay.players.transform.position);

        RunUntil(() => gamePlay.ObjectiveDialogue.activeSelf);
        Console.WriteLine("Objective: " + gamePlay.ObjectiveText.text);
        gamePlay.HideObjective();

        // The bus drives into the level's zone and stays until it fills.
        ParkingScript zone = scene.zones[level - 1];
        Collider bus = scene.busCollider.GetComponent<Collider>();
        zone.gameObject.SendMessage("OnTriggerEnter", bus);
        RunUntil(() =>
        {
            zone.gameObject.SendMessage("OnTriggerStay", bus);
            return zone.isParked;
        });

        // Passengers walking to the bus reach it; once the next point shows the bus drives there,
        // where the parking kit completes the level.
        RunUntil(() =>
        {
            for (int i = 0; i < zone.people.transform.childCount; i++)
            {
                GameObject passenger = zone.people.transform.GetChild(i).gameObject;
                if (passenger.activeSelf && passenger.GetComponent<AutoMoveAndRotate>().enabled)
                {
                    passenger.SendMessage("OnTriggerEnter", bus);
                }
            }
            if (zone.NextPoint.activeSelf)
            {
                gamePlay.gameControls.LevelComplete();
                zone.NextPoint.SetActive(false);
            }
            return gamePlay.LevelCompleteDialogue.activeSelf || gamePlay.LevelFailDialogue.activeSelf;
        });
    }

    /// <summary>
    /// Runs frames of one physics step until done says so, printing the screen when it changes.
    /// </summary>
    private static void RunUntil(Func<bool> done)
    {
        GamePlayScript gamePlay = scene.gamePlay;
        while (!done())
        {
            Engine.Update(0.02f);
            string dialogues = string.Join(", ", new[] { gamePlay.ObjectiveDialogue, gamePlay.PauseDialogue, gamePlay.LevelFailDialogue, gamePlay.LevelCompleteDialogue, gamePlay.rateDialogue }
                .Where(dialogue => dialogue.activeSelf).Select(dialogue => dialogue.name));
            string screen = "time " + gamePlay.TimeText.text
                + "| kills " + (gamePlay.killcountBar.activeSelf ? gamePlay.killcountBar.transform.GetChild(0).GetComponent<Text>().text : "-")
                + " | dialogue " + (dialogues == "" ? "-" : dialogues)
                + " | passengers seated " + gamePlay.players.GetComponent<PassengerManager>().index
                + " | unlocked " + PlayerPrefs.GetInt("UnLocked");
            if (screen != shown)
            {
                Console.WriteLine(shown = screen);
            }
        }
    }
}
