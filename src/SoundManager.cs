/*
 * A single persistent audio manager, reached through static methods, plays short effects through
 * one shared AudioSource and background tracks through their own sources. Awake indexes the
 * inspector arrays by name, computes each effect's replay spacing and restores the mute flags from
 * PlayerPrefs; any later copy destroys itself. Effects can be scaled by distance from the main
 * camera and by camera zoom, which SetCameraMVolume turns into a master volume and a hearing
 * distance. Music is started, cross-faded or stopped by name, and currentMusic records the track
 * treated as playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
    private static SoundManager instance;
    private AudioSource source;
    private Dictionary<SFX, SoundFX.Clip> sounds = new Dictionary<SFX, SoundFX.Clip>();
    private Dictionary<MFX, MusicFX.BgMusic> musics = new Dictionary<MFX, MusicFX.BgMusic>();

    //CameraVolume
    public AnimationCurve hearPerDistance;
    public float minHearDitance;
    public float cameraMaxZoom = 2;
    public float cameraMinZoom = 3.3f;
    public float cameraMasterVolumeMax = 1;
    public float cameraMasterVolumeMin = 0.5f;
    public float maxHearDitance = 1000;
    private float cameraMasterVolume;
    private float camerHearDistance;


    //bool
    public bool muteSound;
    public bool muteMusic;

    //Sound Vars
    public SoundFX.Clip[] clips;
    public MusicFX.BgMusic[] sources;

    //Music Vars
    private MFX currentMusic;


    void Awake() {
        // spread on all scene
        DontDestroyOnLoad(gameObject);

        // instance creation
        if (instance == null) {
            int index = 0;
            source = GetComponent<AudioSource>();
            // store clips in a dic clips and name them
            foreach (SoundFX.Clip clip in clips) {
                // When two clips share a name, the first is kept and the later one is only logged.
                if (!sounds.ContainsKey(clip.name)) {
                    sounds.Add(clip.name, clip);
                    // Spacing is the clip length divided by the allowed play count, so a 2 s clip
                    // with maxPlayNumber 4 gets delai 0.5 s. A delai already set in the inspector
                    // is left as it is.
                    if(clip.maxPlayNumber > 0 && sounds[clip.name].delai == 0)
                    {
                        sounds[clip.name].delai = clip.audioClip.length/clip.maxPlayNumber;
                    }
                } else {
                    Debug.LogError("clips " + index + " : you have entred the key " + clip.name + " already!!!");
                }
                index++;
            }

            index = 0;
            // store audio sources in a dic then name it / utilise componants
            foreach (MusicFX.BgMusic music in sources) {
                if (!musics.ContainsKey(music.name)) {
                    musics.Add(music.name, music);
                } else {
                    Debug.LogError("sources " + index + " : you have entred the key " + music.name + " already!!!");
                }
                index++;
            }

            //Read saved sound and music inputs
            if (PlayerPrefs.GetInt("muteSound") == 1) {
                muteSound = true;
            } else {
                muteSound = false;
            }
            if (PlayerPrefs.GetInt("muteMusic") == 1) {
                muteMusic = true;
            } else {
                muteMusic = false;
            }
            foreach (MusicFX.BgMusic music in sources) {
                if (music.audioSource != null) {
                    music.audioSource.mute = muteMusic;
                }
            }

            instance = this;
        } else if (instance != this) {
            Destroy(gameObject);
        }

        
    }

    #region Sound
    public static bool ToggleMuteSound()
    {
        // Play checks this flag, and it is also applied to the shared source, which silences
        // one-shots that are already playing.
        instance.muteSound = !instance.muteSound;
        instance.source.mute = instance.muteSound;
        if (instance.muteSound) {
            PlayerPrefs.SetInt("muteSound", 1);
        } else {
            PlayerPrefs.SetInt("muteSound", 0);
        }

        return instance.muteSound;
    }

    public static bool GetMuteSoundValue()
    {
        return instance.muteSound;
    }
        
    /// <summary>
    /// The default position of zero means the sound is non-positional: it skips distance
    /// attenuation and camera master scaling.
    /// </summary>
    public static void Play(SFX soundName, Vector3 pos = new Vector3())
    {
        if (!instance.muteSound && instance.sounds.ContainsKey(soundName))
        {
            float volume = 1;
            if (pos != new Vector3())
            {
                volume = Volume3D(pos);
            }
            // Throttling applies only to sounds louder than 0.3. A repeat inside the delai window
            // plays at 30% and does not move the window: with delai 0.5 s, a second call 0.2 s
            // later is scaled by 0.3, and full volume is possible again 0.5 s after the first
            // call.
            if (volume > 0.3f)
            {
                if (OverMaxPlay(soundName))
                {
                    volume *= 0.3f;
                } else
                {
                    instance.sounds[soundName].nextPlayTime = Time.realtimeSinceStartup + instance.sounds[soundName].delai;
                }
            }
            // cameraMasterVolume stays 0 until SetCameraMVolume runs, so positional sounds are
            // silent before then.
            if(pos != new Vector3())
            {
                volume *= instance.cameraMasterVolume;
            }
            volume *= instance.sounds[soundName].volume;
            instance.source.PlayOneShot(instance.sounds[soundName].audioClip, volume);
        }
    }

    private static float Volume3D(Vector3 pos)
    {
        // Vector2.Distance ignores z, so only the x and y offset from the camera counts; the
        // distance is divided by the current hearing distance and then shaped by the
        // hearPerDistance curve.
        float distance = (Vector2.Distance(pos, Camera.main.transform.position)) / instance.camerHearDistance;
        distance = instance.hearPerDistance.Evaluate(distance);

        return distance;
    }

    public static void SetCameraMVolume(float zoom)
    {
        // Zoom is clamped between cameraMaxZoom and cameraMinZoom. With the defaults, zoom 2 gives
        // percentage 1 (master 1, hearing minHearDitance), zoom 3.3 gives 0 (master 0.5, hearing
        // 1000), and zoom 2.65 gives 0.5 (master 0.75).
        zoom = Mathf.Max(instance.cameraMaxZoom, zoom);
        zoom = Mathf.Min(instance.cameraMinZoom, zoom);
        float percentage = (zoom - instance.cameraMinZoom) / (instance.cameraMaxZoom - instance.cameraMinZoom);
        instance.cameraMasterVolume = percentage * (instance.cameraMasterVolumeMax - instance.cameraMasterVolumeMin) +instance.cameraMasterVolumeMin;
        instance.camerHearDistance = percentage * (instance.minHearDitance - instance.maxHearDitance) + instance.maxHearDitance;
    }

    private static bool OverMaxPlay(SFX soundName)
    {
        // A nextPlayTime of 0 means the sound has never started a window; otherwise it stays over
        // its limit until realtimeSinceStartup passes nextPlayTime.
        if (instance.sounds[soundName].nextPlayTime != 0 && instance.sounds[soundName].nextPlayTime >= Time.realtimeSinceStartup)
        {
            return true;
        }
        return false;
    }

    public static void StopSound()
    {
        instance.source.Stop();
    }
    #endregion

    #region Music
    public static bool ToggleMuteMusic()
    {
        instance.muteMusic = !instance.muteMusic;
        // This walks the inspector array rather than the dictionary, so sources under duplicate
        // names are muted too.
        foreach (MusicFX.BgMusic music in instance.sources) {
            if (music.audioSource != null) {
                music.audioSource.mute = instance.muteMusic;
            }
        }
        if (instance.muteMusic)
        {
            PlayerPrefs.SetInt("muteMusic", 1);
        } else
        {
            PlayerPrefs.SetInt("muteMusic", 0);
        }
        return instance.muteMusic;
    }

    public static bool GetMuteMusicValue()
    {
        return instance.muteMusic;
    }

    public static void PlayMusic(MFX musicName, bool setCurrent = false)
    {
        // Asking for the current track does nothing. Without setCurrent, the new track plays
        // alongside the current one and currentMusic is left unchanged.
        if (instance.currentMusic != musicName && instance.musics.ContainsKey(musicName))
        {
            instance.musics[musicName].audioSource.Play();
            instance.musics[musicName].audioSource.volume = instance.musics[musicName].Volume;
            if (setCurrent)
            {
                if (instance.musics.ContainsKey(instance.currentMusic))
                {
                    if (instance.musics[instance.currentMusic].audioSource.isPlaying)
                    {
                        instance.musics[instance.currentMusic].audioSource.Stop();
                    }
                }
                instance.currentMusic = musicName;
            }
        }
    }

    public static void PauseMusic(MFX musicName)
    {
        // There is no ContainsKey check, so musicName must be registered; currentMusic is left
        // unchanged.
        instance.musics[musicName].audioSource.Pause();
    }

    public static void SwitchMusic(MFX musicName)
    {
        // The next track starts at once and the coroutine handles its volume ramp; currentMusic
        // changes only when the fade completes.
        if (instance.currentMusic != musicName && instance.musics.ContainsKey(musicName))
        {
            instance.musics[musicName].audioSource.Play();
            instance.StartCoroutine(SwitchMusicsVolume(musicName));
        }
    }

    private static IEnumerator SwitchMusicsVolume(MFX next)
    {
        //Little start volume for next Music
        instance.musics[next].audioSource.volume = 0;
        float volumeScale = 0f;
        // MoveTowards lands exactly on 1 once it is within 0.01, so the equality test ends the
        // loop after at most 100 frames.
        while (volumeScale != 1)
        {
            volumeScale = Mathf.MoveTowards(volumeScale, 1, 0.01f);
            instance.musics[next].audioSource.volume = volumeScale;
            if (instance.musics.ContainsKey(instance.currentMusic))
            {
                // The old track loses the same amount the new one gains: an old Volume of 0.8 at
                // scale 0.3 plays at 0.5.
                instance.musics[instance.currentMusic].audioSource.volume = instance.musics[instance.currentMusic].Volume - volumeScale;
                //Clamp both volumes
                if (instance.musics[instance.currentMusic].audioSource.volume < 0)
                {
                    instance.musics[instance.currentMusic].audioSource.volume = 0;
                }
            }
            // Once the ramp passes the new track's configured Volume, the volume is pinned there
            // and the loop ends. With Volume 0.6 this happens at scale 0.61, which leaves an old
            // track of Volume 0.8 at 0.19.
            if (instance.musics[next].audioSource.volume > instance.musics[next].Volume)
            {
                volumeScale = 1;
                instance.musics[next].audioSource.volume = instance.musics[next].Volume;
            }
            yield return null;
        }
        //After switch
        if (instance.musics[next].audioSource.volume != instance.musics[next].Volume)
        {
            instance.musics[next].audioSource.volume = instance.musics[next].Volume;
        }
        // The old track is stopped only after the fade ends; StopMusic() with no argument stops
        // all coroutines, so a fade can be cut off before this point. With no current track the
        // new one only fades in.
        if (instance.musics.ContainsKey(instance.currentMusic))
            instance.musics[instance.currentMusic].audioSource.Stop();
        instance.currentMusic = next;
    }

    public static void StopMusic(MFX musicName = MFX.EMPTY)
    {
        if (musicName == MFX.EMPTY)
        {
            instance.StopAllCoroutines();
            foreach(MusicFX.BgMusic src in instance.sources)
            {
                if (src.audioSource != null)
                {
                    src.audioSource.Stop();
                }
            }
            // Clearing currentMusic lets a later PlayMusic or SwitchMusic call start any track
            // again, because both skip a name equal to currentMusic.
            instance.currentMusic = MFX.EMPTY;

        } else
        {
            if (instance.musics.ContainsKey(musicName))
            {
                instance.musics[musicName].audioSource.Stop();
                if (musicName == instance.currentMusic)
                {
                    // A track stopped by name is no longer treated as current, so asking for it
                    // again restarts it.
                    instance.currentMusic = MFX.EMPTY;
                }
            }
        }
    }
    #endregion
}
