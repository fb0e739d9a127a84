/*
 * Singleton owning the sound-effect and music sources and the saved audio settings. PlayerPrefs
 * key Audio holds 0 for sound on and 1 for muted, and also indexes audioSprites for the toggle
 * icon; key MusicGenre holds the chosen genre index, shown by name here and used by GameManager to
 * pick a track from currentPlayMusic. Start restores both settings and then calls
 * ScoreManager.InitScore, as the genre buttons do after every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    public AudioSource soundSource;
    public AudioSource musicSource;
    public AudioClip[] currentPlayMusic;
    public AudioClip menuSound;
    public AudioClip buttonSound;
    public AudioClip loseSound;
    public AudioClip smashFXSound;
    public AudioClip wipeSound;
    public Sprite[] audioSprites;
    public Image currentImage;
    public Text musicGenreText;
    /// <summary>
    /// Index of the selected genre, kept within 0 to 4 by the next and previous buttons.
    /// </summary>
    public int soundLength;
    string[] musicGenres = { "JAZZ", "ROCK", "COUNTRY", "CLUB", "DUBSTEP" };

    public static AudioController Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        PlayMusic(menuSound);
        // The saved value must lie within 0 to 4, since it indexes musicGenres below.
        soundLength = PlayerPrefs.GetInt("MusicGenre");

        // Values other than 0 or 1 leave both sources and the icon as set in the scene.
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            soundSource.mute = false;
            musicSource.mute = false;
            currentImage.sprite = audioSprites[PlayerPrefs.GetInt("Audio")];
        }
        if (PlayerPrefs.GetInt("Audio") == 1)
        {
            soundSource.mute = true;
            musicSource.mute = true;
            currentImage.sprite = audioSprites[PlayerPrefs.GetInt("Audio")];
        }
        musicGenreText.text = musicGenres[soundLength];
        ScoreManager.Instance.InitScore();
    }

    public void PlayAudio(AudioClip clip)
    {
        soundSource.PlayOneShot(clip);
    }

    public void StopAudio()
    {
        soundSource.Stop();
    }

    public void PlayMusic(AudioClip clip)
    {
        // Because the clip is a one-shot, StopMusic is what halts a playing track before another
        // starts, as StartGame does.
        musicSource.PlayOneShot(clip);
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    public void AudioButton()
    {
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            PlayerPrefs.SetInt("Audio", 1);
            soundSource.mute = true;
            musicSource.mute = true;
            currentImage.sprite = audioSprites[PlayerPrefs.GetInt("Audio")];
        }
        else if (PlayerPrefs.GetInt("Audio") == 1)
        {
            PlayerPrefs.SetInt("Audio", 0);
            soundSource.mute = false;
            musicSource.mute = false;
            currentImage.sprite = audioSprites[PlayerPrefs.GetInt("Audio")];
        }
    }

    public void NextSoundButton()
    {
        soundLength++;
        // Wraps around, so from 4 (DUBSTEP) the next press goes to 0 (JAZZ).
        if (soundLength >= musicGenres.Length)
            soundLength = 0;
        musicGenreText.text = musicGenres[soundLength];
        PlayerPrefs.SetInt("MusicGenre", soundLength);
        ScoreManager.Instance.InitScore();
    }

    public void PreviousSoundButton()
    {
        soundLength--;
        if (soundLength < 0)
            soundLength = musicGenres.Length - 1;
        musicGenreText.text = musicGenres[soundLength];
        PlayerPrefs.SetInt("MusicGenre", soundLength);
        ScoreManager.Instance.InitScore();
    }

}
