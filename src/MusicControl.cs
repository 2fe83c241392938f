using UnityEngine;
using UnityEngine.UI;

public class MusicControl : MonoBehaviour
{
    //background music
    AudioSource Music;
    //playlist of songs
    public AudioClip[] playlist;
    public Button muteOrNot;

    // Start is called before the first frame update
    void Start()
    {
        // Needs an AudioSource on the same GameObject; without one, both mute toggles throw.
        Music = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha3))
        //control music by pressing 3
        {
            if (Music.mute == true)
            {
                Music.mute = false;
            }
            else
            {
                Music.mute = true;
            }
        }
    }

    /// <summary>
    /// Flips mute the same way the 3 key does, so the key and this callback share one state.
    /// </summary>
    public void muteToggle()
    {
        if (Music.mute == true)
        {
            Music.mute = false;
        }
        else
        {
            Music.mute = true;
        }
    }

}
