/*
 * Keeps one persistent audio manager with two fixed pools of AudioSources: looping music sources
 * and one-shot effect sources. Awake builds both pools, applies the saved on/off switches and
 * loads every clip listed in SOUND_FILE_ID. The play, stop and volume calls then find a source by
 * comparing its assigned clip with the loaded clip for an ID. When a pool is full, the source in
 * slot 0 is cut off and reused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundHelper : MonoBehaviour {

    /// <summary>
    /// Each value indexes both SoundFileList and allClips, so the two must stay in the same order;
    /// TOTAL_COUNT (19) is their length, not a sound.
    /// </summary>
    public enum SOUND_FILE_ID {
        BG_MUSIC_MENU,
        SFX_BALL_HIT,
        SFX_BOWLED,
        SFX_CROWD_CHEER,
        BG_CROWD,
        SFX_CMNTRY_BOUNDARY_1,
        SFX_CMNTRY_BOUNDARY_2,
        SFX_CMNTRY_BOUNDARY_3,
        SFX_CMNTRY_OUT_1,
        SFX_CMNTRY_OUT_2,
        SFX_CMNTRY_OUT_3,
        SFX_CMNTRY_SIX_1,
        SFX_CMNTRY_SIX_2,
        SFX_CMNTRY_SIX_3,
        SFX_CMNTRY_SIX_4,
        SFX_CMNTRY_SIX_5,
        SFX_CMNTRY_SIX_6,
        SFX_BUTTON_CLICK,
        SFX_TAB_CLICK,
        TOTAL_COUNT
    }

    private const string PREF_KEY_SFX = "sfx_state";
    private const string PREF_KEY_MUSIC = "sound_state";

    // Number of channels to make 
    private const int MAX_MUSIC = 4;
    /// <summary>
    /// Pool sizes: up to 4 music tracks and 15 effects can play together.
    /// </summary>
    private const int MAX_SFX = 15;

    private const string BASE_PATH = "Sounds/";

    private readonly string[] SoundFileList = {
        "BG_Final",
        "sfx/ball_hit",
        "sfx/bowled", 
        "sfx/crowd_cheer",
        "sfx/crowd_cheer_bg",
        "sfx/commentry/That's a magnificent", 
        "sfx/commentry/O what a shot", 
        "sfx/commentry/And it is gone", 
        "sfx/commentry/A brilliant catch", 
        "sfx/commentry/A difficult catch", 
        "sfx/commentry/Caught", 
        "sfx/commentry/That was a huge", 
        "sfx/commentry/And that's a SIX", 
        "sfx/commentry/That one's over", 
        "sfx/commentry/That is hit in the air",
        "sfx/commentry/And that's a SIX", 
        "sfx/commentry/A massive one",
        "button_click",
        "tab_click"
    };

    private static SoundHelper _instance;
    private bool isSFXOn;
    private bool isMusicOn;

    /// <summary>
    /// An entry stays null if its resource is missing, and the play methods then return without
    /// playing.
    /// </summary>
    private AudioClip[] allClips;
    private List<AudioSource> listMusicSource;
    private List<AudioSource> listSFXSource;

    void Awake() {
        // A second copy destroys its own GameObject before building any sources; the copy that is
        // kept survives scene loads.
        if (_instance != null && _instance != this) {
            Destroy(gameObject);
            return;
        } else {
            DontDestroyOnLoad(this.gameObject);
        }

        listMusicSource = new List<AudioSource>();
        listSFXSource = new List<AudioSource>();

        for (int index = 0; index < MAX_MUSIC; index++) {
            GameObject sourceObject = new GameObject("Source_Music_" + index);
            sourceObject.transform.SetParent(transform, false);

            AudioSource src = sourceObject.AddComponent<AudioSource>();
            src.loop = true;
            src.playOnAwake = false;
            listMusicSource.Add(src);
        }

        for (int index = 0, count = MAX_SFX; index < count; index++) {
            GameObject sourceObject = new GameObject("Source_SFX_" + index);
            sourceObject.transform.SetParent(transform, false);

            AudioSource src = sourceObject.AddComponent<AudioSource>();
            src.loop = false;
            src.playOnAwake = false;
            listSFXSource.Add(src);
        }

        // Both keys hold 1 or 0, and the default of 1 means both switches start on when nothing is
        // saved.
        isSFXOn = PlayerPrefs.GetInt(PREF_KEY_SFX, 1) != 0;
        isMusicOn = PlayerPrefs.GetInt(PREF_KEY_MUSIC, 1) != 0;

        // These calls come after the pools are built because they set mute on every source; they
        // also write the same values back to PlayerPrefs.
        SetEnableBgMusic(isMusicOn);
        SetEnableSFX(isSFXOn);

        // StartCoroutine runs LoadAudio up to its yield at once, so allClips is filled before
        // Awake returns.
        StartCoroutine(LoadAudio());
    }

    /// <summary>
    /// All clips load in one frame. The cast throws if a path holds something other than an
    /// AudioClip.
    /// </summary>
    IEnumerator LoadAudio() {
        allClips = new AudioClip[(int)SOUND_FILE_ID.TOTAL_COUNT];

        for (int index = 0, count = (int)SOUND_FILE_ID.TOTAL_COUNT; index < count; index++) {
            allClips[index] = (AudioClip)Resources.Load(BASE_PATH + SoundFileList[index]);
        }

        yield return null;
    }

    /// <summary>
    /// AddComponent runs Awake immediately, so the new manager's pools and clips are ready when
    /// this returns.
    /// </summary>
    public static SoundHelper GetInstance() {
        if (_instance == null) {
            _instance = new GameObject("SoundManager").AddComponent<SoundHelper>();
        }
        return _instance;
    }

    public bool SFXEnabled {
        get {
            return isSFXOn;
        }
    }

    public bool MusicEnabled
    {
        get
        {
            return isMusicOn;
        }
    }

    /// <summary>
    /// Walks the music sources from slot 0 and stops at the first idle one, or at a playing one
    /// that already has this clip, which is stopped and restarted. If all four play other clips,
    /// slot 0 is cut off and reused. Example: with slots 0 and 1 playing and slot 2 idle, slot 2
    /// gets the clip.
    /// </summary>
    public void PlayLoopSound(SOUND_FILE_ID soundFile, bool isFadeIn = false) {
        if (allClips[(int)soundFile] == null)
            return;

        // Find if any source is playing the music already.. then stop that 
        int musicIndex = 0;
        for (int count = MAX_MUSIC; musicIndex < count && listMusicSource[musicIndex].isPlaying; musicIndex++) {
            if (listMusicSource[musicIndex].clip == allClips[(int)soundFile]) {
                listMusicSource[musicIndex].Stop();
                break;
            }
        }

        // not found, then find a available one and start
        if (musicIndex == MAX_MUSIC) {
            listMusicSource[0].Stop();
            musicIndex = 0;
        }

        listMusicSource[musicIndex].clip = allClips[(int)soundFile];
        listMusicSource[musicIndex].volume = 1;
        listMusicSource[musicIndex].Play();

        // Volume drops to 0 after Play, so the track starts silent and FadeInSound raises it.
        if (isFadeIn) {
            listMusicSource[musicIndex].volume = 0;
            StartCoroutine(FadeInSound(listMusicSource[musicIndex]));
        }
    }

    /// <summary>
    /// Adds 0.015 per wait of fixedDeltaTime. From 0 that is about 67 steps, about 1.34 s at 0.02
    /// s. The last step can pass 1, so volume is then set to exactly 1.
    /// </summary>
    IEnumerator FadeInSound(AudioSource asrc) {
        while (asrc.volume < 1) {
            asrc.volume += 0.015f;
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        asrc.volume = 1;
        yield return null;
    }

    /// <summary>
    /// Takes the first idle effect source, or cuts off slot 0 when all 15 are busy; that source
    /// keeps whatever volume it had before.
    /// </summary>
    public void PlaySFX(SOUND_FILE_ID soundFile) {
        if (allClips[(int)soundFile] == null)
            return;

        int index = 0;
        for (int count = MAX_SFX; index < count; index++) {
            if (!listSFXSource[index].isPlaying) {
                break;
            }
        }           

        // still playing all slots, get the old one
        if (index == MAX_SFX) {
            listSFXSource[0].Stop();
            index = 0;
        }

        listSFXSource[index].clip = allClips[(int)soundFile];
        listSFXSource[index].Play();
    }

    /// <summary>
    /// Stops every music source playing this clip, fading if asked, but only the first matching
    /// effect source, and that one never fades.
    /// </summary>
    public void StopSound(SOUND_FILE_ID soundFile, bool isFadeOut = false) {
        foreach (AudioSource asrc in listMusicSource) {
            if (asrc.isPlaying && asrc.clip == allClips[(int)soundFile]) {
                if (isFadeOut) {
                    StartCoroutine(FadeOutSound(asrc));
                } else {
                    asrc.Stop();
                }
            }
        }

        foreach (AudioSource asrc in listSFXSource) {
            if (asrc.isPlaying && asrc.clip == allClips[(int)soundFile]) {
                asrc.Stop();
                return;
            }
        }
    }

    public void StopAllSound() {
        foreach (AudioSource asrc in listMusicSource) {
            if (asrc.isPlaying) {
                asrc.Stop();
            }
        }

        foreach (AudioSource src in listSFXSource) {
            if (src.isPlaying) {
                src.Stop();
            }
        }
    }

    /// <summary>
    /// Subtracts 0.02 per wait, about 50 steps from full volume, then stops the source. Volume
    /// stays 0 until PlayLoopSound sets it back to 1.
    /// </summary>
    IEnumerator FadeOutSound(AudioSource asrc) {
        while (asrc.volume > 0) {
            asrc.volume -= 0.02f;
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        asrc.volume = 0;
        asrc.Stop();

        yield return null;
    }

    /// <summary>
    /// Saves the switch at once and mutes rather than stops, so tracks keep running silently and
    /// are heard from their current point when re-enabled.
    /// </summary>
    public void SetEnableBgMusic(bool enable) {
        PlayerPrefs.SetInt(PREF_KEY_MUSIC, enable ? 1 : 0);
        PlayerPrefs.Save();
        isMusicOn = enable;
        foreach (AudioSource src in listMusicSource) {
            src.mute = !enable;
        }
    }

    public void SetEnableSFX(bool enable) {
        PlayerPrefs.SetInt(PREF_KEY_SFX, enable ? 1 : 0);
        PlayerPrefs.Save();
        isSFXOn = enable;
        foreach (AudioSource src in listSFXSource) {
            src.mute = !enable;
        }
    }

    /// <summary>
    /// Matches by assigned clip even on idle sources, checks music first, and changes only the
    /// first match.
    /// </summary>
    public void SetVolume(SOUND_FILE_ID soundFile, float vol) {
        foreach (AudioSource asrc in listMusicSource) {
            if (asrc.clip == allClips[(int)soundFile]) {
                asrc.volume = vol;
                return;
            }
        }

        foreach (AudioSource asrc in listSFXSource) {
            if (asrc.clip == allClips[(int)soundFile]) {
                asrc.volume = vol;
                return;
            }
        }
    }
}
