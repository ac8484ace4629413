/*
 * Plays clips as one-shots on one AudioSource, which Awake takes from the object or adds when it
 * is missing; the sound-set overload first picks a random clip from the set.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds through an AudioSource.
/// </summary>
public class VR_Audio : MonoBehaviour
{
    public AudioClip NullClip;

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
        if (source == null)
            source = gameObject.AddComponent<AudioSource>();
    }

    public void Play(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }

    public void Play(AudioClip clip, GameObject target)
    {
        Play(clip);
    }

    public void Play(VR_SoundSet set, GameObject target)
    {
        Play(set.GetClip(), target);
    }
}
