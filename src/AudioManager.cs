/*
 * Plays the game's sounds, named by their FMOD event paths ("event:/UI/Confirm"). There is no
 * audio device, so it keeps what plays: each sound effect path in playedSFX, and the music track
 * in currentBGM with its volume and pause state. The player's switches are PlayerPrefs "SFX" and
 * "BGM", 1 = on (the default) and 0 = off: with sound effects off Play plays nothing, and with
 * music off the requested track is kept but silent until music is switched on again.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    public static AudioManager Instance { get { return _instance; } }

    /// <summary>
    /// Paths of the sound effects played, oldest first.
    /// </summary>
    public List<string> playedSFX = new List<string>();

    /// <summary>
    /// Path of the music track asked for last; null when the music is stopped.
    /// </summary>
    public string currentBGM { get; private set; }
    public float bgmVolume { get; private set; } = 1f;
    public bool bgmPaused { get; private set; }

    /// <summary>
    /// True while the current track can be heard: one is set, music is on and it is not paused.
    /// </summary>
    public bool isBGMPlaying { get { return currentBGM != null && isBGMOn && !bgmPaused; } }

    private bool isBGMOn { get { return IsSwitchOn("BGM"); } }
    private bool isSFXOn { get { return IsSwitchOn("SFX"); } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
            return;
        }

        // Writes the default of a missing switch.
        IsSwitchOn("BGM");
        IsSwitchOn("SFX");
    }

    /// <summary>
    /// Reads a switch, first writing the default (on) when the key is missing, on a fresh install
    /// or after a game reset, so readers of the raw key (SettingsManager shows a slash for 0) see
    /// it on too.
    /// </summary>
    private bool IsSwitchOn(string key)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
        }
        return PlayerPrefs.GetInt(key) == 1;
    }

    /// <summary>
    /// Plays a one-shot sound effect. The volume and the world position would go to the audio
    /// device; without one only the path is kept.
    /// </summary>
    public void Play(string path, float volume = 1f, Vector3 position = default(Vector3))
    {
        if (!isSFXOn || string.IsNullOrEmpty(path))
        {
            return;
        }
        playedSFX.Add(path);
    }

    /// <summary>
    /// Starts a music track in place of the current one; asking for the track already set keeps
    /// it running.
    /// </summary>
    public void PlayBGM(string path)
    {
        currentBGM = path;
        bgmPaused = false;
    }

    /// <summary>
    /// Stops the music. A hard stop cuts it at once, a soft one would let the track fade out; both
    /// leave no track set.
    /// </summary>
    public void StopBGM(bool hardstop)
    {
        currentBGM = null;
        bgmPaused = false;
    }

    /// <summary>
    /// Sets the music volume, reached over duration seconds on a device; the target is kept.
    /// </summary>
    public void SetBGMVolume(float volume, float duration)
    {
        bgmVolume = volume;
    }

    public void PauseBGM()
    {
        bgmPaused = true;
    }

    public void ResumeBGM()
    {
        bgmPaused = false;
    }

    /// <summary>
    /// Switches music on or off, stores the choice in "BGM" and returns the new state (true = on).
    /// </summary>
    public bool ToggleBGM()
    {
        bool isOn = !isBGMOn;
        PlayerPrefs.SetInt("BGM", isOn ? 1 : 0);
        return isOn;
    }

    /// <summary>
    /// Switches sound effects on or off, stores the choice in "SFX" and returns the new state
    /// (true = on).
    /// </summary>
    public bool ToggleSFX()
    {
        bool isOn = !isSFXOn;
        PlayerPrefs.SetInt("SFX", isOn ? 1 : 0);
        return isOn;
    }
}
