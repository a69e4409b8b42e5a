/*
 * Drives the store and the level list through Store_Manager.st_manager and Level_Screen.instance:
 * browsing and buying cars, earning coins from a video or a share, buying ad removal, declined app
 * store payments, panel moves and level loading. Checks read shown objects, texts, image fill
 * amounts, PlayerPrefs keys and the loaded scene. Car ownership keys run one above the car index,
 * so All_Cars3 is car 2 and All_Cars10 is the last car. Lock objects run one below their level
 * key, so locked_level3 guards Level4.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The store's and the level list's jobs.
/// </summary>
public class Store_Tests : Game_Test
{
    /// <summary>
    /// With All_Cars3 set, car 1 is unowned: it costs 2000, shows buy and leaves current_vehicle at
    /// 0. Car 2 is owned: it hides its price tag, shows start and becomes current_vehicle 2. Seven
    /// more steps reach car 9, which hides next and costs 30000.
    /// </summary>
    [Fact]
    public void Car_browsing_shows_stats_price_and_owned_state()
    {
        Store("All_Cars3=1");
        Store_Manager store = Store_Manager.st_manager;
        Assert.False(Shown("previous"));
        store.next_button();
        Assert.True(Shown("all_vehicles1"));
        Assert.False(Shown("all_vehicles0"));
        Assert.Equal("2000", Text("vehicle_price"));
        Assert.Equal(0.5f, Image("steer_Image").fillAmount);
        Assert.True(Shown("buy"));
        Assert.False(Shown("start"));
        Assert.True(Shown("previous"));
        Assert.Equal(0, PlayerPrefs.GetInt("current_vehicle"));
        store.next_button();
        Assert.False(Shown("price_tag"));
        Assert.False(Shown("buy"));
        Assert.True(Shown("start"));
        Assert.Equal(0.65f, Image("engine_Image").fillAmount);
        Assert.Equal(2, PlayerPrefs.GetInt("current_vehicle"));
        for (int i = 0; i < 7; i++)
            store.next_button();
        Assert.False(Shown("next"));
        Assert.Equal("30000", Text("vehicle_price"));
    }

    [Fact]
    public void Buying_a_car_with_coins_and_short_of_coins()
    {
        // 5000 coins buy car 1 for 2000. That leaves 3000, shown in total_cash, sets All_Cars2 and
        // selects the car. Car 2 costs more than 3000, so trying to buy it opens the bundle panel
        // and changes nothing.
        Store("total_cash=5000");
        Store_Manager store = Store_Manager.st_manager;
        store.next_button();
        store.purchase_car();
        Assert.Equal(3000, Cash);
        Assert.Equal("3000", Text("total_cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("All_Cars2"));
        Assert.Equal(1, PlayerPrefs.GetInt("current_vehicle"));
        Assert.True(Shown("start"));
        Assert.False(Shown("buy"));
        store.next_button();
        store.purchase_car();
        Assert.Equal(3000, Cash);
        Assert.True(Shown("Bundle_Panel"));
        Assert.Equal(0, PlayerPrefs.GetInt("All_Cars3"));
    }

    [Fact]
    public void Coins_for_a_video_and_for_sharing_then_locked_by_timers()
    {
        // The video adds 100 coins and disables its button for 60 seconds: still disabled at 59
        // seconds, free after 60.1.
        Store();
        Store_Manager store = Store_Manager.st_manager;
        store.add_cash();
        Step();
        Assert.True(Shown("Bundle_Panel"));
        store.watch_rewardedVideo_forcash();
        Step();
        Assert.Equal(100, Cash);
        Assert.Contains("Unity Ads video shown: rewardedVideo", Printed());
        Assert.False(Shown("Bundle_Panel"));
        Assert.True(store.Disable_VideoButton.activeSelf);
        Wait(59);
        Assert.True(store.Disable_VideoButton.activeSelf);
        Wait(1.1f);
        Assert.False(store.Disable_VideoButton.activeSelf);

        // Sharing adds another 100, for 200 in all, and locks its button for 30 minutes, counted
        // down from 30:00 in timer_text. The button is still locked at 29 minutes and free after
        // 30 minutes and 1 second.
        store.add_cash();
        store.Share_App();
        Step();
        Assert.Equal(200, Cash);
        Assert.Contains("Share: Real Impossible Track Race", Printed());
        Assert.True(Shown("Disable_ShareButton"));
        Assert.Equal("30:00", Text("timer_text"));
        Wait(29 * 60);
        Assert.True(Shown("Disable_ShareButton"));
        Wait(61);
        Assert.False(Shown("Disable_ShareButton"));
    }

    [Fact]
    public void Remove_ads_for_15000_coins()
    {
        // 20000 coins minus the 15000 price leaves 5000. The disable overlay is shown after 0.2
        // seconds.
        Store("total_cash=20000");
        Store_Manager.st_manager.PurchaseRemoveAds();
        Assert.Equal(5000, Cash);
        Assert.Equal("true", PlayerPrefs.GetString("Remove_ads"));
        Wait(0.2f);
        Assert.True(Store_Manager.st_manager.Disable_RemoveAds.activeSelf);
    }

    [Fact]
    public void Bundles_and_all_cars_declined_with_the_connecting_overlay_while_the_store_starts()
    {
        // With the Purchaser destroyed, a bundle purchase shows the Loading_Server overlay,
        // switching from image 0 to image 1 after 0.5 seconds. After 10 seconds the overlay hides
        // and the payment is declined. The other bundles and all cars are declined too, granting
        // no coins and no car.
        Store();
        Store_Manager store = Store_Manager.st_manager;
        Object.Destroy(Purchaser.instance.gameObject);
        store.PurchaseBundle1();
        Step();
        Assert.True(Shown("Loading_Server"));
        Assert.True(Shown("Loading_Images0"));
        Wait(0.5f);
        Assert.True(Shown("Loading_Images1"));
        Assert.False(Shown("Loading_Images0"));
        Wait(10);
        Assert.False(Shown("Loading_Server"));
        Assert.Contains("App store: payment for coins_bundle_1 declined", Printed());
        store.PurchaseBundle2();
        store.PurchaseBundle3();
        store.PurchaseCars();
        string printed = Printed();
        Assert.Contains("coins_bundle_2 declined", printed);
        Assert.Contains("coins_bundle_3 declined", printed);
        Assert.Contains("all_cars declined", printed);
        Assert.Equal(0, Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("All_Cars2"));
    }

    [Fact]
    public void Store_panels_control_selection_camera_preview_start_and_back()
    {
        // In the store, selector argument 1 shows control_selectors2, one above the argument,
        // unlike the menu, where the two match. The camera preview and the level list each replace
        // Store_Panel, and back leaves for the Menu scene a step later.
        Store();
        Store_Manager store = Store_Manager.st_manager;
        store.Enable_ControlPanel();
        Assert.True(Shown("control_selectors1"));
        store.SelectControl_Selector(1);
        Assert.True(Shown("control_selectors2"));
        Assert.False(Shown("control_selectors1"));
        store.Disable_ControlPanel();
        Assert.False(Shown("control_Selection_panel"));
        store.Preview_Details();
        Assert.True(Shown("Camera_Panel"));
        Assert.False(Shown("Store_Panel"));
        store.CameraPanel_To_Store();
        Assert.True(Shown("Store_Panel"));
        store.Start_level();
        Assert.True(Shown("Level_Panel"));
        Assert.False(Shown("Store_Panel"));
        store.back();
        Step();
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Level_selection_warns_flashes_and_loads_with_one_interstitial_a_run()
    {
        // Level3, Level5 and Level18 are unlocked, so locked_level2 is hidden and locked_level3 is
        // shown. Level5 with the default car warns. Level18 only flashes the coming-soon text for
        // about a second and stays in Store. Level3 shows the loading panel, an AdMob interstitial
        // at 0.3 seconds and the scene at 0.7. After onMenuClick returns to the list, Level1 loads
        // with no second interstitial.
        Store("Level3=1 Level5=1 Level18=1 Remove_ads=false");
        Store_Manager.st_manager.Start_level();
        Wait(0.2f);
        Level_Screen levels = Level_Screen.instance;
        Assert.False(Shown("locked_level2"));
        Assert.True(Shown("locked_level3"));
        levels.Load_level("Level5");
        Assert.True(Shown("WarningCarMessage"));
        levels.WarningMessage_To_Store();
        Assert.False(Shown("WarningCarMessage"));
        Assert.True(Shown("Store_Panel"));
        levels.Store_To_Levels();
        Assert.True(Shown("Level_Panel"));
        levels.Levels_To_Store();
        Assert.False(Shown("Level_Panel"));
        levels.Store_To_Levels();
        Assert.Equal("Level Selection", Text("levelselection_Text"));
        levels.Load_level("Level18");
        Assert.Equal("More levels are coming soon!", Text("morelevelsare_Text"));
        Wait(1.1f);
        Assert.False(Shown("more_levels_text"));
        Assert.Equal("Store", Scene);
        Printed();
        levels.Load_level("Level3");
        Assert.True(Shown("loading_panel"));
        Wait(0.3f);
        Assert.Contains("AdMob interstitial shown", Printed());
        Wait(0.4f);
        Assert.Equal("Level3", Scene);
        Game_Manager.instance.onMenuClick();
        Wait(0.6f);
        Assert.True(Shown("Level_Panel"));
        Level_Screen.instance.Load_level("Level1");
        Wait(0.7f);
        Assert.Equal("Level1", Scene);
        Assert.DoesNotContain("interstitial", Printed());
    }

    [Fact]
    public void All_levels_purchase_declined_keeps_them_locked()
    {
        // A declined all-levels payment leaves locked_level4 shown and Level5 at 0.
        Store();
        Store_Manager.st_manager.Start_level();
        Level_Screen.instance.PurchaseAllLevels();
        Wait(0.2f);
        Assert.Contains("App store: payment for all_levels declined", Printed());
        Assert.True(Shown("locked_level4"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level5"));
    }
}
