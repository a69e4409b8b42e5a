/*
 * Drives the main menu through Menu_Manager.instance after Start(), then checks the result by
 * which named objects are shown, what is printed, what PlayerPrefs holds and which scene is
 * loaded. Every test shares the Game_Test base. Where the menu changes over time, such as the 0.3
 * second panel moves, the test calls Wait or Step between the action and its checks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's jobs.
/// </summary>
public class Menu_Tests : Game_Test
{
    [Fact]
    public void Menu_navigation()
    {
        Start();
        Menu_Manager menu = Menu_Manager.instance;
        menu.setting();
        Wait(0.3f);
        Assert.True(Shown("settingDialogue"));
        Assert.False(Shown("menu"));
        Assert.True(Shown("control_selectors0"));
        menu.EnableSound_Image();
        Assert.True(Shown("SoundImage"));
        Assert.False(Shown("controlImage"));
        menu.EnableController_Image();
        // The settings panel opens on control_selectors0. Here argument 2 shows
        // control_selectors2, so in the menu the selector argument equals the object's suffix.
        menu.SelectControl_Selector(2);
        Assert.True(Shown("control_selectors2"));
        Assert.False(Shown("control_selectors0"));
        // back_SettingToMenu needs the same 0.3 second wait as setting() before the panels can be
        // checked.
        menu.back_SettingToMenu();
        Wait(0.3f);
        Assert.False(Shown("settingDialogue"));
        Assert.True(Shown("menu"));
        menu.EnableOur_MoreGamesPanel();
        Assert.True(Shown("Our_MoreGamesPanel"));
        menu.DisableOur_MoreGamesPanel();
        Step();
        Assert.False(Shown("Our_MoreGamesPanel"));
        Assert.True(Shown("menu"));
        // Escape opens the quit dialog here because settings and the more-games panel are both
        // closed. noButton closes the dialog, and yesButton asks the host to quit, which shows up
        // as Engine_Host.quit_called.
        Key(KeyCode.Escape);
        Wait(0.3f);
        Assert.True(Shown("quitDialogue"));
        menu.noButton();
        Wait(0.3f);
        Assert.False(Shown("quitDialogue"));
        Assert.True(Shown("menu"));
        menu.yesButton();
        Assert.True(Engine_Host.quit_called);
        // play() loads the Store scene within 0.1 seconds.
        menu.play();
        Wait(0.1f);
        Assert.Equal("Store", Scene);
    }

    [Fact]
    public void Sound_and_music_switches_are_saved_and_heard()
    {
        Start();
        Menu_Manager menu = Menu_Manager.instance;
        // The music source goes at index 1 of awakeAudioSources, with index 0 left null, and
        // awakeSoundSources gets one empty slot. The test then watches that one source start and
        // stop.
        AudioSource music = GameObject.Find("awakeAudioSources").GetComponent<AudioSource>();
        PlaySound.instance.awakeAudioSources = new AudioSource[] { null, music };
        PlaySound.instance.awakeSoundSources = new AudioSource[1];
        // Each switch stores 1 or 0 under its own PlayerPrefs key and swaps its on and off
        // objects. Switching sound on also plays the button click, which is printed.
        menu.music(true);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.True(music.isPlaying);
        Assert.True(menu.musicOn.activeSelf);
        menu.sound(true);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.True(menu.soundOn.activeSelf);
        Assert.False(menu.soundOff.activeSelf);
        Assert.Contains("Sound: button_click", Printed());
        menu.music(false);
        Assert.False(music.isPlaying);
        Assert.True(menu.musicOff.activeSelf);
        Printed();
        // With sound off, the click is no longer printed.
        menu.sound(false);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(menu.soundOff.activeSelf);
        Assert.DoesNotContain("button_click", Printed());
    }

    [Fact]
    public void Graphics_quality_sets_the_level_and_caption()
    {
        Start();
        Dropdown quality = Menu_Manager.instance.quality_dropdown;
        // Dropdown value 3 gives quality level 3 and the caption Good.
        quality.value = 3;
        Menu_Manager.instance.quality_Setting();
        Assert.Contains("Quality level: 3", Printed());
        Assert.Equal("Good", quality.captionText.text);
    }

    [Fact]
    public void Language_relabels_the_menu_and_dropdowns()
    {
        Start();
        Menu_Manager menu = Menu_Manager.instance;
        // Quality is chosen before the language, so the check can show that SetLanguage relabels a
        // caption already set. Value 4 reads Haute in French, and option 5 reads Fantastique.
        menu.quality_dropdown.value = 4;
        menu.quality_Setting();
        // Language value 2 is French. The menu texts change, and so do the language dropdown's own
        // caption and its option labels: option 0, English, now reads Anglais.
        menu.language_dropdown.value = 2;
        menu.SetLanguage();
        Assert.Equal("Jouer", Text("Play_Text"));
        Assert.Equal("Plus de jeux", Text("moreGame_Text"));
        Assert.Equal("Français", menu.language_dropdown.captionText.text);
        Assert.Equal("Anglais", menu.language_dropdown.options[0].text);
        Assert.Equal("Haute", menu.quality_dropdown.captionText.text);
        Assert.Equal("Fantastique", menu.quality_dropdown.options[5].text);
    }

    [Fact]
    public void Share_more_games_and_facebook_open()
    {
        // Each of the three buttons prints what it would share or open, and all three lines are
        // checked in one output.
        Start();
        Menu_Manager.instance.share();
        Menu_Manager.instance.more();
        Menu_Manager.instance.fbShare();
        string printed = Printed();
        Assert.Contains("Share: Real Impossible Track Race https://store.example/apps/details?id=com.example.racegame", printed);
        Assert.Contains("Open URL: https://store.example/apps/developer?id=Sample+Studio", printed);
        Assert.Contains("Open URL: https://www.facebook.com/impossibleracegames/", printed);
    }

    [Fact]
    public void Remove_ads_purchase_declined_by_the_store()
    {
        Start();
        // Without a Pays() call the payment is declined a step later. Remove_ads stays empty and
        // the remove-ads button stays visible.
        Menu_Manager.instance.PurchaseRemoveAds();
        Step();
        Assert.Contains("App store: payment for remove_ads declined", Printed());
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Remove_ads"));
        Assert.True(Shown("remove_Ads_obj"));
    }
}
