using UnityEngine;

/// <summary>
/// A set of clips, one of which is played.
/// </summary>
[System.Serializable]
public class VR_SoundSet
{
    public AudioClip[] clips;

    public AudioClip GetClip()
    {
        if (clips.Length == 0)
            return null;

        return clips[Random.Range(0, clips.Length)];
    }
}
