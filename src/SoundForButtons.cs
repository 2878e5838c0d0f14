/*
 * Plays a close, enter or choice clip from the AudioSource on the same object when a button calls
 * the matching handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundForButtons : MonoBehaviour
{

    public AudioClip buttonCloseSound;
    public AudioClip buttonEnterSound;
    public AudioClip buttonChoiceSound;
    AudioSource source;

    // Use this for initialization
    void Start()
    {

        source = GetComponent<AudioSource>();
    }

    public void OnclickClose()
    {
        // PlayOneShot lets clips overlap instead of cutting off one that is still playing.
        source.PlayOneShot(buttonCloseSound);
    }

    public void OnclickEnter()
    {
        source.PlayOneShot(buttonEnterSound);
    }

    public void OnclickChoose()
    {
        source.PlayOneShot(buttonChoiceSound);
    }
}
