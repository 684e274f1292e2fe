/*
 * Plays a sound effect by type through the AudioSource on the same object. The static Play goes
 * through the last instance to wake, whose GetClip maps the type to its clip, so Play needs that
 * Awake to have run first.
 */
using UnityEngine;

/// <summary>
/// Plays the sound effects through the AudioSource on its own object; the clips are set there.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public enum SoundType
    {
        bomb,
        Plop,
        gameover2,
        marimba
    }

    public AudioClip bomb;
    public AudioClip plop;
    public AudioClip gameover2;
    public AudioClip marimba;

    private static SoundManager instance;
    private AudioSource audioSource;

    void Awake()
    {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public static void Play(SoundType type, float volume = 1)
    {
        instance.audioSource.PlayOneShot(instance.GetClip(type), volume);
    }

    private AudioClip GetClip(SoundType type)
    {
        switch (type)
        {
            case SoundType.bomb:
                return bomb;
            case SoundType.Plop:
                return plop;
            case SoundType.gameover2:
                return gameover2;
            // marimba and any unlisted value fall to the marimba clip.
            default:
                return marimba;
        }
    }
}
