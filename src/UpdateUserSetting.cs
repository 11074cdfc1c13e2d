/*
 * Runs the sound settings panel. Two sliders with on and off icons store Player.Music as 0 or 1
 * and raise MusicChg, which UpdateMusicVolumn polls to switch the Anchor audio. OnSaveVolumn
 * stores the settings through ITools, refreshes MenuCommon's icon, re-enables its touch and closes
 * the panel.
 */
using UnityEngine;
using Mono.Data.Sqlite;
public class UpdateUserSetting : MonoBehaviour {
    public GameObject music_on = null;
    public GameObject music_off = null;
    public GameObject sound_on = null;
    public GameObject sound_off = null;
    public GameObject music_slider = null;
    public GameObject sound_slider = null;
    public GameObject menucommon = null;
    public GameObject settingpanel = null;
    
    bool loaded = false;
    // Use this for initialization
    void Start ()
    {
        InitVol();
    }
    
    // Update is called once per frame
    void Update () {
    }

    void InitVol() 
    {
        // Player.Music is written here only as 0 or 1, so each slider starts at one end. The
        // handlers called next bring the icons into line with the sliders.
        music_slider.GetComponent<UISlider>().sliderValue = Player.GetInstance().Music;
        sound_slider.GetComponent<UISlider>().sliderValue = Player.GetInstance().Music;
        OnMusicSliderChange();
        OnSoundSliderChange();
    }

    void OnMusicSliderChange()
    {
        // Any positive value counts as on, and exactly zero counts as off.
        if (music_slider.GetComponent<UISlider>().sliderValue > 0.0f)
        {
            music_off.SetActive(false);
            music_on.SetActive(true);
        }
        else if (music_slider.GetComponent<UISlider>().sliderValue == 0.0f)
        {
            music_off.SetActive(true);
            music_on.SetActive(false);
        }
        SetMusicVolumn(music_slider.GetComponent<UISlider>().sliderValue);

    }
    void OnSoundSliderChange()
    {
        if (sound_slider.GetComponent<UISlider>().sliderValue > 0.0f)
        {
            sound_off.SetActive(false);
            sound_on.SetActive(true);
        }
        else if (sound_slider.GetComponent<UISlider>().sliderValue == 0.0f)
        {
            sound_off.SetActive(true);
            sound_on.SetActive(false);
        }
        SetSoundVolumn(sound_slider.GetComponent<UISlider>().sliderValue);
    }

    void OnMusicOnTouched()
    {
        // Touching the on icon turns music off: the icons swap and the slider drops to 0.
        music_off.SetActive(true);
        music_on.SetActive(false);
        music_slider.GetComponent<UISlider>().sliderValue = 0.0f; 
    }
    void OnMusicOffTouched()
    {
        music_off.SetActive(false);
        music_on.SetActive(true);
        music_slider.GetComponent<UISlider>().sliderValue = 1.0f;
    }
    void OnSoundOnTouched()
    {
        sound_off.SetActive(true);
        sound_on.SetActive(false);
        sound_slider.GetComponent<UISlider>().sliderValue = 0.0f;
    }
    void OnSoundOffTouched()
    {
        sound_off.SetActive(false);
        sound_on.SetActive(true);
        sound_slider.GetComponent<UISlider>().sliderValue = 1.0f;
    }
    void SetMusicVolumn(float vol)
    {
        // Collapses the slider to a switch: a value of 0.3 stores 1, and 0 stores 0. MusicChg
        // tells UpdateMusicVolumn to reapply the setting.
        Player.GetInstance().Music = vol > 0.0f ? 1 : 0;
        Player.GetInstance().MusicChg = true;
    }
    void SetSoundVolumn(float vol)
    {
        Player.GetInstance().Music = vol > 0.0f ? 1 : 0;
        Player.GetInstance().MusicChg = true;
    }

    void OnSaveVolumn()
    {
        // Saving comes first; the menu icon is then refreshed and touch re-enabled before the
        // panel is hidden.
        ITools.saveMusicData();
        menucommon.GetComponent<MenuCommon>().InitMusicIcon();
        menucommon.GetComponent<MenuCommon>().EnableTouch();
        settingpanel.SetActive(false);
    }
}
