// Stand-in for the ClockStone Audio Toolkit asset: AudioController, the static audio API. Nothing is
// heard: each Play makes an AudioObject on a new GameObject, which "plays" until it is stopped,
// destroyed or its scene unloads (music is kept through scene loads). The controller keeps the
// current music, the music and sound switches, the paused state and the global volume.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    private static readonly List<AudioObject> Playing = new List<AudioObject>();
    private static AudioObject currentMusic;
    private static float globalVolume = 1f;

    internal static bool musicEnabled = true;
    internal static bool soundMuted;
    internal static bool musicPaused;

    static AudioController()
    {
        StandInPlayer.Resetting += delegate
        {
            Playing.Clear();
            currentMusic = null;
            globalVolume = 1f;
            musicEnabled = true;
            soundMuted = false;
            musicPaused = false;
        };
    }

    public static AudioObject Play(string audioID)
    {
        return Play(audioID, Vector3.zero, null);
    }

    /// <summary>Plays at the parent's position, attached to the parent.</summary>
    public static AudioObject Play(string audioID, Transform parentObj)
    {
        return Play(audioID, parentObj != null ? parentObj.position : Vector3.zero, parentObj);
    }

    public static AudioObject Play(string audioID, Vector3 worldPosition, Transform parentObj = null)
    {
        AudioObject audioObject = CreateAudioObject(audioID, worldPosition, parentObj);
        Playing.RemoveAll(playing => playing == null);
        Playing.Add(audioObject);
        return audioObject;
    }

    /// <summary>Stops every playing sound with this audio ID (its GameObject is destroyed).</summary>
    public static void Stop(string audioID)
    {
        foreach (AudioObject audioObject in Playing.ToArray())
        {
            if (audioObject == null)
            {
                Playing.Remove(audioObject);
            }
            else if (audioObject.audioID == audioID)
            {
                Playing.Remove(audioObject);
                Object.Destroy(audioObject.gameObject);
            }
        }
    }

    /// <summary>Replaces the current music track with `audioID`.</summary>
    public static AudioObject PlayMusic(string audioID, float volume = 1f, float delay = 0f, float startTime = 0f)
    {
        if (currentMusic != null)
        {
            Object.Destroy(currentMusic.gameObject);
        }
        currentMusic = CreateAudioObject(audioID, Vector3.zero, null);
        Object.DontDestroyOnLoad(currentMusic.gameObject);
        return currentMusic;
    }

    /// <summary>The playing music track, or null when none plays.</summary>
    public static AudioObject GetCurrentMusic()
    {
        return currentMusic != null ? currentMusic : null;
    }

    public static void EnableMusic(bool enabled)
    {
        musicEnabled = enabled;
    }

    public static void MuteSound(bool muted)
    {
        soundMuted = muted;
    }

    public static void PauseAll(float fadeOut)
    {
        musicPaused = true;
    }

    public static void UnpauseAll(float fadeIn)
    {
        musicPaused = false;
    }

    public static void UnpauseMusic(float fadeIn)
    {
        musicPaused = false;
    }

    public static bool IsMusicPaused()
    {
        return musicPaused;
    }

    public static float GetGlobalVolume()
    {
        return globalVolume;
    }

    public static void SetGlobalVolume(float volume)
    {
        globalVolume = volume;
    }

    private static AudioObject CreateAudioObject(string audioID, Vector3 worldPosition, Transform parentObj)
    {
        GameObject go = new GameObject("AudioObject " + audioID);
        if (parentObj != null)
        {
            go.transform.SetParent(parentObj);
        }
        go.transform.position = worldPosition;
        AudioObject audioObject = go.AddComponent<AudioObject>();
        audioObject.audioID = audioID;
        return audioObject;
    }
}
