/*
 * Keeps one persistent audio object that plays music on one AudioSource and sound effects on
 * another. Awake makes the first instance the shared one, reads the music and effects switches
 * from PlayerPrefs (storing 1 when a key is absent) and applies the music switch. Later copies
 * destroy themselves and ask the shared one to play background music. Muting zeroes an AudioSource
 * volume and remembers the old level, so each Switch method flips a flag, saves it and reapplies
 * the volume. The static isPlayingBackgroundMusic flag stops PlayBackgroundMusic from restarting
 * the track on every scene load.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public AudioClip backgroundMusic;
    public AudioClip[] levelMusics;
    public AudioSource musicSource;
    public AudioSource fxSource;

    public bool musicEnabled = true;
    /// <summary>
    /// Volume restored when music is turned back on; EnableMusic overwrites it with the source's
    /// volume each time music is muted.
    /// </summary>
    private float musicVolume = 0.5f;

    public bool fxEnabled = true;
    private float fxVolume = 1f;

    /// <summary>
    /// First MusicManager to wake; getInstance creates one from a prefab when none exists yet.
    /// </summary>
    private static MusicManager instance;
    /// <summary>
    /// Static, so it is shared by all copies: PlayBackgroundMusic sets it to true and
    /// PlayRandomMusic sets it back to false.
    /// </summary>
    public static bool isPlayingBackgroundMusic = false;

    public AudioClip bumper1, bumper2, checkpoint, launcher, cannon, ballenemy, teleport, sidebumper, flipper, coin,
        treadmill, star, hurt, mine, roundbullet, tick, ballenemysmall;

    /// <summary>
    /// Bounds for the random pitch in RandomizeSfx; 0.95 to 1.05 plays a clip up to 5% lower or
    /// higher.
    /// </summary>
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            if (PlayerPrefs.HasKey(Constants.MUSIC_ENABLED))
            {
                musicEnabled = PlayerPrefs.GetInt(Constants.MUSIC_ENABLED) == 1;
            }
            else
            {
                PlayerPrefs.SetInt(Constants.MUSIC_ENABLED, 1);
                musicEnabled = true;
            }

            if (PlayerPrefs.HasKey(Constants.FX_ENABLED))
            {
                fxEnabled = PlayerPrefs.GetInt(Constants.FX_ENABLED) == 1;
            }
            else
            {
                PlayerPrefs.SetInt(Constants.FX_ENABLED, 1);
                fxEnabled = true;
            }
            // Applies the loaded music switch to musicSource's volume, so musicSource must already
            // be assigned at this point.
            EnableMusic();
        }
        else if (instance != this)
        {
            // A second copy, such as one placed in a reloaded scene, removes itself so that only
            // the first keeps playing.
            Destroy(gameObject);
            instance.PlayBackgroundMusic();
        }
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        PlayBackgroundMusic();
    }

    public void PlaySingle(AudioClip clip)
    {
        // PlayOneShot lets several effects overlap on the same source instead of cutting each
        // other off.
        if (!fxEnabled) return;
        fxSource.clip = clip;
        fxSource.PlayOneShot(clip);
    }

    public void RandomizeSfx(params AudioClip[] clips)
    {
        // Integer Random.Range excludes its upper bound, so three clips give an index of 0, 1 or
        // 2.
        int randomIndex = Random.Range(0, clips.Length);
        var pitch = Random.Range(lowPitchRange, highPitchRange);
        // The pitch remains on fxSource afterwards and also applies to later PlaySingle calls.
        fxSource.pitch = pitch;
        fxSource.clip = clips[randomIndex];
        fxSource.Play();
    }

    public void PlayBackgroundMusic()
    {
        // The track is restarted only when level music was playing or nothing has played yet.
        if (!isPlayingBackgroundMusic)
        {
            musicSource.Stop();
            musicSource.clip = backgroundMusic;
            musicSource.Play();
        }
        isPlayingBackgroundMusic = true;
    }

    public void PlayRandomMusic()
    {
        if (musicSource == null)
        {
            // Falls back to an AudioSource on the same object when none was assigned.
            musicSource = GetComponent<AudioSource>();
        }
        musicSource.Stop();
        int i = Random.Range(0, levelMusics.Length);
        musicSource.clip = levelMusics[i];
        musicSource.Play();
        // Clearing the flag makes the next PlayBackgroundMusic call switch back to the background
        // track.
        isPlayingBackgroundMusic = false;
    }

    public void SwitchFxEnabled()
    {
        fxEnabled = !fxEnabled;
        EnableFx();
    }

    public void EnableFx()
    {
        if (fxEnabled)
        {
            PlayerPrefs.SetInt(Constants.FX_ENABLED, 1);
            fxSource.volume = fxVolume;
        }
        else
        {
            PlayerPrefs.SetInt(Constants.FX_ENABLED, 0);
            // Stores the current volume before zeroing it, so EnableFx can restore it later.
            fxVolume = fxSource.volume;
            fxSource.volume = 0;
        }
    }


    public void SwitchMusicEnabled()
    {
        musicEnabled = !musicEnabled;
        EnableMusic();
    }

    private void EnableMusic()
    {
        if (musicEnabled)
        {
            PlayerPrefs.SetInt(Constants.MUSIC_ENABLED, 1);
            musicSource.volume = musicVolume;
        }
        else
        {
            PlayerPrefs.SetInt(Constants.MUSIC_ENABLED, 0);
            musicVolume = musicSource.volume;
            musicSource.volume = 0;
        }
    }

    public static MusicManager getInstance()
    {
        if(instance == null)
        {
            // Awake on the new object already sets instance; this assignment stores the same
            // component again.
            instance = Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/MusicManager"), Vector3.zero,
                Quaternion.identity)
                .GetComponent<MusicManager>();
        }
        return instance;
    }
}
