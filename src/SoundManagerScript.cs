/*
 * Plays a click clip through an assigned audio source; the component that woke last is reachable
 * as the static instance.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
    public static SoundManagerScript instance;

    public AudioSource sfxSource;
    public AudioClip sfxClick;

    void Awake()
    {
        instance = this;
    }

    public void playSfxClick()
    {
        sfxSource.clip = sfxClick;
        sfxSource.Play();
    }
}
