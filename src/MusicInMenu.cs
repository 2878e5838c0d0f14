/*
 * Starts looping the menu music and lets two buttons mute or restore the music and the interface
 * sounds by toggling volume between 0 and 0.5.
 */
using UnityEngine;
using UnityEngine.UI;


public class MusicInMenu : MonoBehaviour
{
    private AudioSource musicSource;
    private AudioSource soundsSource;

    private bool isMusicPlaying = true;
    private bool soundsOn = true;

    void Start()
    {
        // Both sources are found by object name. If either is missing, its toggle still flips the
        // flag but changes no volume.
        GameObject musicObj = GameObject.Find("main-menu-portrait");
        if (musicObj != null)
        {
            musicSource = musicObj.GetComponent<AudioSource>();
            musicSource.loop = true;
        }

        if (musicSource != null)
            musicSource.Play();

        GameObject eventObj = GameObject.Find("EventSystem");
        if (eventObj != null)
        {
            soundsSource = eventObj.GetComponent<AudioSource>();
        }
    }

    public void SwitchMusic()
    {
        // Muting sets volume to 0 instead of stopping playback, so turning music back on continues
        // from the current point. It always restores 0.5, whatever the inspector volume was.
        isMusicPlaying = !isMusicPlaying;

        if (isMusicPlaying)
        {
            if (musicSource != null)
                musicSource.volume = 0.5f;
        }
        else
        {
            if (musicSource != null)
                musicSource.volume = 0f;
        }
    }

    public void TurnOffOnSounds()
    {
        soundsOn = !soundsOn;

        if (soundsOn)
        {
            if (soundsSource != null)
                soundsSource.volume = 0.5f;
        }
        else
        {
            if (soundsSource != null)
                soundsSource.volume = 0f;
        }
    }
}
