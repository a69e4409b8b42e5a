/*
 * Checks the behaviour that runs across scenes: ads tied to the saved Remove_ads value, sound
 * effects gated by the saved sound setting, and objects that turn or bob over time. Each test
 * starts a scene or level with saved values given as text, calls the game's singletons directly,
 * advances time with Wait or Step, and asserts on printed text or on transform and AudioSource
 * state.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs that run through every scene: ads, sound effects, camera and turning objects.
/// </summary>
public class Throughout_Tests : Game_Test
{
    [Fact]
    public void Ads_show_only_where_remove_ads_is_saved_false()
    {
        Start("Remove_ads=false");
        Menu_Manager.instance.setting();
        Wait(0.3f);
        // The banner shows only once the settings panel has had 0.3 seconds, and closing settings
        // must hide it again.
        Assert.Contains("AdMob banner shown: banner TopRight", Printed());
        Menu_Manager.instance.back_SettingToMenu();
        Wait(0.3f);
        Assert.Contains("AdMob banner hidden: banner TopRight", Printed());
        Level("Level1", "Remove_ads=false fail_counter=1");
        Game_Manager.instance.onPauseClick();
        Assert.Contains("AdMob banner shown: medium rectangle BottomRight", Printed());
        Game_Manager.instance.onResumeClick();
        // Failure is forced by writing the status directly, and the Step lets the game react in a
        // frame, which must show the video.
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
        Step();
        Assert.Contains("Unity Ads video shown", Printed());

        // This repeats the same path with ads removed, so no banner or video message may appear in
        // the printed text.
        Start("Remove_ads=true");
        Menu_Manager.instance.setting();
        Wait(0.3f);
        Level("Level1", "Remove_ads=true fail_counter=1");
        Game_Manager.instance.onPauseClick();
        Game_Manager.instance.onResumeClick();
        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
        Step();
        string printed = Printed();
        Assert.DoesNotContain("banner shown", printed);
        Assert.DoesNotContain("video shown", printed);
    }

    [Fact]
    public void Sound_effects_play_with_sound_on_only()
    {
        Level("Level1", "sound=1");
        PlaySound sound = PlaySound.instance;
        Printed();
        sound.PlayButtonSound();
        sound.PlayCheckPointSound();
        sound.PlayCoinCollectionSound();
        sound.PlayWhooshSound();
        sound.PlayWrongWaySound();
        sound.PlayStatAnimationSound();
        sound.PlayNosPicUpSound();
        sound.Create_TimeTicking_AudioSource();
        AudioSource first_ticking = GameObject.Find("TimeTicking").GetComponent<AudioSource>();
        sound.Create_TimeTicking_AudioSource();
        // Unity's overloaded == reports a destroyed component as null, so the second create call
        // must destroy the first ticking source rather than add another.
        Assert.True(first_ticking == null);
        string printed = Printed();
        foreach (string clip in new[] { "button_click", "checkpoint", "coin", "whoosh", "wrong_way", "stat", "nos_pickup", "time_ticking" })
            Assert.Contains("Sound: " + clip, printed);
        AudioSource ticking = GameObject.Find("TimeTicking").GetComponent<AudioSource>();
        sound.PauseTimeTickingSound();
        // Pausing mutes the ticking by setting its volume to 0 without stopping it, and only
        // StopTimeTickingSound ends playback.
        Assert.Equal(0, ticking.volume);
        sound.UnPauseTimeTickingSound();
        Assert.Equal(1, ticking.volume);
        sound.StopTimeTickingSound();
        Assert.False(ticking.isPlaying);
        AudioSource boost = sound.GetComponent<AudioSource>();
        sound.play_boost_sound();
        Assert.Equal(1, boost.volume);
        sound.off_boost_sound();
        Assert.Equal(0, boost.volume);
        // The setting changes after the level has loaded, so each play call must read the saved
        // value again.
        PlayerPrefs.SetInt("sound", 0);
        sound.PlayCoinCollectionSound();
        sound.PlayWhooshSound();
        Assert.DoesNotContain("Sound:", Printed());
    }

    [Fact]
    public void Camera_follows_the_car_and_objects_turn_or_bob()
    {
        Start();
        Transform camera = GameObject.Find("Main Camera").transform;
        Wait(1);
        Assert.Equal(30, GameObject.Find("showroom_car").transform.rotation.eulerAngles.y, 0);
        Assert.InRange(camera.position.x, 8.5f, 8.9f);
        Assert.InRange(camera.position.y, 4.8f, 5f);
        Level("Level1");
        Transform coin = GameObject.Find("coin").transform;
        Transform pickup = GameObject.Find("nos_pickup").transform;
        float turned = coin.rotation.eulerAngles.y, height = pickup.position.y;
        Wait(0.2f);
        // For example, 18 degrees in 0.2 seconds is a turn rate of 90 degrees per second.
        Assert.Equal(turned + 18, coin.rotation.eulerAngles.y, 0);
        Assert.NotEqual(height, pickup.position.y);
        Assert.InRange(pickup.position.y, 1, 1.5f);
    }
}
