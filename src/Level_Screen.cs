/*
 * Runs the level-select screen. It hides lock overlays for levels whose saved flag is 1, checks
 * each tapped level against the current vehicle number, then shows a loading panel and loads the
 * scene after a short delay. At most one interstitial is scheduled per run. Unlock state lives in
 * PlayerPrefs keys "Level1" to "Level19" with value 1: Start seeds Level1, and get_unlocked_levels
 * runs 0.1 s later. current_Level holds the last unlocked level that was tapped, and start_level
 * loads that name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level_Screen : MonoBehaviour {


    /// <summary>
    /// Set in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static Level_Screen instance;

    public GameObject[] _levels;
    public GameObject[] locked_level;
    public GameObject loadingPanel;

    public GameObject Store_Panel;
    public GameObject Levels_Panel;

    public GameObject more_levels_text;
    public GameObject WarningForCars;

    public Scrollbar level_scrollbar;

    string current_Level = string.Empty;
    /// <summary>
    /// Static, so it keeps its value across scene loads within one run, and only the first accepted
    /// level tap schedules an interstitial.
    /// </summary>
    public static bool ShowAdOnce = true;

    void Start () {

        instance = this;

        // A missing key never equals "true", so this branch runs only after a purchase has stored
        // the flag.
        if (PlayerPrefs.GetString ("isPurchasedAllLevels").Equals ("true")) {
            PurchasedSucceed_AllLevels ();
        }

        if (!PlayerPrefs.HasKey ("Level1")) {
            PlayerPrefs.SetInt ("Level1", 1);
        }


        // Runs after Level1 is seeded above, so level 1's overlay is hidden even on first launch.
        Invoke ("get_unlocked_levels", 0.1f);
    }

    void get_unlocked_levels () {

        // Key i maps to overlay i-1; for example, Level3 equal to 1 hides locked_level[2].
        // Overlays are only ever hidden here, never shown again.
        for (int i = 1; i <= locked_level.Length; i++) {

            if (PlayerPrefs.GetInt ("Level" + i.ToString ()).Equals (1)) {

                locked_level[i - 1].SetActive (false);

            }

        }

    }

    void hide_text () {

        if (more_levels_text) {

            more_levels_text.SetActive (false);

        }

    }

    public void Load_level (string level_name) {

        // A missing key or any value other than 1 means locked, so a tap on a locked level does
        // nothing at all.
        if (PlayerPrefs.GetInt (level_name) != 1) {
            return;
        }

        // Stored before the vehicle check, so a level that the warning blocks is still the one
        // start_level would load.
        current_Level = level_name;


        // Each tier shows the warning and stops for its listed vehicle numbers: Level5-7 stop on
        // 0, Level8-10 on 0-1, Level11-13 on 0-2, Level14-15 on 0-3 and Level16-17 on 0-4. For
        // example, vehicle 2 loads Level10 but gets the warning on Level11.
        switch (level_name) {
            case "Level5":
            case "Level6":
            case "Level7":

                if (Store_Manager.current_vehicle_no.Equals (0)) {

                    if (WarningForCars) {
                        WarningForCars.SetActive(true);
                    }

                    return;

                }

                break;

            case "Level8":
            case "Level9":
            case "Level10":

                if (Store_Manager.current_vehicle_no.Equals (0) || Store_Manager.current_vehicle_no.Equals (1)) {

                    if (WarningForCars) {
                        WarningForCars.SetActive(true);
                    }

                    return;

                }

                break;

            case "Level11":
            case "Level12":
            case "Level13":

                if (Store_Manager.current_vehicle_no.Equals (0) || Store_Manager.current_vehicle_no.Equals (1) || Store_Manager.current_vehicle_no.Equals(2)) {

                    if (WarningForCars) {
                        WarningForCars.SetActive(true);
                    }

                    return;

                }

                break;

            case "Level14":
            case "Level15":

                if (Store_Manager.current_vehicle_no.Equals (0) || Store_Manager.current_vehicle_no.Equals (1) || Store_Manager.current_vehicle_no.Equals (2) || Store_Manager.current_vehicle_no.Equals (3) ) {

                    if (WarningForCars) {
                        WarningForCars.SetActive(true);
                    }

                    return;

                }

                break;

            case "Level16":
            case "Level17":

                if (Store_Manager.current_vehicle_no.Equals (0) || Store_Manager.current_vehicle_no.Equals (1) || Store_Manager.current_vehicle_no.Equals (2) || Store_Manager.current_vehicle_no.Equals (3) || Store_Manager.current_vehicle_no.Equals (4)) {

                    if (WarningForCars) {
                        WarningForCars.SetActive(true);
                    }

                    return;

                }

                break;

            case "Level18":
            case "Level19":

                // Level18 and Level19 only show the more-levels text for one second and then
                // return, so they never reach the loading steps.
                if (more_levels_text) {
                    more_levels_text.SetActive(true);
                }


                Invoke ("hide_text", 1f);


                if (level_name.Equals ("Level18") || level_name.Equals ("Level19")) {

                    return;

                }
                
                break;

        }

        if (loadingPanel) {
            loadingPanel.SetActive (true);
        }


        // Written to the static Store_Manager field before the scene changes.
        Store_Manager.selected_level = level_name;

        // The scene loads 0.6 s after the tap, while the ad call is set for 0.2 s and so runs
        // before the load.
        Invoke ("start_level", 0.6f);

        if (ShowAdOnce) {
            ShowAdOnce = false;
            Invoke ("show_admob_int", 0.2f);
        }


        PlaySound.instance.PlayButtonSound ();

    }

    /// <summary>
    /// Starts the last unlocked level tapped in Load_level, also one the car-tier warning held
    /// back; empty if none was tapped.
    /// </summary>
    public void Try_Level () {

        Invoke ("start_level", 1f);
        HideBanner ();

    }

    void start_level () {

        SceneManager.LoadScene (current_Level);


    }

    void show_admob_int () {

        // Ads show only when the key reads exactly "false"; a missing key does not match, so no ad
        // is shown.
        if (PlayerPrefs.GetString ("Remove_ads").Equals ("false")) {
            AdsManager.Instance.ShowInterstitail();
        }

    }

    void hide_NativeLarge () {
    }

    public void HideBanner () {
        AdsManager.Instance.hideSmallBanner ();
    }

    public void PurchaseAllLevels () {
        Purchaser.instance.BuyAllLevels ();
    }

    public void PurchasedSucceed_AllLevels () {

        // Marks Level1 through Level19 as unlocked, stores the flag that Start checks on later
        // launches, and then refreshes the overlays.
        for (int i = 1; i < 20; i++) {

            PlayerPrefs.SetInt ("Level" + i, 1);

        }

        PlayerPrefs.SetString ("isPurchasedAllLevels", "true");

        get_unlocked_levels ();

    }

    public void Levels_To_Store () {

        if (Levels_Panel) {
            Levels_Panel.SetActive (false);
        }

        if (Store_Panel) {
            Store_Panel.SetActive (true);
        }

        PlaySound.instance.PlayButtonSound ();

    }

    /// <summary>
    /// Also closes the vehicle warning so that it is not left showing when the store opens.
    /// </summary>
    public void WarningMessage_To_Store () {

        if (Levels_Panel) {
            Levels_Panel.SetActive (false);
        }

        if (WarningForCars) {
            WarningForCars.SetActive(false);
        }

        if (Store_Panel) {
            Store_Panel.SetActive (true);
        }

        PlaySound.instance.PlayButtonSound ();

    }

    public void Store_To_Levels () {

        if (Levels_Panel) {
            Levels_Panel.SetActive (true);
        }

        if (Store_Panel) {
            Store_Panel.SetActive (false);
        }

        PlaySound.instance.PlayButtonSound ();

    }


}
