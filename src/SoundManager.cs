/*
 * Plays game sounds through one AudioSource and keeps itself in the static Instance, set in Awake.
 * Each public method picks a clip, by index or from a fixed field, and passes it to PlaySound,
 * which swaps the source's clip before playing, so a new sound replaces the one before.
 */
using UnityEngine;

/// <summary>
/// Plays every sound of the game through one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{

    public static SoundManager Instance;

    public AudioSource audioSource;
    public AudioClip[] objectsSounds;
    /// <summary>
    /// numbers[0] speaks number 1.
    /// </summary>
    public AudioClip[] numbers;
    public AudioClip[] abc;
    public AudioClip click;
    public AudioClip particleSound;

    void Awake()
    {
        Instance = this;
    }

    public void PlayObjectsSounds(int index)
    {
        PlaySound(objectsSounds[index]);
    }

    public void playClick()
    {
        PlaySound(click);
    }

    public void playParticleSound()
    {
        PlaySound(particleSound);
    }

    public void NumbersClicked(int number)
    {
        // NumbersClicked(1) plays numbers[0].
        PlaySound(numbers[number - 1]);
    }

    public void playAbc(int index)
    {
        PlaySound(abc[index]);
    }

    public void StopSound()
    {
        audioSource.Stop();
    }

    void PlaySound(AudioClip clip)
    {
        audioSource.clip = clip;
        audioSource.Play();
    }
}
