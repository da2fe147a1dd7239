// Stand-in for the first-person player package: its input reset, the damage type of a character and
// the health-lost event of its fade, raised by LoseHealth where the package would raise it.
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public void ResetFPSPlayerInput()
    {
        Debug.Log("InputControl.ResetFPSPlayerInput");
    }
}

public class CharacterDamage : MonoBehaviour
{
    public enum PersonType { Enemy, Civilian }
    public PersonType selectType;
}

public class LevelLoadFade : MonoBehaviour
{
    public delegate void HealthLost();
    public static event HealthLost OnHealthLost;

    public void LoseHealth()
    {
        OnHealthLost();
    }
}
