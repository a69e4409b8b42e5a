using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The jobs of a driving level.
/// </summary>
public class Level_Tests : Game_Test
{
    /// <summary>
    /// Read afresh on each use, so after a reload it gives the car of the new Game_Manager
    /// instance.
    /// </summary>
    static GameObject Car { get { return Game_Manager.instance.current_car; } }

    [Fact]
    public void Level_start_spawns_the_chosen_car_with_the_level_specs()
    {
        // The spaces become line breaks, so this seeds three keys: the all_vehicles2 clone matches
        // current_vehicle=2, and Coin_Counter must show the 300 saved coins.
        Level("Level1", "current_vehicle=2 All_Cars3=1 total_cash=300");
        Assert.Equal("all_vehicles2(Clone)", Car.name);
        Assert.True(Car.activeInHierarchy);
        Assert.Equal(new Vector3(0, 1, 0), Car.transform.position);
        RCC_CarControllerV3 rcc = Car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(2800, rcc.engineTorque);
        Assert.Equal("StartCheckPoint", rcc.spawn_point.name);
        Assert.Contains("Analytics: level_vc13_start level_index=1", Printed());
        Assert.Equal("300", Text("Coin_Counter"));
        Assert.Equal("touch", Image("control_switch_Button").sprite.name);
    }

    [Fact]
    public void Pause_resume_restart_reload_and_menu()
    {
        Level("Level1");
        Game_Manager game = Game_Manager.instance;
        game.onPauseClick();
        Step(25);
        Assert.True(Shown("pauseDialogue"));
        Assert.False(Shown("gamePlayDialogue"));
        // Pausing stops game time: timeScale is 0 while the dialog shows and 1 again after resume.
        Assert.Equal(0, Time.timeScale);
        game.onResumeClick();
        Step();
        Assert.True(Shown("gamePlayDialogue"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Game_Manager.GameStatus.Game_Play, game.current_Status);
        Step(100);
        // A key press lasts one frame; Escape opens the pause dialog, and pressing it again closes
        // it at once, with no extra frames stepped.
        Key(KeyCode.Escape);
        Step(25);
        Assert.True(Shown("pauseDialogue"));
        Assert.Equal(0, Time.timeScale);
        Key(KeyCode.Escape);
        Assert.False(Shown("pauseDialogue"));
        Assert.Equal(1, Time.timeScale);
        game.onPauseClick();
        game.onRestartClick();
        Step(25);
        // Restart is entered from the paused state, and timeScale must already be back at 1 before
        // the reload.
        Assert.Equal(1, Time.timeScale);
        game.onReloadLevel();
        Step();
        Assert.Equal("Level1", Scene);
        // NotSame proves the reload built a new scene with a new Game_Manager instead of reusing
        // the old one.
        Assert.NotSame(game, Game_Manager.instance);
        Wait(1.2f);
        Game_Manager.instance.onMenuClick();
        // The loading panel shows at once, and about 0.6 seconds later the Store scene is active
        // with its level list.
        Assert.True(Shown("loading_panel"));
        Wait(0.6f);
        Assert.Equal("Store", Scene);
        Assert.True(Shown("Level_Panel"));
    }

    [Fact]
    public void Level_complete_pays_time_and_level_coins_unlocks_the_next_and_doubles_by_video()
    {
        // Completing Level3 must set the Level4 key to 1.
        Level("Level3", "Level3=1");
        Timer.timer_instance.minutes = 1;
        Timer.timer_instance.seconds = 25;
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Complete;
        Step();
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        // With 1:25 left, the time reward is 850 and the level reward 450, so cash goes from 0 to
        // 1300 in the frame where the status changes.
        Assert.Equal(1300, Cash);
        Assert.Contains("Camera: level complete rotation", Printed());
        // The complete dialog comes late: it is still hidden right after completion and shown
        // after 2.1 seconds.
        Assert.False(Shown("completeDialogue"));
        Wait(2.1f);
        Assert.True(Shown("completeDialogue"));
        Assert.Equal("850", Text("Time_Reward_Text"));
        Assert.Equal("450", Text("Level_Reward_Text"));
        Assert.Equal("1300", Text("Total_Reward_Text"));
        Assert.True(Shown("Reward2x_Buton"));
        Game_Manager.instance.Double_LevelReward();
        Assert.Equal("1700", Text("Time_Reward_Text"));
        Assert.Equal("900", Text("Level_Reward_Text"));
        // Doubling shows 1700 and 900, and cash goes from 1300 to 3900, so the doubled 2600 is
        // added on top of what was already paid; the 2x button must then hide.
        Assert.Equal(3900, Cash);
        Assert.False(Shown("Reward2x_Buton"));
    }

    [Fact]
    public void Level_failed_shows_the_dialog_and_an_ad_on_the_second_failure()
    {
        // Remove_ads=false stays a string, because the prefs loader stores a value as a number
        // only when it parses as one.
        Level("Level1", "Remove_ads=false total_cash=70");
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
        Step();
        Assert.True(Shown("failedDialogue"));
        Assert.Equal("70", Text("Coin_Counter_Failed"));
        Assert.DoesNotContain("Unity Ads video shown", Printed());
        Step(25);
        Assert.Equal(0, Time.timeScale);
        // The first failure plays no video and records fail_counter as 1; after restart and
        // reload, the second failure plays the Unity Ads video and resets the counter to 0.
        Assert.Equal(1, PlayerPrefs.GetInt("fail_counter"));
        Game_Manager.instance.onRestartClick();
        Game_Manager.instance.onReloadLevel();
        Wait(1.3f);
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
        Step();
        Assert.Contains("Unity Ads video shown", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("fail_counter"));
    }

    [Fact]
    public void Revive_for_coins_by_video_by_the_free_chance_and_the_declined_purchase()
    {
        Level("Level1", "total_cash=150");
        Game_Manager game = Game_Manager.instance;
        Game_Manager.isReviveChance = true;
        game.respawn_vehicle();
        Assert.True(Shown("respawnDialogue"));
        Assert.Equal(Game_Manager.GameStatus.Game_Revive, game.current_Status);
        Car.transform.position = new Vector3(5, 0, 30);
        game.Revive_From_Coins();
        // With 150 coins, reviving from coins costs 100, leaves 50, and moves the car from where
        // it was put back to the spawn point (0, 1, 0).
        Assert.Equal(50, Cash);
        Assert.False(Shown("respawnDialogue"));
        Assert.True(Shown("gamePlayDialogue"));
        Assert.Equal(new Vector3(0, 1, 0), Car.transform.position);
        // Between revive paths a pause and unpause by Escape, followed by a second of play, comes
        // before the next respawn.
        Escape_pauses();
        game.respawn_vehicle();
        game.watch_videoTo_Revice();
        Assert.False(Shown("respawnDialogue"));
        Assert.True(game.Disable_RespawnVideoButton.activeSelf);
        Escape_pauses();
        game.respawn_vehicle();
        game.Revive_chance();
        Assert.False(Shown("respawnDialogue"));
        // The free chance is used up here, so reset_chance must drop to 0.
        Assert.Equal(0, game.reset_chance);
        Escape_pauses();
        game.respawn_vehicle();
        game.Purchase_RespawnAllTime();
        // The stub store declines respawn_all_times, so the dialog stays up and isRespawnAllTime
        // stays unset, which GetString returns as its empty default.
        Assert.Contains("App store: payment for respawn_all_times declined", Printed());
        Assert.True(Shown("respawnDialogue"));
        Assert.Equal(string.Empty, PlayerPrefs.GetString("isRespawnAllTime"));
    }

    /// <summary>
    /// Opens and closes the pause dialog with Escape, checks that it showed in between, then lets
    /// one second of play pass.
    /// </summary>
    static void Escape_pauses()
    {
        Key(KeyCode.Escape);
        Step(25);
        Assert.True(Shown("pauseDialogue"));
        Key(KeyCode.Escape);
        Wait(1);
    }

    [Fact]
    public void Reposition_free_by_video_declined_purchase_and_giving_up()
    {
        Level("Level1");
        Game_Manager game = Game_Manager.instance;
        Car.transform.rotation = Quaternion.Euler(0, 90, 180);
        game.Reposition_Vehicle();
        Assert.Equal(new Vector3(0, 90, 0), Car.transform.rotation.eulerAngles);
        // The dialog is opened by hand before each choice so each path begins from a shown dialog.
        game.repositionDialogue.SetActive(true);
        game.watch_videoTo_Reposition();
        Assert.False(Shown("repositionDialogue"));
        Assert.True(Shown("gamePlayDialogue"));
        game.repositionDialogue.SetActive(true);
        game.Purchase_RepositionAllTime();
        Assert.Contains("App store: payment for reposition_all_times declined", Printed());
        Assert.True(Shown("repositionDialogue"));
        game.hide_RepositionDialogue();
        Step();
        // Giving up closes the dialog, and one frame later the failed dialog shows.
        Assert.False(Shown("repositionDialogue"));
        Assert.True(Shown("failedDialogue"));
    }

    [Fact]
    public void Timed_level_warns_alerts_at_zero_buys_30_seconds_and_revives_to_the_checkpoint_time()
    {
        Level("Level1", "sound=1 total_cash=500");
        Game_Manager game = Game_Manager.instance;
        Assert.True(game.isTimeBased);
        game.CheckPoint_Time();
        // The checkpoint's seconds are kept so the revive at the end can be compared against them.
        float checkpoint_seconds = Timer.timer_instance.seconds;
        Timer.timer_instance.minutes = 0;
        Timer.timer_instance.seconds = 12;
        Wait(2.5f);
        // 12 seconds minus 2.5 leaves 9.5, shown as 0:09, so the display drops the fraction.
        Assert.Equal("0:09", Text("timer_text"));
        string printed = Printed();
        Assert.Contains("Animation: Timer", printed);
        Assert.Contains("Sound: time_ticking (loop)", printed);
        Wait(10);
        Assert.True(Shown("timeAlertPanel"));
        // Ten more seconds run the clock out: the alert shows, the status is Halt, and the car's
        // Rigidbody is kinematic.
        Assert.Equal(Game_Manager.GameStatus.Halt, game.current_Status);
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        game.purchase_Time();
        // Buying time takes 100 of the 500 coins and starts a countdown from 3; it reads 1 after
        // 2.1 seconds and ends after one more second.
        Assert.Equal(400, Cash);
        Assert.False(Shown("timeDialogueInner"));
        Assert.Equal("3", Text("countDown_Gameplay_Text"));
        Wait(2.1f);
        Assert.Equal("1", Text("countDown_Gameplay_Text"));
        Wait(1);
        Assert.False(Shown("timeAlertPanel"));
        Assert.Equal(Game_Manager.GameStatus.Game_Play, game.current_Status);
        // The 30 bought seconds read 0:29 once play is back.
        Assert.Equal("0:29", Text("timer_text"));
        Game_Manager.isReviveChance = true;
        game.respawn_vehicle();
        game.Revive_chance();
        // Reviving by the free chance restores the checkpoint time: one minute plus the seconds
        // read earlier.
        Assert.Equal(1, Timer.timer_instance.minutes);
        Assert.Equal(checkpoint_seconds, Timer.timer_instance.seconds);
    }

    [Fact]
    public void Timed_level_alert_by_video_or_closed_as_a_failure()
    {
        Level("Level1");
        Game_Manager game = Game_Manager.instance;
        Timer.timer_instance.minutes = 0;
        Timer.timer_instance.seconds = 0.1f;
        // Ten frames must be enough for the last tenth of a second to run out and open the alert.
        Step(10);
        Assert.True(Shown("timeAlertPanel"));
        game.watch_videoTo_RewardTime();
        Assert.Equal(30, Timer.timer_instance.seconds);
        // The video reward sets the seconds to 30 and dims its button.
        Assert.True(game.Disable_TimeVideoButton.activeSelf);
        Wait(3.1f);
        Timer.timer_instance.seconds = 0.1f;
        Step(10);
        // After the countdown the clock is run out again and the alert is closed with false, which
        // must lead to the failed dialog one frame later.
        game.TimeDialogueInner(false);
        Step();
        Assert.True(Shown("failedDialogue"));
    }

    [Fact]
    public void Nos_panel_for_coins_or_video_and_the_boost_bar()
    {
        Level("Level1", "total_cash=100");
        Game_Manager game = Game_Manager.instance;
        RCC_CarControllerV3 rcc = Car.GetComponent<RCC_CarControllerV3>();
        game.boost_fill_amount(35);
        // A boost of 35 gives a fill of 0.35, so the bar reads the boost out of 100.
        Assert.Equal(0.35f, Image("nosImage").fillAmount);
        game.NosPanel_Staus(true);
        Assert.True(Shown("NosPanel"));
        // While the nitro panel is open, the car is held still by a kinematic Rigidbody; buying
        // releases it.
        Assert.True(Car.GetComponent<Rigidbody>().isKinematic);
        game.Purchase_Nos();
        // The purchase takes all 100 coins and fills NoS to 100 and the bar to 1.
        Assert.Equal(0, Cash);
        Assert.False(Shown("NosPanel"));
        Assert.Equal(100, rcc.NoS);
        Assert.Equal(1, Image("nosImage").fillAmount);
        Assert.False(Car.GetComponent<Rigidbody>().isKinematic);
        // NoS is emptied by hand so the video path starts from an empty tank.
        rcc.NoS = 0;
        game.NosPanel_Staus(true);
        game.watch_videoTo_RewardNos();
        Assert.False(Shown("NosPanel"));
        Assert.Equal(100, rcc.NoS);
        Assert.True(game.Disable_NosVideoButton.activeSelf);
    }

    [Fact]
    public void Car_control_and_camera_switch()
    {
        Level("Level1");
        Game_Manager game = Game_Manager.instance;
        game.Switch_Car_Control();
        Assert.Equal("gyro", Image("control_switch_Button").sprite.name);
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        game.Switch_Car_Control();
        Assert.Equal("steering_wheel", Image("control_switch_Button").sprite.name);
        // Control modes go from touch to gyro to steering_wheel; Current_control_Number must be -1
        // after the second switch.
        Assert.Equal(-1, Store_Manager.Current_control_Number);
        game.CheckCarStatus_onNext();
        Wait(1.9f);
        Assert.Equal("Level2", Scene);
        // The steering wheel choice carries over into Level2, and the next switch goes back to
        // touch.
        Assert.Equal("steering_wheel", Image("control_switch_Button").sprite.name);
        game = Game_Manager.instance;
        game.Switch_Car_Control();
        Assert.Equal("touch", Image("control_switch_Button").sprite.name);
        game.switch_Camera();
        // One camera switch sets camera_mode to 1.
        Assert.Equal(1, Car.GetComponent<RCC_CameraConfig>().camera_mode);
    }

    [Fact]
    public void Next_level_warns_for_a_weak_car_and_the_store_then_loads_it_straight_away()
    {
        Level("Level4", "Level4=1 total_cash=5000");
        Game_Manager.instance.CheckCarStatus_onNext();
        Step();
        Assert.True(Shown("WarningForCars"));
        // With a weak car, Next only shows a warning, and the scene stays Level4.
        Assert.Equal("Level4", Scene);
        Game_Manager.instance.GoToStore_FromWaringDialogue();
        Wait(0.6f);
        Assert.Equal("Store", Scene);
        Assert.True(Shown("Store_Panel"));
        Store_Manager.st_manager.next_button();
        Store_Manager.st_manager.purchase_car();
        Store_Manager.st_manager.Start_level();
        Assert.True(Shown("loading_panel"));
        Wait(3.1f);
        Assert.Equal("Level5", Scene);
        // In the store the next car is chosen and bought with the 5000 coins, and Start_level
        // loads Level5, at build index 7, behind a loading panel.
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Wait(1.2f);
        Game_Manager.instance.CheckCarStatus_onNext();
        Wait(0.6f);
        // With the new car, Next reaches Level6 in 0.6 seconds without any warning.
        Assert.Equal("Level6", Scene);
    }

    [Fact]
    public void Progress_bar_checkpoint_colours_coin_particles_and_counters()
    {
        Level("Level1");
        Game_Manager game = Game_Manager.instance;
        game.Update_ProgressBar(1);
        Step();
        float rising = game.Progress_Slider.value;
        Assert.InRange(rising, 0.01f, 0.99f);
        Wait(1);
        // The slider moves gradually instead of jumping: one frame after the update it is between
        // 0.01 and 0.99, and a second later it sits at about 1.
        Assert.InRange(game.Progress_Slider.value, 1, 1.05f);
        game.ProgressBar_CheckPointColors(1);
        // Color has no Equals override, so these asserts compare its fields exactly: checkpoint 1
        // turns green and checkpoint 0 stays white.
        Assert.Equal(Color.green, Image("CheckPoints1").color);
        Assert.Equal(Color.white, Image("CheckPoints0").color);
        game.Show_CoinParticles(new Vector3(1, 2, 3));
        Assert.Contains("Particles: coinsParticles(Clone) at (1, 2, 3)", Printed());
        game.Update_Coins(50);
        Assert.Equal(50, Cash);
        Assert.Equal("50", Text("Coin_Counter"));
        // Adding 50 coins to an empty purse saves total_cash, updates the counter, and plays the
        // coin animation.
        Assert.Contains("Animation: CoinAnimation", Printed());
    }
}
