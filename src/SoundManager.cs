using UnityEngine;

/// <summary>
/// Plays the game's sounds through the AudioSource beside it; clips holds one clip for each
/// NameOfSounds, in that order.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum NameOfSounds { horn }
    public AudioClip[] clips;
    private static SoundManager instance;

    void Awake()
    {
        instance = this;
    }

    public static void PlaySound(NameOfSounds sound)
    {
        instance.GetComponent<AudioSource>().PlayOneShot(instance.clips[(int)sound]);
    }
}
