// Stand-in for Audio Toolkit's AudioController and AudioObject: keeps which clips and which music are playing; plays no sound.
using System.Collections.Generic;

/// <summary>
/// Each Play here only records the ID; Audio Toolkit actually plays the clip.
/// </summary>
public static class AudioController
{
    private static readonly HashSet<string> playing = new HashSet<string>();
    private static string music;

    public static AudioObject Play(string audioID)
    {
        playing.Add(audioID);
        return new AudioObject();
    }

    public static AudioObject PlayMusic(string audioID)
    {
        music = audioID;
        return new AudioObject();
    }

    public static bool Stop(string audioID)
    {
        return playing.Remove(audioID);
    }

    public static bool Stop(string audioID, float fadeOutLength)
    {
        return playing.Remove(audioID);
    }

    public static bool StopMusic(float fadeOut)
    {
        bool wasPlaying = music != null;
        music = null;
        return wasPlaying;
    }
}

public class AudioObject
{
    public float clipLength
    {
        // Always one second here; Audio Toolkit gives the length of the clip.
        get { return 1f; }
    }
}
