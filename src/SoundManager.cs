/*
 * Keeps the audio sources handed in when the scene is built and plays, stops or mutes them by
 * their objects' names. Awake sets the shared Instance and keeps the object through scene loads.
 */
using UnityEngine;

/// <summary>
/// Plays the game's named sounds; each sound's object is named after it.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource[] sounds;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void PlaySound(string soundName)
    {
        // Every source whose object has the given name plays, so duplicates all play and an
        // unknown name does nothing.
        foreach (AudioSource sound in sounds)
        {
            if (sound.gameObject.name == soundName)
            {
                sound.Play();
            }
        }
    }

    public void StopSound(string soundName)
    {
        foreach (AudioSource sound in sounds)
        {
            if (sound.gameObject.name == soundName)
            {
                sound.Stop();
            }
        }
    }

    public void SoundAllMute()
    {
        foreach (AudioSource sound in sounds)
        {
            sound.mute = true;
        }
    }

    public void SoundAllOn()
    {
        foreach (AudioSource sound in sounds)
        {
            sound.mute = false;
        }
    }
}
