/*
 * Options screen for sound volume, music volume and language. Show takes a snapshot of the current
 * values, and the sliders and language checkboxes apply changes right away. Cancel puts the
 * snapshot back, while Ok refreshes localized text and writes the values to PlayerPrefs.
 * LoadOptions, called at startup, reads the saved values and checks the matching language box.
 */
using UnityEngine;

public class OptionsController : BaseMenu
{
    public UISlider sliderSound;
    public UISlider sliderMusic;
    /// <summary>
    /// Snapshot taken in Show and put back by OnClickCancel.
    /// </summary>
    float fPreviewSoundVolume;
    float fPreviewMusicVolume;
    string fPreviewLanguage;
    public UICheckbox btnPortuguese;
    public UICheckbox btnEnglish;
    public UICheckbox btnSpanish;

    public void OnClickCancel()
    {
        //Discards the changes
        sliderMusic.sliderValue = fPreviewMusicVolume;
        sliderSound.sliderValue = fPreviewSoundVolume;
        Localization.instance.currentLanguage = fPreviewLanguage;
        this.Hide();
        mainMenuController.menuController.Invoke("Show", ANIM_DURATION);
    }

    public void OnClickOk()
    {
        //Saves settings
        this.Hide();
        mainMenuController.menuController.Invoke("Show", ANIM_DURATION);
        // Ok keeps the live values; nothing is copied from the snapshot.
        Globals.UpdateLocalization();
        SaveOptions();
    }

    public override void Show()
    {
        base.Show();
        // The sliders start from the audio system's current volumes, not from PlayerPrefs.
        sliderMusic.sliderValue = AudioController.GetCategoryVolume("Music");
        sliderSound.sliderValue = AudioController.GetCategoryVolume("SFX");
        fPreviewMusicVolume = sliderMusic.sliderValue;
        fPreviewSoundVolume = sliderSound.sliderValue;
        fPreviewLanguage = Localization.instance.currentLanguage;
    }

    public void OnClickPortuguese(bool bChecked)
    {
        // Calls with false are ignored, so only a box being checked changes the language.
        if(bChecked)
            Localization.instance.currentLanguage = "Portuguese";
    }

    public void OnClickEnglish(bool bChecked)
    {
        if(bChecked)
            Localization.instance.currentLanguage = "English";
    }

    public void OnClickSpanish(bool bChecked)
    {
        if(bChecked)
            Localization.instance.currentLanguage = "Spanish";
    }

    public void OnSoundChange(float pVolume)
    {
        //Change volume Sound Effect volume
        AudioController.SetCategoryVolume("SFX", pVolume);
    }

    public void OnMusicChange(float pVolume)
    {
        //Change music Volume
        AudioController.SetCategoryVolume("Music", pVolume);
    }

    public void SaveOptions()
    {
        // These keys match the ones LoadOptions reads.
        PlayerPrefs.SetFloat("MusicVolume", sliderMusic.sliderValue);
        PlayerPrefs.SetFloat("SoundVolume", sliderSound.sliderValue);
        PlayerPrefs.SetString("Language", Localization.instance.currentLanguage);
    }

    public void LoadOptions()
    {
        // Each value is read only if it was saved; otherwise the slider keeps its scene value.
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            sliderMusic.sliderValue = PlayerPrefs.GetFloat("MusicVolume");
        }
        if (PlayerPrefs.HasKey("SoundVolume"))
        {
            sliderSound.sliderValue = PlayerPrefs.GetFloat("SoundVolume");
        }
        //Try to set language based on the last language choosen
        if (PlayerPrefs.HasKey("Language"))
        {
            Localization.instance.currentLanguage = PlayerPrefs.GetString("Language");
        }

        // An unknown or unset language ticks the English box, e.g. "French" checks English, but
        // currentLanguage itself is left unchanged.
        switch (Localization.instance.currentLanguage)
        {
            case "Portuguese":
                btnPortuguese.isChecked = true;
                break;
            case "Spanish":
                btnSpanish.isChecked = true;
                break;
            case "English":
                btnEnglish.isChecked = true;
                break;
            //On default language is english case no language was set
            default:
                btnEnglish.isChecked = true;
                break;
        }
    }
}
