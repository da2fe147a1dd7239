using UnityEngine;

/// <summary>
/// A weapon pickup: the player walking into it gets the weapon, the pickup is hidden and
/// onWeopanEquiped is raised.
/// </summary>
public class ActivateWeopen : MonoBehaviour
{
    public GameObject weopen;

    public delegate void WeopanEquiped();
    public static event WeopanEquiped onWeopanEquiped;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            weopen.SetActive(true);
            gameObject.SetActive(false);
            onWeopanEquiped();
        }
    }
}
