/*
 * Applies the player's music on/off setting to the AudioSource on the Anchor object, at start and
 * again whenever the shared MusicChg flag is raised.
 */
using UnityEngine;

public class UpdateMusicVolumn : MonoBehaviour {
    private int volSwitch;
    private AudioSource audioSource = null;
    // Use this for initialization
    void Start () {
        volSwitch = Player.GetInstance().Music;
        audioSource = GameObject.Find("Anchor").GetComponent<AudioSource>();
        SetVol();
    }
	
	// Update is called once per frame
	void Update () {
        if (Player.GetInstance().MusicChg == true)
        {
            // Clearing the flag first consumes the change, so the volume is reapplied only once
            // per change.
            Player.GetInstance().MusicChg = false;
            volSwitch = Player.GetInstance().Music;
            SetVol();
        }
	}

    void SetVol()
    {
        if (audioSource != null)
        {
            // Any Music value other than 1 disables the source and also zeroes its volume.
            if (volSwitch == 1)
            {
                audioSource.enabled = true;
                audioSource.volume = 1;
            }
            else
            {
                audioSource.enabled = false;
                audioSource.volume = 0;
            }
        }
    }
}
