/*
 * Runs the main menu. It restores the sound, music and remove-ads state from PlayerPrefs, moves
 * between the menu, settings, more-games and quit panels on button taps and the Escape key, and
 * applies quality and language choices. Most panel swaps are staggered with Invoke: the outgoing
 * panel hides after 0.1 s and the incoming one shows at 0.1 s. isClickable blocks most handlers
 * for 0.1 to 0.2 s after a swap, and isEscape records whether the quit dialog is open or opening.
 * Banner and quit ads are shown only while Remove_ads reads "false".
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utilities.Extentions.BeforeInit;

public class Menu_Manager : MonoBehaviour {


    public static Menu_Manager instance;

    /// <summary>
    /// True while the quit dialog is open or opening. Update flips it on each Escape press to
    /// choose between opening quit and closing it.
    /// </summary>
    bool isEscape;



    public GameObject menu;
    public GameObject quitDialogue;
    public GameObject settingDialogue;

    public GameObject controlImage;
    public GameObject SoundImage;

    public GameObject[] control_selectors;

    public GameObject settingBar;
    /// <summary>
    /// Update ignores Escape entirely while this panel is active in the hierarchy.
    /// </summary>
    public GameObject loading_panel;

    public GameObject soundOn;
    public GameObject soundOff;

    public GameObject musicOn;
    public GameObject musicOff;

    public Dropdown quality_dropdown;
    public Dropdown language_dropdown;

    /// <summary>
    /// False until Start sets it. Handlers check it and then clear it for a short time, so taps
    /// made during a panel swap are dropped.
    /// </summary>
    bool isClickable;

    public GameObject remove_Ads_obj;

    public GameObject Loading_Panel;

    public GameObject Our_MoreGamesPanel;
    public GameObject getLocaliseText_obj;


    Purchaser _Purchaser;



    void Start () {

        instance = this;

        Time.timeScale = 1f;
        isEscape = false;

        // A missing key reads as 0 and shows the off image; any value other than 0 or 1 leaves
        // both images as they were set in the scene.
        if (PlayerPrefs.GetInt ("music").Equals (1)) {

            musicOn.SetActive (true);
            musicOff.SetActive (false);

        } else if (PlayerPrefs.GetInt ("music").Equals (0)) {

            musicOn.SetActive (false);
            musicOff.SetActive (true);

        }


        if (PlayerPrefs.GetInt ("sound").Equals (1)) {

            soundOn.SetActive (true);
            soundOff.SetActive (false);

        } else if (PlayerPrefs.GetInt ("sound").Equals (0)) {

            soundOn.SetActive (false);
            soundOff.SetActive (true);

        }


        if (PlayerPrefs.GetString ("Remove_ads").Equals ("true")) {

            if (remove_Ads_obj) {

                remove_Ads_obj.SetActive (false);

            }

        }


        // Writes 0 only when the key does not exist yet, so a stored value is never overwritten.
        if (!PlayerPrefs.HasKey ("Reward_Bundle3")) {

            PlayerPrefs.SetInt ("Reward_Bundle3", 0);

        }

        isClickable_setTrue ();

        // Forces the starting layout, with only the menu visible, whatever state the scene was
        // saved in.
        menu.SetActive (true);
        settingDialogue.SetActive (false);
        quitDialogue.SetActive (false);


        // Sets the flag again after 1 s, so a handler that cleared it within the first second is
        // also released by then.
        Invoke ("isClickable_setTrue", 1f);
        setDropDownText_Language ();


        HideSmallBanner ();
        hide_LargeBanner ();


    }

    void Update () {

        if (Input.GetKeyDown (KeyCode.Escape)) {

            if (!loading_panel.activeInHierarchy) {
                if (isClickable) {

                    // The flag is flipped first. True means this press opens something; false
                    // means it closes the quit dialog. The settings and more-games branches set it
                    // back to false because they return to the menu instead of opening quit.
                    isEscape = !isEscape;

                    if (isEscape) {

                        if (settingDialogue.activeInHierarchy) {

                            back_SettingToMenu ();
                            isEscape = false;

                        } else if (Our_MoreGamesPanel.activeInHierarchy) {
                            isEscape = false;
                            Our_MoreGamesPanel.SetActive (false);
                            enable_menu ();

                            HideSmallBanner ();

                        } else {

                            // The menu hides at 0.1 s through menu_animation and quit opens at 0.1
                            // s. Taps stay blocked for 0.2 s, so neither swap can be cut short.
                            isClickable = false;
                            Invoke ("isClickable_setTrue", 0.2f);
                            menu_animation (false);
                            Invoke ("enable_quit", 0.1f);

                        }

                        PlaySound.instance.PlayButtonSound ();
                    } else {

                        // Second press: quit hides after 0.1 s and disable_quit shows the menu
                        // again, while enable_menu is also scheduled at 0.1 s.
                        isClickable = false;
                        Invoke ("isClickable_setTrue", 0.2f);
                        quit_animation (false);
                        Invoke ("enable_menu", 0.1f);

                        PlaySound.instance.PlayButtonSound ();
                    }

                }
            }
        }
    }

    void isClickable_setTrue () {

        isClickable = true;

    }

    void isClickable_setFalse () {

        isClickable = false;

    }

    /// <summary>
    /// false hides the menu after a 0.1 s delay; true shows it at once. The delayed hide is the
    /// only transition effect here.
    /// </summary>
    void menu_animation (bool isFWD) {
        if (!isFWD) {
            Invoke ("disable_menu", 0.1f);
        } else {

            menu.SetActive (true);

        }
    }

    void disable_menu () {

        menu.SetActive (false);

    }

    void enable_menu () {
        menu_animation (true);

        HideSmallBanner ();

    }

    void quit_animation (bool isFWD) {

        if (!isFWD) {
            Invoke ("disable_quit", 0.1f);
        } else {

            quitDialogue.SetActive (true);

        }

    }

    /// <summary>
    /// Closing quit always brings the menu back, so callers do not have to show it again
    /// themselves.
    /// </summary>
    void disable_quit () {

        quitDialogue.SetActive (false);
        menu_animation (true);

    }

    /// <summary>
    /// Sets isEscape itself, so opening quit from outside Update keeps the next Escape press in
    /// step with what is on screen.
    /// </summary>
    public void enable_quit () {

        isEscape = true;

        quit_animation (true);
        menu.SetActive (false);


        ShowSmallBanner ();

    }



    void setting_animation (bool isFWD) {

        if (!isFWD) {
            Invoke ("disable_Setting", 0.1f);
        } else {

            settingDialogue.SetActive (true);

        }

    }

    void disable_Setting () {

        settingDialogue.SetActive (false);
        menu_animation (true);

    }

    /// <summary>
    /// Refreshes the control highlights each time settings opens, so they match
    /// Store_Manager.Current_control_Number.
    /// </summary>
    void enable_Setting () {

        setting_animation (true);

        Enable_Control_Selector ();

    }

    public void ShowSmallBanner () {

        if (PlayerPrefs.GetString ("Remove_ads").Equals ("false")) {

            AdsManager.Instance.showSmallBanner ();

        }

    }

    public void HideSmallBanner () {

        AdsManager.Instance.hideSmallBanner ();

    }

    void show_LargeBanner () {
        if (PlayerPrefs.GetString ("Remove_ads").Equals ("false")) {

            AdsManager.Instance.showBanner_Large ();

        }
    }
    void hide_LargeBanner () {

        AdsManager.Instance.hideBanner_Large ();


    }

    void Show_QuitAd () {

        if (PlayerPrefs.GetString ("Remove_ads").Equals ("false")) {

            AdsManager.Instance.showHeyzapUnity ();

        }

    }


    /// <summary>
    /// Loads the Store scene straight away, without waiting for the 0.1 s menu hide that was just
    /// scheduled.
    /// </summary>
    public void play () {

        if (!isClickable) {
            return;
        }
        isClickable = false;
        menu_animation (false);

        Load_Store ();

        Invoke ("isClickable_setTrue", .1f);

        PlaySound.instance.PlayButtonSound ();

        HideSmallBanner ();

    }


    void Load_Store () {

        SceneManager.LoadScene ("Store");

    }

    /// <summary>
    /// Like share, this is gated by isClickable; fbShare has no such gate.
    /// </summary>
    public void more () {
        if (!isClickable) {
            return;
        }

        Application.OpenURL ("https://store.example/apps/developer?id=Sample+Studio");

        PlaySound.instance.PlayButtonSound ();

    }

    public void share () {
        if (!isClickable) {
            return;
        }
        SocialNetworks.ShareURL ("Real Impossible Track Race", "https://store.example/apps/details?id=com.example.racegame");

        PlaySound.instance.PlayButtonSound ();

    }
    public void fbShare () {

        Application.OpenURL ("https://www.facebook.com/impossibleracegames/");

        PlaySound.instance.PlayButtonSound ();

    }

    public void setting () {
        if (!isClickable) {
            return;
        }
        menu_animation (false);
        Invoke ("enable_Setting", 0.1f);
		isClickable = false;
		Invoke ("isClickable_setTrue", .2f);

        PlaySound.instance.PlayButtonSound ();


        ShowSmallBanner ();

    }

    /// <summary>
    /// Update's Escape branch also calls this. While isClickable is false the call does nothing,
    /// but Update still clears isEscape afterwards.
    /// </summary>
    public void back_SettingToMenu () {
        if (!isClickable) {
            return;
        }

        setting_animation (false);
        Invoke ("enable_menu", 0.1f);
		isClickable = false;
		Invoke ("isClickable_setTrue", .2f);

        PlaySound.instance.PlayButtonSound ();


        HideSmallBanner ();

    }


    /// <summary>
    /// Clears isEscape so that the next Escape press opens quit again; disable_quit shows the menu
    /// after 0.1 s.
    /// </summary>
    public void noButton () {
        if (!isClickable) {
            return;
        }

        isEscape = false;
        quit_animation (false);

        PlaySound.instance.PlayButtonSound ();


        HideSmallBanner ();

    }
    // More Games

    public void EnableOur_MoreGamesPanel () {

        if (Our_MoreGamesPanel) {

            Our_MoreGamesPanel.SetActive (true);

        }

        // Hides the menu at once instead of with the usual delay, and this handler does not check
        // isClickable.
        disable_menu ();

        PlaySound.instance.PlayButtonSound ();

        ShowSmallBanner ();

    }

    public void DisableOur_MoreGamesPanel () {

        if (Our_MoreGamesPanel) {

            Our_MoreGamesPanel.SetActive (false);

        }

        enable_menu ();

        PlaySound.instance.PlayButtonSound ();


        HideSmallBanner ();


    }

    public void yesButton () {
        if (!isClickable) {
            return;
        }

        Application.Quit ();

        PlaySound.instance.PlayButtonSound ();

    }

    /// <summary>
    /// Both branches set the images from status and store 1 or 0. Save writes the key to disk
    /// before PlaySound.soundCheck is called.
    /// </summary>
    public void sound (bool status) {

        if (!status) {

            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlayerPrefs.SetInt ("sound", 0);

            PlayerPrefs.Save ();

            PlaySound.instance.soundCheck ();

        } else {

            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlayerPrefs.SetInt ("sound", 1);
            PlayerPrefs.Save ();

            PlaySound.instance.soundCheck ();

        }

        PlaySound.instance.PlayButtonSound ();

    }

    /// <summary>
    /// Same pattern as sound, but for the music key and BgMusicCheck.
    /// </summary>
    public void music (bool status) {

        if (!status) {

            musicOff.SetActive(!status);
            musicOn.SetActive(status);
            PlayerPrefs.SetInt ("music", 0);

            PlayerPrefs.Save ();

            PlaySound.instance.BgMusicCheck ();

        } else {

            musicOff.SetActive(!status);
            musicOn.SetActive(status);
            PlayerPrefs.SetInt ("music", 1);

            PlayerPrefs.Save ();


            PlaySound.instance.BgMusicCheck ();

        }

        PlaySound.instance.PlayButtonSound ();

    }


    public void quality_Setting () {

        // The dropdown index maps directly to quality levels 0 to 5, and the caption is set to
        // that level's localized name. Any other index changes nothing.
        switch (quality_dropdown.value) {
            case 0:
                QualitySettings.SetQualityLevel (0);
                quality_dropdown.captionText.text = LocalizationText.GetText ("low");
                break;
            case 1:
                QualitySettings.SetQualityLevel (1);
                quality_dropdown.captionText.text = LocalizationText.GetText ("simple");
                break;
            case 2:
                QualitySettings.SetQualityLevel (2);
                quality_dropdown.captionText.text = LocalizationText.GetText ("medium");
                break;
            case 3:
                QualitySettings.SetQualityLevel (3);
                quality_dropdown.captionText.text = LocalizationText.GetText ("good");
                break;
            case 4:
                QualitySettings.SetQualityLevel (4);
                quality_dropdown.captionText.text = LocalizationText.GetText ("high");
                break;
            case 5:
                QualitySettings.SetQualityLevel (5);
                quality_dropdown.captionText.text = LocalizationText.GetText ("fantastic");
                break;
        }

    }

    public void PurchaseRemoveAds () {

        // If no Purchaser exists yet, this creates one on a new GameObject and schedules RemoveAds
        // 10 s later to use that new instance; otherwise it buys at once.
        if (Purchaser.instance == null) {

            Invoke ("RemoveAds", 10f);

            GameObject purchaser_obj = new GameObject ();
            purchaser_obj.name = "Purchaser_Obj";
            purchaser_obj.AddComponent<Purchaser> ();

        } else {

            RemoveAds ();

        }

    }

    void RemoveAds () {

        Purchaser.instance.BuyRemoveAds ();

    }

    public void RemoveAds_Succeed () {


        // Once this is "true", every ad call that checks for "false" is skipped, and Start hides
        // the remove-ads button on later launches.
        PlayerPrefs.SetString ("Remove_ads", "true");

        if (remove_Ads_obj) {
            remove_Ads_obj.SetActive (false);
        }

        hide_LargeBanner ();
        HideSmallBanner ();


    }


    public void EnableController_Image () {
        if (!isClickable)
            return;


        controlImage.SetActive (true);
        SoundImage.SetActive (false);

    }

    public void EnableSound_Image () {


        if (!isClickable)
            return;

        controlImage.SetActive (false);
        SoundImage.SetActive (true);



    }

    void Enable_Control_Selector () {

        // Highlights only the selector at Current_control_Number; for example, 1 shows
        // control_selectors[1] and hides entries 0 and 2. The loop covers exactly three entries.
        for (int i = 0; i < 3; i++) {

            if (i == Store_Manager.Current_control_Number) {

                control_selectors [Store_Manager.Current_control_Number].SetActive (true);

            } else {

                control_selectors [i].SetActive (false);

            }

        }

    }

    public void SelectControl_Selector (int number) {

        // number is used as an index by Enable_Control_Selector, so it needs to be 0, 1 or 2.
        Store_Manager.Current_control_Number = number;

        Enable_Control_Selector ();

    }


    public void SetLanguage () {

        if (!language_dropdown) {
            return;
        }

        // The dropdown order maps to language codes; any index outside 0 to 5 falls back to
        // English.
        switch (language_dropdown.value) {
            case 0:
                LocalizationText.SetLanguage ("en");
                language_dropdown.captionText.text = LocalizationText.GetText ("english");
                break;
            case 1:
                LocalizationText.SetLanguage ("ar");
                language_dropdown.captionText.text = LocalizationText.GetText ("arabic");
                break;
            case 2:
                LocalizationText.SetLanguage ("fr");
                language_dropdown.captionText.text = LocalizationText.GetText ("french");
                break;
            case 3:
                LocalizationText.SetLanguage ("zh");
                language_dropdown.captionText.text = LocalizationText.GetText ("chinese");
                break;
            case 4:
                LocalizationText.SetLanguage ("pt");
                language_dropdown.captionText.text = LocalizationText.GetText ("portuguese");
                break;
            case 5:
                LocalizationText.SetLanguage ("es");
                language_dropdown.captionText.text = LocalizationText.GetText ("spanish");
                break;
            default:
                LocalizationText.SetLanguage ("en");
                language_dropdown.captionText.text = LocalizationText.GetText ("english");
                break;

        }

        // Relabels every option in the new language, because the caption set above and the option
        // list are separate.
        setDropDownText_Language ();

        if (getLocaliseText_obj && quality_dropdown) {
            // The quality caption is relabelled for the active level.
            setDropDownText_Quality ();
        }

        // Pushes the new language to all of the menu's labels without a scene reload.
        getLocaliseText_obj.GetComponent<getLocaliseText> ().Show_LocaliseText ();

    }

    void setDropDownText_Language () {

        if (!language_dropdown) {
            return;
        }

        // options returns the dropdown's own list, so editing the text of each entry updates the
        // dropdown directly. The list needs at least six entries.
        List<Dropdown.OptionData> optionData = language_dropdown.options;

        optionData[0].text = LocalizationText.GetText ("english");
        optionData[1].text = LocalizationText.GetText ("arabic");
        optionData[2].text = LocalizationText.GetText ("french");
        optionData[3].text = LocalizationText.GetText ("chinese");
        optionData[4].text = LocalizationText.GetText ("portuguese");
        optionData[5].text = LocalizationText.GetText ("spanish");

    }

    void setDropDownText_Quality () {

        if (!quality_dropdown) {
            return;
        }

        List<Dropdown.OptionData> optionData = quality_dropdown.options;

        optionData[0].text = LocalizationText.GetText ("low");
        optionData[1].text = LocalizationText.GetText ("simple");
        optionData[2].text = LocalizationText.GetText ("medium");
        optionData[3].text = LocalizationText.GetText ("good");
        optionData[4].text = LocalizationText.GetText ("high");
        optionData[5].text = LocalizationText.GetText ("fantastic");

        // The caption is copied from the selected option, so it matches the new option text.
        quality_dropdown.captionText.text = optionData[quality_dropdown.value].text;

    }

}
