/*
 * Builds each scene's object tree in code and registers the builders with Engine_Host under their
 * build indices. Small helpers such as Make, Label, Picture, Several, Clip and Choice create named
 * objects under a parent with a chosen active state. Each Build method then creates the scene's
 * managers and fills their public fields with those objects, so that show and call can address
 * everything by name. All nineteen level indices share Build_Level, so every level has the same
 * layout.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as the editor would hold them, built in code: Menu (build index 0), Store (1)
/// and Level1 to Level19 (LevelN at N + 2; index 2 holds no scene). Managers sit on objects named
/// after their class, every other object is named after the field it fills; blank placeholders
/// stand for art and sound clips.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine_Host.Register_Scene(0, "Menu", Build_Menu);
        Engine_Host.Register_Scene(1, "Store", Build_Store);
        // Level n registers at index n + 2, so Level1 sits at 3 and Level19 at 21.
        for (int n = 1; n <= 19; n++)
            Engine_Host.Register_Scene(n + 2, "Level" + n, Build_Level);
    }

    /// <summary>
    /// The parent test uses Unity's object-to-bool conversion, and a missing parent leaves the
    /// object at the root. SetActive runs after parenting, so every object keeps its own flag; a
    /// child made active under an inactive parent still stays hidden.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent)
            go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent)
    {
        return Make(name, parent).AddComponent<Image>();
    }

    static GameObject[] Several(string name, int count, GameObject parent, bool active)
    {
        GameObject[] made = new GameObject[count];
        // Names get an index suffix counting from 0. For example, Several("_levels", 19, ...)
        // makes _levels0 to _levels18, and those names are what show prints and call addresses.
        for (int i = 0; i < count; i++)
            made[i] = Make(name + i, parent, active);
        return made;
    }

    static AudioClip Clip(string name)
    {
        // The clip carries only a name, which is all that show prints for a playing or paused
        // source.
        return new AudioClip { name = name };
    }

    static Dropdown Choice(string name, GameObject parent, params string[] options)
    {
        Dropdown dropdown = Make(name, parent).AddComponent<Dropdown>();
        // The caption starts as the first option, matching a dropdown value of 0. At least one
        // option is required, since options[0] is read.
        dropdown.captionText = Label("captionText", dropdown.gameObject, options[0]);
        foreach (string option in options)
            dropdown.options.Add(new Dropdown.OptionData(option));
        return dropdown;
    }

    static Camera Build_Camera(string name)
    {
        return Make(name).AddComponent<Camera>();
    }

    static void Build_PlaySound(Camera camera, string music)
    {
        GameObject go = Make("PlaySound");
        PlaySound sound = go.AddComponent<PlaySound>();
        // The boost source sits on the PlaySound object itself and loops at volume 0, so it stays
        // silent until something raises its volume.
        AudioSource boost = go.AddComponent<AudioSource>();
        boost.clip = Clip("boost");
        boost.loop = true;
        boost.volume = 0;
        // The background music goes on a child named after the field it fills and loops.
        AudioSource background = Make("awakeAudioSources", go).AddComponent<AudioSource>();
        background.clip = Clip(music);
        background.loop = true;
        // Each scene passes its own camera, so the listener differs from scene to scene.
        sound.audio_listner_camera = camera;
        sound.awakeAudioSources = new[] { background };
        sound.awakeSoundSources = new[] { boost };
        // Each sound field gets a clip named after the sound, so show output reveals which sound
        // is on a source.
        sound.buttonClickSound = Clip("button_click");
        sound.checkPointSound = Clip("checkpoint");
        sound.coinCollectingSound = Clip("coin");
        sound.timeTickingSound = Clip("time_ticking");
        sound.buttonWhooshSound = Clip("whoosh");
        sound.buttonWrongWaySound = Clip("wrong_way");
        sound.buttonStatAnimationSound = Clip("stat");
        sound.buttonNosPickUpSound = Clip("nos_pickup");
    }

    /// <summary>
    /// The objects kept across scenes; a second copy destroys itself when the menu loads again.
    /// </summary>
    static void Build_Kept()
    {
        // AdsManager and UnityAdsManager share one object, and the ad ids are set on the latter.
        GameObject ads = Make("AdsManager");
        ads.AddComponent<AdsManager>();
        UnityAdsManager unity = ads.AddComponent<UnityAdsManager>();
        unity.unity_id = "unity-game-id";
        unity.admob_banner_id = "admob-banner-id";
        unity.admob_largeBanner_id = "admob-large-banner-id";
        unity.admob_interstitial_id = "admob-interstitial-id";
        unity.admob_rewarded_id = "admob-rewarded-id";
        // data_utility and Purchaser each get their own root object.
        Make("data_utility").AddComponent<data_utility>();
        Make("Purchaser").AddComponent<Purchaser>();
    }

    static void Build_Menu()
    {
        Build_Kept();
        // The showroom car sits 10 units along z. Its rotate_ is set to the rotate status with a y
        // of 30.
        GameObject car = Make("showroom_car");
        car.transform.position = new Vector3(0, 0, 10);
        rotate_ turn = car.AddComponent<rotate_>();
        turn.obj_status = rotate_.status.rotate;
        turn.y = 30;
        Camera camera = Build_Camera("Main Camera");
        // The menu camera follows the showroom car.
        camera.gameObject.AddComponent<SmoothCamera2D>().target = car.transform;
        Build_PlaySound(camera, "menu_music");

        GameObject go = Make("Menu_Manager");
        Menu_Manager menu = go.AddComponent<Menu_Manager>();
        // The localisation component sits on a child of the manager, and Menu_Manager holds that
        // child's object rather than the component.
        getLocaliseText texts = Make("getLocaliseText_obj", go).AddComponent<getLocaliseText>();
        menu.getLocaliseText_obj = texts.gameObject;
        // The main menu and its labels start active; the labels start empty.
        menu.menu = Make("menu", go);
        texts.Play_Text = Label("Play_Text", menu.menu);
        texts.setting_Text = Label("setting_Text", menu.menu);
        texts.share_Text = Label("share_Text", menu.menu);
        texts.moreGame_Text = Label("moreGame_Text", menu.menu);
        menu.remove_Ads_obj = Make("remove_Ads_obj", menu.menu);
        texts.removeAds_Text = Label("removeAds_Text", menu.remove_Ads_obj);
        texts.quit_Text = Label("quit_Text", menu.menu);
        // The quit and setting dialogues start hidden, but their children are active, so they
        // appear as soon as the dialogue is activated.
        menu.quitDialogue = Make("quitDialogue", go, false);
        texts.doYouWant_Text = Label("doYouWant_Text", menu.quitDialogue);

        menu.settingDialogue = Make("settingDialogue", go, false);
        texts.setting_Text1 = Label("setting_Text1", menu.settingDialogue);
        menu.controlImage = Make("controlImage", menu.settingDialogue);
        texts.controller_Text1 = Label("controller_Text1", menu.controlImage);
        // There are three control selectors, control_selectors0 to control_selectors2, all
        // starting hidden.
        menu.control_selectors = Several("control_selectors", 3, menu.controlImage, false);
        // SoundImage starts hidden while its four on and off toggles are active.
        menu.SoundImage = Make("SoundImage", menu.settingDialogue, false);
        menu.soundOn = Make("soundOn", menu.SoundImage);
        menu.soundOff = Make("soundOff", menu.SoundImage);
        menu.musicOn = Make("musicOn", menu.SoundImage);
        menu.musicOff = Make("musicOff", menu.SoundImage);
        texts.graphicsQuality_Text = Label("graphicsQuality_Text", menu.settingDialogue);
        menu.quality_dropdown = Choice("quality_dropdown", menu.settingDialogue, "Low", "Simple", "Medium", "Good", "High", "Fantastic");
        texts.language_Text = Label("language_Text", menu.settingDialogue);
        // The language options are, by value, 0 English, 1 Arabic, 2 French, 3 Chinese, 4
        // Portuguese and 5 Spanish.
        menu.language_dropdown = Choice("language_dropdown", menu.settingDialogue, "English", "Arabic", "French", "Chinese", "Portuguese", "Spanish");

        // The loading panel and the more-games panel start hidden.
        menu.loading_panel = Make("loading_panel", go, false);
        menu.Our_MoreGamesPanel = Make("Our_MoreGamesPanel", go, false);
    }

    static void Build_Store()
    {
        // The store camera serves only as the audio listener for PlaySound.
        Build_PlaySound(Build_Camera("Main Camera"), "store_music");

        GameObject go = Make("Store_Manager");
        Store_Manager store = go.AddComponent<Store_Manager>();
        // CarPosition is a root object placed 5 units along z.
        store.CarPosition = Make("CarPosition").transform;
        store.CarPosition.position = new Vector3(0, 0, 5);
        // Ten vehicles, all_vehicles0 to all_vehicles9, start as inactive root objects.
        store.all_vehicles = Several("all_vehicles", 10, null, false);
        // Nine prices are set, rising from 2000 to 30000.
        store.yellowCar_price = 2000;
        store.greenCar_price = 4000;
        store.blueCar_price = 6000;
        store.hammerGrey_price = 9000;
        store.hammerGreen_price = 12000;
        store.goldenCar_price = 15000;
        store.whiteCar_price = 20000;
        store.RedCarNew_price = 25000;
        store.BlueCarNew_price = 30000;

        // Store_Panel starts active, so it is the view shown when the store loads.
        store.Store_Panel = Make("Store_Panel", go);
        store.total_cash = Label("total_cash", store.Store_Panel);
        store.next = Make("next", store.Store_Panel);
        store.previous = Make("previous", store.Store_Panel);
        store.buy = Make("buy", store.Store_Panel);
        store.start = Make("start", store.Store_Panel);
        // The price label sits inside its own price_tag object.
        store.vehicle_price = Label("vehicle_price", Make("price_tag", store.Store_Panel));
        store.steer_Image = Picture("steer_Image", store.Store_Panel);
        store.brake_Image = Picture("brake_Image", store.Store_Panel);
        store.engine_Image = Picture("engine_Image", store.Store_Panel);

        // The bundle panel starts hidden, and its four lock overlays start hidden inside it.
        store.Bundle_Panel = Make("Bundle_Panel", go, false);
        store.total_cash2_BundlePanel = Label("total_cash2_BundlePanel", store.Bundle_Panel);
        store.loading_text_1 = Label("loading_text_1", store.Bundle_Panel);
        store.loading_text_2 = Label("loading_text_2", store.Bundle_Panel);
        store.Disable_VideoButton = Make("Disable_VideoButton", store.Bundle_Panel, false);
        store.Disable_ShareButton = Make("Disable_ShareButton", store.Bundle_Panel, false);
        store.Disable_RemoveAds = Make("Disable_RemoveAds", store.Bundle_Panel, false);
        store.Disable_Bundle3 = Make("Disable_Bundle3", store.Bundle_Panel, false);
        // The timer scripts sit on separate active objects under the manager. Unity does not
        // update components on inactive objects, so these timers keep running while Bundle_Panel
        // is hidden.
        store.Disable_VideoButtonScript = Make("Disable_VideoButtonScript", go);
        Timer_Bundle video_timer = store.Disable_VideoButtonScript.AddComponent<Timer_Bundle>();
        // Each countdown label lives inside the overlay it belongs to, so it is hidden whenever
        // that overlay is.
        video_timer.timer_text = Label("timer_text", store.Disable_VideoButton);
        video_timer.lock_overlays = new[] { store.Disable_VideoButton };
        store.Disable_ShareButtonScript = Make("Disable_ShareButtonScript", go);
        Timer_ShareApp share_timer = store.Disable_ShareButtonScript.AddComponent<Timer_ShareApp>();
        share_timer.timer_text = Label("timer_text", store.Disable_ShareButton);
        share_timer.lock_overlays = new[] { store.Disable_ShareButton };

        store.loading_panel = Make("loading_panel", go, false);
        store.control_Selection_panel = Make("control_Selection_panel", go, false);
        store.control_selectors = Several("control_selectors", 3, store.control_Selection_panel, false);
        store.Camera_Panel = Make("Camera_Panel", go, false);
        store.WarningCarMessage = Make("WarningCarMessage", go, false);
        store.Loading_Server = Make("Loading_Server", go, false);
        // ConnectingServer sits on Loading_Server with three images, Loading_Images0 to
        // Loading_Images2, that start hidden.
        store.Loading_Server.AddComponent<ConnectingServer>().Loading_Images = Several("Loading_Images", 3, store.Loading_Server, false);
        store.Level_Panel = Make("Level_Panel", go, false);
        store.total_cash3_LevelPanel = Label("total_cash3_LevelPanel", store.Level_Panel);

        // Level_Screen sits on its own root object rather than under Store_Manager.
        Level_Screen levels = Make("Level_Screen").AddComponent<Level_Screen>();
        // The nineteen level buttons are active but sit under the inactive Level_Panel. Each one
        // gets an active lock child, locked_level0 to locked_level18.
        levels._levels = Several("_levels", 19, store.Level_Panel, true);
        levels.locked_level = new GameObject[19];
        for (int i = 0; i < 19; i++)
            levels.locked_level[i] = Make("locked_level" + i, levels._levels[i]);
        // Level_Screen receives the same panel objects as Store_Manager, so both managers switch
        // the same objects on and off.
        levels.loadingPanel = store.loading_panel;
        levels.Store_Panel = store.Store_Panel;
        levels.Levels_Panel = store.Level_Panel;
        levels.WarningForCars = store.WarningCarMessage;
        levels.more_levels_text = Make("more_levels_text", store.Level_Panel, false);
        levels.level_scrollbar = Make("level_scrollbar", store.Level_Panel).AddComponent<Scrollbar>();

        // The store's text component gets its own child of the manager, and its labels go into the
        // level panel and the control selection panel.
        getLocaliseText texts = Make("getLocaliseText", go).AddComponent<getLocaliseText>();
        texts.levelselection_Text = Label("levelselection_Text", store.Level_Panel);
        texts.morelevelsare_Text = Label("morelevelsare_Text", levels.more_levels_text);
        texts.setting_Text2 = Label("setting_Text2", store.control_Selection_panel);
        texts.controller_Text2 = Label("controller_Text2", store.control_Selection_panel);
    }

    static void Build_Level()
    {
        // The level camera carries both RCC_Camera and a Camera, and the Camera also serves as the
        // audio listener.
        GameObject camera = Make("RCCCamera");
        camera.AddComponent<RCC_Camera>();
        Build_PlaySound(camera.AddComponent<Camera>(), "level_music");
        // StartCheckPoint and startPoint are both placed at (0, 1, 0).
        Make("StartCheckPoint").transform.position = new Vector3(0, 1, 0);

        GameObject go = Make("Game_Manager");
        Game_Manager game = go.AddComponent<Game_Manager>();
        game.startPoint = Make("startPoint", go).transform;
        game.startPoint.position = new Vector3(0, 1, 0);
        // The prefabs holder starts inactive, so the ten vehicles and the coin particles under it
        // stay hidden.
        GameObject prefabs = Make("prefabs", go, false);
        game.all_vehicles = Several("all_vehicles", 10, prefabs, false);
        foreach (GameObject car in game.all_vehicles)
        {
            // Every vehicle is tagged Player and gets a car controller, a Rigidbody and a camera
            // config.
            car.tag = "Player";
            car.AddComponent<RCC_CarControllerV3>();
            car.AddComponent<Rigidbody>();
            car.AddComponent<RCC_CameraConfig>();
        }
        game.coinsParticles = Make("coinsParticles", prefabs);
        game.coinsParticles.AddComponent<ParticleSystem>();

        // Only the gameplay dialogue starts active; every other dialogue of the level starts
        // hidden.
        game.gamePlayDialogue = Make("gamePlayDialogue", go);
        game.Coin_Counter = Label("Coin_Counter", game.gamePlayDialogue);
        game.CoinAnimation = Make("CoinAnimation", game.gamePlayDialogue).AddComponent<Animation>();
        game.control_switch_Button = Picture("control_switch_Button", game.gamePlayDialogue);
        // The control switch sprites are, by index, 0 touch, 1 gyro and 2 steering_wheel.
        game.control_switch_sprites = new[] { new Sprite { name = "touch" }, new Sprite { name = "gyro" }, new Sprite { name = "steering_wheel" } };
        game.Progress_Slider = Make("Progress_Slider", game.gamePlayDialogue).AddComponent<Slider>();
        // Three checkpoint images are created, CheckPoints0 to CheckPoints2.
        game.CheckPoints = new Image[3];
        for (int i = 0; i < 3; i++)
            game.CheckPoints[i] = Picture("CheckPoints" + i, game.gamePlayDialogue);
        game.nosImage = Picture("nosImage", game.gamePlayDialogue);
        game.RepositionButton = Make("RepositionButton", game.gamePlayDialogue);
        GameObject clock = Make("Timer", game.gamePlayDialogue);
        // With minutes at 2 and seconds left at 0, Timer shows "2:00" from Start and marks the
        // level as timed. It counts down only while Game_Manager.isCount_Down is set.
        Timer timer = clock.AddComponent<Timer>();
        timer.minutes = 2;
        timer.timer_text = Label("timer_text", clock);
        // The warning animation sits on the timer object itself, so show reports "animating" on
        // Timer.
        timer.warning_animation = clock.AddComponent<Animation>();
        game.ShowingGamePlay_Panel = Make("ShowingGamePlay_Panel", go, false);

        game.pauseDialogue = Make("pauseDialogue", go, false);
        game.Coin_Counter_Pause = Label("Coin_Counter_Pause", game.pauseDialogue);
        game.completeDialogue = Make("completeDialogue", go, false);
        game.Coin_Counter_Complete = Label("Coin_Counter_Complete", game.completeDialogue);
        game.Time_Reward_Text = Label("Time_Reward_Text", game.completeDialogue);
        game.Level_Reward_Text = Label("Level_Reward_Text", game.completeDialogue);
        game.Total_Reward_Text = Label("Total_Reward_Text", game.completeDialogue);
        // The double-reward button starts hidden inside the complete dialogue.
        game.Reward2x_Buton = Make("Reward2x_Buton", game.completeDialogue, false);
        game.failedDialogue = Make("failedDialogue", go, false);
        game.Coin_Counter_Failed = Label("Coin_Counter_Failed", game.failedDialogue);

        // The respawn dialogue starts hidden while its buttons inside it are active, apart from
        // the hidden video-button overlay.
        game.respawnDialogue = Make("respawnDialogue", go, false);
        game.Coin_Counter_Respawn = Label("Coin_Counter_Respawn", game.respawnDialogue);
        game.loading_text = Label("loading_text", game.respawnDialogue);
        game.respawn_Button = Make("respawn_Button", game.respawnDialogue);
        game.respawnAllTime_Button = Make("respawnAllTime_Button", game.respawnDialogue);
        game.watchVideo_Button = Make("watchVideo_Button", game.respawnDialogue);
        game.Disable_RespawnVideoButton = Make("Disable_RespawnVideoButton", game.respawnDialogue, false);
        game.repositionDialogue = Make("repositionDialogue", go, false);
        game.Coin_Counter_Reposition = Label("Coin_Counter_Reposition", game.repositionDialogue);
        game.loading_text_repo = Label("loading_text_repo", game.repositionDialogue);

        // The time alert panel starts hidden; Timer opens it through activate_timeAlertPanel when
        // time reaches zero.
        game.timeAlertPanel = Make("timeAlertPanel", go, false);
        game.timeDialogueInner = Make("timeDialogueInner", game.timeAlertPanel);
        game.coin_Counter_TimeDialogue = Label("coin_Counter_TimeDialogue", game.timeDialogueInner);
        game.loading_text_TimeVideo = Label("loading_text_TimeVideo", game.timeDialogueInner);
        game.Disable_TimeVideoButton = Make("Disable_TimeVideoButton", game.timeDialogueInner, false);
        game.countDown_Gameplay_Text = Label("countDown_Gameplay_Text", game.timeAlertPanel);
        game.NosPanel = Make("NosPanel", go, false);
        game.coin_Counter_Nos = Label("coin_Counter_Nos", game.NosPanel);
        game.loading_text_NosVideo = Label("loading_text_NosVideo", game.NosPanel);
        game.Disable_NosVideoButton = Make("Disable_NosVideoButton", game.NosPanel, false);
        game.Disable_RespawnVideoButtonScript = Make("Disable_RespawnVideoButtonScript", go);
        // A single Timer_Bundle on its own active object covers three overlays: the respawn, nos
        // and time video buttons. Its label sits in the respawn overlay.
        Timer_Bundle video_timer = game.Disable_RespawnVideoButtonScript.AddComponent<Timer_Bundle>();
        video_timer.timer_text = Label("timer_text", game.Disable_RespawnVideoButton);
        video_timer.lock_overlays = new[] { game.Disable_RespawnVideoButton, game.Disable_NosVideoButton, game.Disable_TimeVideoButton };

        game.rateUs_Panel = Make("rateUs_Panel", go, false);
        game.WarningForCars = Make("WarningForCars", go, false);
        game.TakeRisk_Button = Make("TakeRisk_Button", game.WarningForCars);
        game.loading_panel = Make("loading_panel", go, false);
        game.LevelCompleteCamera = Make("LevelCompleteCamera", go, false);

        // The coin sits 20 units along z with rotate_ in the rotate status and a y of 90.
        GameObject coin = Make("coin");
        coin.transform.position = new Vector3(0, 1, 20);
        rotate_ turn = coin.AddComponent<rotate_>();
        turn.obj_status = rotate_.status.rotate;
        turn.y = 90;
        // The nos pickup sits 40 units along z with rotate_ in the move status, a center_val of 1
        // and a ping_pong_val of 0.5.
        GameObject pickup = Make("nos_pickup");
        pickup.transform.position = new Vector3(0, 1, 40);
        rotate_ bob = pickup.AddComponent<rotate_>();
        bob.obj_status = rotate_.status.move;
        bob.center_val = 1;
        bob.ping_pong_val = 0.5f;
    }
}
