using UnityEngine;

/// <summary>
/// An AI human: run over by a vehicle it is taken out of the scene and counted through
/// onHumenDeath, once.
/// </summary>
public class AICharacterControl : MonoBehaviour
{
    public delegate void HumenDeath();
    public static event HumenDeath onHumenDeath;

    private void OnCollisionEnter(Collision collision)
    {
        if (gameObject.activeSelf && collision.gameObject.tag.Equals("Vehicle"))
        {
            gameObject.SetActive(false);
            onHumenDeath();
        }
    }
}
