// Stand-in for the parking kit: the vehicle reset, its level-complete event, raised by
// LevelComplete where the kit would raise it, and the player that its UI follows.
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public delegate void ShowLevelComplete();
    public static event ShowLevelComplete onShowLevelComplete;

    public void resetVehicle()
    {
        Debug.Log("GameControl.resetVehicle");
    }

    public void LevelComplete()
    {
        onShowLevelComplete();
    }
}

public class GameUI : MonoBehaviour
{
    public Transform player;
}
