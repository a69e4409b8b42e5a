/*
 * Checks the rules behind the game's jobs: car tiers that gate levels, per-level vehicle specs,
 * coin and time purchases, the choice of rate-us or ad after a run, paid store items, the Escape
 * order in each scene, level unlocking and keeping the language. Each test builds its scene with
 * Store, Level or Start, passing PlayerPrefs as space-separated key=value pairs, then calls the
 * managers' public methods. Theory rows give the boundary cases, such as the last car that still
 * gets a warning and the first that does not.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the jobs rest on, and the three mended faults.
/// </summary>
public class Rule_Tests : Game_Test
{
    /// <summary>
    /// Each row pairs a level with the chosen car. Level10 warns for car 1, Level11 for car 2,
    /// Level15 for car 3 and Level16 for car 4, while car 5 passes Level16. After 0.7 seconds a
    /// warned pick is still in the Store scene, and an unwarned one has loaded its level.
    /// </summary>
    [Theory]
    [InlineData("Level10", 1, true)]
    [InlineData("Level11", 2, true)]
    [InlineData("Level15", 3, true)]
    [InlineData("Level16", 4, true)]
    [InlineData("Level16", 5, false)]
    public void Level_list_car_tiers(string level, int car, bool warned)
    {
        Store(level + "=1 current_vehicle=" + car);
        Store_Manager.st_manager.Start_level();
        Level_Screen.instance.Load_level(level);
        Assert.Equal(warned, Shown("WarningCarMessage"));
        Wait(0.7f);
        Assert.Equal(warned ? "Store" : level, Scene);
    }

    /// <summary>
    /// The same tiers apply on Next. Levels 7, 10 and 13 warn cars 1, 2 and 3. Level15 warns car 4
    /// and keeps Level15 loaded, while car 5 moves on to Level16 after 0.6 seconds.
    /// </summary>
    [Theory]
    [InlineData(7, 1, true)]
    [InlineData(10, 2, true)]
    [InlineData(13, 3, true)]
    [InlineData(15, 4, true)]
    [InlineData(15, 5, false)]
    public void Next_level_car_tiers(int level, int car, bool warned)
    {
        Level("Level" + level, "Level" + level + "=1 current_vehicle=" + car);
        Game_Manager.instance.CheckCarStatus_onNext();
        Assert.Equal(warned, Shown("WarningForCars"));
        Wait(0.6f);
        Assert.Equal("Level" + (warned ? level : level + 1), Scene);
    }

    /// <summary>
    /// Each row gives the expected torque, top speed and rigidbody mass for a level and car. For
    /// example, car 5 on Level17 gets 1000 torque, 130 top speed and mass 800, while the other rows
    /// keep mass 1.
    /// </summary>
    [Theory]
    [InlineData("Level1", 4, 3000, 150, 1)]
    [InlineData("Level3", 0, 1800, 100, 1)]
    [InlineData("Level10", 2, 2500, 120, 1)]
    [InlineData("Level17", 5, 1000, 130, 800)]
    public void Vehicle_specs_take_the_first_matching_level(string level, int car, float torque, float speed, float mass)
    {
        Level(level, level + "=1 current_vehicle=" + car);
        GameObject vehicle = Game_Manager.instance.current_car;
        Assert.Equal(torque, vehicle.GetComponent<RCC_CarControllerV3>().engineTorque);
        Assert.Equal(speed, vehicle.GetComponent<RCC_CarControllerV3>().maxspeed);
        Assert.Equal(mass, vehicle.GetComponent<Rigidbody>().mass);
    }

    /// <summary>
    /// purchase_Time adds 30 seconds and carries whole minutes. 1:45 becomes 2:15, because 45 + 30
    /// = 75 seconds is one minute and 15 seconds, and 1:30 becomes exactly 2:00. Seconds are
    /// floats, so they are compared to 3 decimal places.
    /// </summary>
    [Theory]
    [InlineData(45, 2, 15)]
    [InlineData(30, 2, 0)]
    public void Extra_time_carries_into_minutes(float seconds, float minutes_after, float seconds_after)
    {
        // 500 coins is enough for the time purchase here. The coins test below shows that 100 is
        // not.
        Level("Level1", "total_cash=500");
        Timer.timer_instance.minutes = 1;
        Timer.timer_instance.seconds = seconds;
        Game_Manager.instance.purchase_Time();
        Assert.Equal(minutes_after, Timer.timer_instance.minutes);
        Assert.Equal(seconds_after, Timer.timer_instance.seconds, 3);
    }

    /// <summary>
    /// Five tries with one win bring up rate-us and the double-reward button, with no Unity Ads
    /// video. One win alone brings the video instead, with no rate-us and no double offer.
    /// </summary>
    [Theory]
    [InlineData("try_counter=5 win_counter=1", true, false, true)]
    [InlineData("win_counter=1", false, true, false)]
    public void Completion_counters_open_rate_us_or_an_ad(string counters, bool rate_us, bool ad, bool double_offered)
    {
        Level("Level1", "Remove_ads=false " + counters);
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Complete;
        // The 2.1 second wait lets the completion screen come up before anything is checked.
        Wait(2.1f);
        Assert.Equal(rate_us, Shown("rateUs_Panel"));
        Assert.Equal(ad, Printed().Contains("Unity Ads video shown"));
        Assert.Equal(double_offered, Shown("Reward2x_Buton"));
    }

    [Fact]
    public void Level_purchases_need_their_coins()
    {
        // 99 coins is too little for a revive or for nitro: both leave their panels open and the
        // cash unchanged. Even 100 coins is too little for extra time, so the seconds stay at 10.
        Level("Level1", "total_cash=99");
        Game_Manager game = Game_Manager.instance;
        // isReviveChance is static, so it is set on the type before respawn_vehicle, and the
        // revive dialog is expected to be shown afterwards.
        Game_Manager.isReviveChance = true;
        game.respawn_vehicle();
        game.Revive_From_Coins();
        Assert.True(Shown("respawnDialogue"));
        game.NosPanel_Staus(true);
        game.Purchase_Nos();
        Assert.True(Shown("NosPanel"));
        Assert.Equal(99, Cash);
        PlayerPrefs.SetInt("total_cash", 100);
        Timer.timer_instance.seconds = 10;
        game.purchase_Time();
        Assert.Equal(100, Cash);
        Assert.Equal(10, Timer.timer_instance.seconds);
    }

    [Fact]
    public void Remove_ads_needs_more_than_15000_coins()
    {
        // Exactly 15000 coins buys nothing, because the cash has to exceed the price. The cash and
        // the Remove_ads key stay as they were.
        Store("total_cash=15000");
        Store_Manager.st_manager.PurchaseRemoveAds();
        Assert.Equal(15000, Cash);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Remove_ads"));
    }

    [Fact]
    public void Video_reward_goes_to_the_running_level_then_back_to_the_store()
    {
        // Double_LevelReward sets the level's reward text to 500. Back in the store, one rewarded
        // video adds 100 coins and closes the bundle panel, so each reward goes to the scene that
        // asked for it.
        Level("Level1");
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Complete;
        Wait(2.1f);
        Game_Manager.instance.Double_LevelReward();
        Assert.Equal("500", Text("Level_Reward_Text"));
        Game_Manager.instance.onMenuClick();
        Wait(0.6f);
        int cash = Cash;
        Store_Manager.st_manager.add_cash();
        Store_Manager.st_manager.watch_rewardedVideo_forcash();
        Assert.Equal(cash + 100, Cash);
        Assert.False(Shown("Bundle_Panel"));
    }

    [Fact]
    public void Without_unity_ads_the_admob_video_pays()
    {
        // With false as Store's second argument, the setup this test names as having no Unity Ads,
        // the AdMob rewarded video pays the 100 coins.
        Store("", false);
        Store_Manager.st_manager.watch_rewardedVideo_forcash();
        Assert.Contains("AdMob rewarded video shown", Printed());
        Assert.Equal(100, Cash);
    }

    [Fact]
    public void Without_any_rewarded_video_an_admob_interstitial_pays()
    {
        Store("", false);
        // With AdRequest.no_fill set, two watches total 200 coins. The second watch prints the
        // AdMob interstitial, which pays the same 100 as a video.
        AdRequest.no_fill = true;
        Store_Manager.st_manager.watch_rewardedVideo_forcash();
        Printed();
        Store_Manager.st_manager.watch_rewardedVideo_forcash();
        Assert.Contains("AdMob interstitial shown", Printed());
        Assert.Equal(200, Cash);
    }

    [Fact]
    public void Without_unity_ads_the_failure_ad_is_an_admob_interstitial()
    {
        // A failed run with fail_counter=1 and ads not removed shows an AdMob interstitial one
        // step later when Unity Ads is off.
        Level("Level1", "Remove_ads=false fail_counter=1", false);
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
        Step();
        Assert.Contains("AdMob interstitial shown", Printed());
    }

    [Fact]
    public void Paid_remove_ads_hides_its_button()
    {
        // After Pays(), the purchase completes a step later. It stores Remove_ads as "true" and
        // hides the remove-ads button.
        Start();
        Pays();
        Menu_Manager.instance.PurchaseRemoveAds();
        Step();
        Assert.Equal("true", PlayerPrefs.GetString("Remove_ads"));
        Assert.False(Shown("remove_Ads_obj"));
    }

    [Fact]
    public void Paid_bundles_and_all_cars_are_granted()
    {
        // The bundles add 20000, 50000 and 100000 coins, so the cash goes to 20000, then 70000,
        // then 170000. Bundle 3 also removes ads, and after 0.2 seconds Disable_Bundle3 is shown,
        // so buying it again adds nothing. Buying all cars sets All_Cars10, the last car's key, so
        // the car reached by next_button offers start instead of buy.
        Store();
        Pays();
        Store_Manager store = Store_Manager.st_manager;
        store.PurchaseBundle1();
        Assert.Equal(20000, Cash);
        store.PurchaseBundle2();
        Assert.Equal(70000, Cash);
        store.PurchaseBundle3();
        Assert.Equal(170000, Cash);
        Assert.Equal("true", PlayerPrefs.GetString("Remove_ads"));
        Wait(0.2f);
        Assert.True(store.Disable_Bundle3.activeSelf);
        store.PurchaseBundle3();
        Assert.Equal(170000, Cash);
        store.next_button();
        store.PurchaseCars();
        Assert.Equal(1, PlayerPrefs.GetInt("All_Cars10"));
        Assert.False(Shown("buy"));
        Assert.True(Shown("start"));
    }

    [Fact]
    public void Paid_all_levels_unlocks_every_level()
    {
        // Paying for all levels hides the last lock, locked_level18, and stores Level19 as 1. Lock
        // objects are numbered one below their level key.
        Store();
        Pays();
        Store_Manager.st_manager.Start_level();
        Level_Screen.instance.PurchaseAllLevels();
        Assert.False(Shown("locked_level18"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level19"));
    }

    [Fact]
    public void Paid_respawn_and_reposition_for_all_time()
    {
        // Each all-time purchase stores "true" and closes its dialog. Once respawn is owned,
        // buying it again prints no app store request.
        Level("Level1");
        Pays();
        Game_Manager game = Game_Manager.instance;
        Game_Manager.isReviveChance = true;
        game.respawn_vehicle();
        game.Purchase_RespawnAllTime();
        Assert.Equal("true", PlayerPrefs.GetString("isRespawnAllTime"));
        Assert.False(Shown("respawnDialogue"));
        game.repositionDialogue.SetActive(true);
        game.Purchase_RepositionAllTime();
        Assert.Equal("true", PlayerPrefs.GetString("isRepositionAllTime"));
        Assert.False(Shown("repositionDialogue"));
        Printed();
        game.Purchase_RespawnAllTime();
        Assert.DoesNotContain("App store", Printed());
    }

    [Fact]
    public void Escape_in_the_menu_closes_settings_then_more_games_then_toggles_the_quit_dialog()
    {
        // Escape closes the topmost menu panel first: settings, then more games. Only with both
        // closed does it open the quit dialog and hide the menu, and the next Escape closes the
        // dialog. Each press is followed by a 0.3 second wait for the panel move.
        Start();
        Menu_Manager.instance.setting();
        Wait(0.3f);
        Key(KeyCode.Escape);
        Wait(0.3f);
        Assert.False(Shown("settingDialogue"));
        Assert.False(Shown("quitDialogue"));
        Assert.True(Shown("menu"));
        Menu_Manager.instance.EnableOur_MoreGamesPanel();
        Key(KeyCode.Escape);
        Wait(0.3f);
        Assert.False(Shown("Our_MoreGamesPanel"));
        Assert.False(Shown("quitDialogue"));
        Key(KeyCode.Escape);
        Wait(0.3f);
        Assert.True(Shown("quitDialogue"));
        Assert.False(Shown("menu"));
        Key(KeyCode.Escape);
        Wait(0.3f);
        Assert.False(Shown("quitDialogue"));
        Assert.True(Shown("menu"));
    }

    [Fact]
    public void Escape_in_the_store_closes_the_topmost_panel_first()
    {
        // Three panels are opened, and Escape closes them newest first: bundle, then control
        // selection, then camera. In the level list, Escape first closes the car warning, then the
        // list itself, returning to Store_Panel, and finally leaves for the Menu scene a step
        // later. Level5 is unlocked, and with the default car, loading it shows the car warning.
        Store("Level5=1");
        Store_Manager store = Store_Manager.st_manager;
        store.Preview_Details();
        store.Enable_ControlPanel();
        store.add_cash();
        Key(KeyCode.Escape);
        Assert.False(Shown("Bundle_Panel"));
        Assert.True(Shown("control_Selection_panel"));
        Key(KeyCode.Escape);
        Assert.False(Shown("control_Selection_panel"));
        Assert.True(Shown("Camera_Panel"));
        Key(KeyCode.Escape);
        Assert.False(Shown("Camera_Panel"));
        store.Start_level();
        Level_Screen.instance.Load_level("Level5");
        Key(KeyCode.Escape);
        Assert.False(Shown("WarningCarMessage"));
        Assert.True(Shown("Level_Panel"));
        Key(KeyCode.Escape);
        Assert.False(Shown("Level_Panel"));
        Assert.True(Shown("Store_Panel"));
        Key(KeyCode.Escape);
        Step();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Escape_in_a_level_closes_the_revive_dialog_or_the_time_alert_as_a_failure()
    {
        // Escape on the revive dialog and Escape on the time alert both count as a failed run, and
        // failedDialogue shows a step later. The level is loaded again for the second case, and
        // ten steps are given to run out the last 0.1 seconds.
        Level("Level1");
        Game_Manager.isReviveChance = true;
        Game_Manager.instance.respawn_vehicle();
        Key(KeyCode.Escape);
        Step();
        Assert.False(Shown("respawnDialogue"));
        Assert.True(Shown("failedDialogue"));

        Level("Level1");
        Timer.timer_instance.minutes = 0;
        Timer.timer_instance.seconds = 0.1f;
        Step(10);
        Assert.True(Shown("timeAlertPanel"));
        Key(KeyCode.Escape);
        Step();
        Assert.False(Shown("timeAlertPanel"));
        Assert.True(Shown("failedDialogue"));
    }

    [Fact]
    public void Unlock_next_level_reads_two_digit_levels()
    {
        // Level12 unlocks Level13, so both digits are read. Level2 staying at 0 shows the number
        // was not cut to its first digit.
        Start();
        data_utility.instance.Unlock_Nextlevel("Level12");
        Assert.Equal(1, PlayerPrefs.GetInt("Level13"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level2"));
    }

    [Fact]
    public void Language_falls_back_to_english_and_is_kept_through_scene_loads()
    {
        // Value 3 relabels Play in Chinese, and value 9 falls back to English for both the text
        // and the caption. Spanish, chosen with value 5, still applies when the Menu scene is
        // loaded again from the store.
        Start();
        Menu_Manager.instance.language_dropdown.value = 3;
        Menu_Manager.instance.SetLanguage();
        Assert.Equal("开始", Text("Play_Text"));
        Menu_Manager.instance.language_dropdown.value = 9;
        Menu_Manager.instance.SetLanguage();
        Assert.Equal("Play", Text("Play_Text"));
        Assert.Equal("English", Menu_Manager.instance.language_dropdown.captionText.text);
        Menu_Manager.instance.language_dropdown.value = 5;
        Menu_Manager.instance.SetLanguage();
        Menu_Manager.instance.play();
        Wait(0.3f);
        Store_Manager.st_manager.back();
        Wait(0.3f);
        Assert.Equal("Jugar", Text("Play_Text"));
    }

    [Fact]
    public void A_rewarded_video_pays_once_however_many_were_watched_before()
    {
        // Each of four watches adds exactly 100, so after watch i the total is 100 * i: 100, 200,
        // 300, 400. The check after every watch catches any extra payment.
        Store("", false);
        for (int i = 1; i <= 4; i++)
        {
            Store_Manager.st_manager.watch_rewardedVideo_forcash();
            Assert.Equal(100 * i, Cash);
        }
    }

    [Fact]
    public void The_first_car_can_be_driven_after_browsing_back_to_it()
    {
        // The first car needs no All_Cars key in the setup. After browsing away and back, it shows
        // start and not buy.
        Store();
        Store_Manager.st_manager.next_button();
        Assert.False(Shown("start"));
        Store_Manager.st_manager.previous_button();
        Assert.True(Shown("start"));
        Assert.False(Shown("buy"));
    }

    [Theory]
    [InlineData("watch_videoTo_Revice", "respawnDialogue", "loading_text")]
    [InlineData("watch_videoTo_Reposition", "repositionDialogue", "loading_text_repo")]
    [InlineData("watch_videoTo_RewardTime", "timeAlertPanel", "loading_text_TimeVideo")]
    [InlineData("watch_videoTo_RewardNos", "NosPanel", "loading_text_NosVideo")]
    public void In_game_video_buttons_without_an_ad_show_loading_then_video_not_found(string button, string dialog, string label)
    {
        // Each row names a public Game_Manager method, the public GameObject field holding its
        // dialog, and that dialog's loading label, all looked up by reflection. A misspelt name
        // makes GetField or GetMethod return null, and the test throws. The dialog is activated
        // first. With no ad available, the label reads Loading and, after 63 steps, Video Not
        // Found!
        Level("Level1", "", false, false);
        Game_Manager game = Game_Manager.instance;
        ((GameObject)typeof(Game_Manager).GetField(dialog).GetValue(game)).SetActive(true);
        typeof(Game_Manager).GetMethod(button).Invoke(game, null);
        Assert.Equal("Loading", Text(label));
        Step(63);
        Assert.Equal("Video Not Found!", Text(label));
    }
}
