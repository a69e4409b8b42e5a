/*
 * Runs the vehicle store scene: it shows one car at a time from all_vehicles, lets the player page
 * through them, and either sells a locked car for in-game cash or enables starting a level with an
 * owned one. Ownership, the selected car, cash, ad removal and bundle rewards all live in
 * PlayerPrefs, so every method reads and writes those keys rather than holding its own copy. Awake
 * seeds the default keys and chooses between the store and level panels, and Start then shows the
 * saved car and refreshes the buttons. check_Available_Car is the central refresh that every car
 * change passes through. Escape presses close the topmost open panel first.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class Store_Manager : MonoBehaviour {

    /// <summary>
    /// Singleton handle assigned in Start, not Awake, so it stays unset until this object's Start
    /// has run.
    /// </summary>
    public static Store_Manager st_manager;
    /// <summary>
    /// Cars in store order; index i is owned when PlayerPrefs key "All_Cars" + (i + 1) holds 1, so
    /// index 0 maps to "All_Cars1".
    /// </summary>
    public GameObject[] all_vehicles;
    public GameObject current_vehicle;
    public Transform CarPosition;
    public GameObject next, previous, buy, start;
    public GameObject Bundle_Panel, loading_panel, control_Selection_panel, Store_Panel, Camera_Panel, Disable_RemoveAds,Disable_Bundle3;
    public GameObject Level_Panel;
    /// <summary>
    /// Static, so the index shown survives scene loads; Awake reloads it from the "current_vehicle"
    /// key each time the store opens.
    /// </summary>
    public static int current_vehicle_no;
    public static string selected_level;
    /// <summary>
    /// Build index of the gameplay scene to load; Load_GamePlay treats any value under 3 as 3.
    /// </summary>
    public static int next_level;
    /// <summary>
    /// Cached from all_vehicles.Length in Awake and used as the upper bound when paging and when
    /// enabling cars.
    /// </summary>
    int total_vehicles;
    /// <summary>
    /// Scratch copy of the stored cash, read fresh at the start of each purchase_car call.
    /// </summary>
    int current_Cash;
    public Text total_cash;
    public Text total_cash2_BundlePanel;
    public Text total_cash3_LevelPanel;
    public Text vehicle_price;

    //statistics
    public Image steer_Image;
    public Image brake_Image;
    public Image engine_Image;

    //offers
    public int yellowCar_price = 1;
    public int greenCar_price = 1;
    public int blueCar_price = 1;
    public int hammerGrey_price = 1;
    public int hammerGreen_price = 1;
    public int goldenCar_price = 1;
    public int whiteCar_price = 1;
    public int RedCarNew_price = 1;
    public int BlueCarNew_price = 1;

    //Admob
    public static bool showAdmobOnce = true;

    //unity ads
    public Text loading_text_1;
    public Text loading_text_2;
    /// <summary>
    /// Whichever of the two loading labels is currently shown; loadingVideo_text picks it by
    /// checking which one is active in the hierarchy.
    /// </summary>
    Text loading_text;
    public static bool isStoreVideo = false;

    //control Selection
    public GameObject[] control_selectors;
    public static int Current_control_Number = 0;

    //Bundle3
    public GameObject Disable_VideoButtonScript,Disable_ShareButtonScript;
    public GameObject Disable_ShareButton,Disable_VideoButton;

    //Loading_Server
    public GameObject Loading_Server;
    /// <summary>
    /// One-shot flag from another scene asking the store to open on the level panel; Awake clears
    /// it after using it.
    /// </summary>
    public static bool showLevelScreen = false;
    Purchaser _Purchaser;
    public GameObject WarningCarMessage;

    void Awake()
    {
        // Seed the selected car with 0 on first run so the GetInt below and Start's array index
        // have a valid value.
        if (!PlayerPrefs.HasKey("current_vehicle"))
        {
            PlayerPrefs.SetInt("current_vehicle", 0);
            PlayerPrefs.Save();
        }
        // Marks the first car as owned on first run; check_Available_Car's case 0 has no locked
        // branch and relies on this key.
        if (!PlayerPrefs.HasKey("All_Cars1"))
        {
            PlayerPrefs.SetInt("All_Cars1", 1);
        }
        current_vehicle_no = PlayerPrefs.GetInt("current_vehicle");
                total_vehicles = all_vehicles.Length;
        Remove_AdButton_Status();
        Bundle3_Button_Status();

        // Opens the level list only when no direct level load is pending; in that case the store
        // panel is hidden and the flag is reset so the next visit opens the store.
        if (showLevelScreen && !Game_Manager.isDirectLevel_Loading)
        {
            Level_Panel.SetActive(true);
            Store_Panel.SetActive(false);
            showLevelScreen = false;
        }
        else
        {
            Level_Panel.SetActive(false);
            Store_Panel.SetActive(true);
        }
    }

    void Start()
    {
        st_manager = this;
        isStoreVideo = true;
        // current_vehicle_no comes from PlayerPrefs, so it must be a valid index into all_vehicles
        // or this indexing throws.
        current_vehicle = all_vehicles[current_vehicle_no];
        current_vehicle.SetActive(true);
        current_vehicle.transform.position = CarPosition.position;
        check_Available_Car();
        // Cash labels are filled after a 0.2 second delay through Invoke, which calls the method
        // by name.
        Invoke("show_cash", 0.2f);

        loading_text = loading_text_1;

        // A recorded all-cars purchase is replayed on each visit, rewriting every ownership key to
        // 1 before the car refresh below.
        if (PlayerPrefs.GetString("isPurchasedAllCars").Equals("true"))
        {
            purchasedAllCars();
        }

        switch_vehicle();
        // Paging buttons are set from the loaded index: previous hidden at 0, next hidden at
        // total_vehicles - 1 or above.
        if (current_vehicle_no == 0)
        {
            button_status(previous, false);
        }
        else
            button_status(previous, true);


        if (current_vehicle_no < (total_vehicles - 1))
            button_status(next, true);
        else
            button_status(next, false);

        // Marks that the control choice has been offered; the flag is written here and in
        // Disable_ControlPanel.
        if (!PlayerPrefs.HasKey("ControlOnce"))
        {
            PlayerPrefs.SetInt("ControlOnce", 1);
        }
        Enable_Control_Selector();
       
        ShowSmallBanner();
        
    }

    void Update()
    {

        // Escape closes one layer per press in a fixed priority: bundle panel, control panel,
        // camera panel, car warning, level list, and finally leaving the store; nothing happens
        // while the loading panel is up.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!loading_panel.activeInHierarchy)
            {
                if (Bundle_Panel.activeInHierarchy)
                {
                    close_Bundle_Panel();
                }
                else if (control_Selection_panel.activeInHierarchy)
                {
                    Disable_ControlPanel();
                }
                else if (Camera_Panel.activeSelf)
                {
                    CameraPanel_To_Store();
                }
                else if (WarningCarMessage.activeSelf)
                {
                    WarningCarMessage.SetActive(false);
                }
                else if (Level_Panel.activeSelf)
                {
                    Level_Panel.SetActive(false);
                    Store_Panel.SetActive(true);
                }
                else if (Store_Panel.activeSelf)
                {
                    back();
                }


                
            }
        }
    }

    public void back()
    {
        // The scene change takes effect after this frame, so the button sound call below still
        // runs.
        SceneManager.LoadScene("Menu");
        PlaySound.instance.PlayButtonSound();

    }

    public void next_button()
    {
        // Only the next button is guarded at the top end: with 10 cars, reaching index 9 hides
        // next so the index cannot pass the last car through the button.
        current_vehicle_no++;

        if (current_vehicle_no >= (total_vehicles - 1))
        {
            button_status(next, false);
        }

        button_status(previous, true);
        switch_vehicle();
        PlaySound.instance.PlayButtonSound();

    }

    public void previous_button()
    {
        // Mirrors next_button: reaching index 0 hides previous, and the next button is always
        // shown again after stepping back.
        current_vehicle_no--;

        if (current_vehicle_no <= 0)
        {
            button_status(previous, false);
        }

        button_status(next, true);
        switch_vehicle();
        PlaySound.instance.PlayButtonSound();
    }

    /// <summary>
    /// Paging goes through here; all of the display work happens in check_Available_Car.
    /// </summary>
    void switch_vehicle()
    {
       
        check_Available_Car();


    }

    /// <summary>
    /// Starts play with the current car: direct loading shows the loading panel and loads gameplay
    /// after 3 seconds, otherwise the level list opens so the player picks a level.
    /// </summary>
    public void Start_level()
    {
        if (Store_Panel)
        {
            Store_Panel.SetActive(false);
        }
        
        if (Game_Manager.isDirectLevel_Loading)
        {
            if (loading_panel)
            {
                loading_panel.SetActive(true);
            }
            Invoke("Load_GamePlay", 3f);
        }
        else
        {
            if (Level_Panel)
            {
                Level_Panel.SetActive(true);
            }
        }
        
        PlaySound.instance.PlayButtonSound();
    }

    void Load_GamePlay()
    {
     
        // next_level is a build index; for example 0 loads scene 3 and 5 loads scene 5.
        if (next_level >= 3)
            SceneManager.LoadScene(next_level);
        else
        {
            SceneManager.LoadScene(3);
        }
    }
    
    void show_admob_int()
    {
       
    }

    public void ShowSmallBanner()
    {
        // The banner appears only when "Remove_ads" holds exactly "false"; "true" or any other
        // stored value keeps it hidden.
        if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
        {
            AdsManager.Instance.showSmallBanner();
        }
    }

    public void HideSmallBanner()
    {
        AdsManager.Instance.hideSmallBanner();
    }

    /// <summary>
    /// Same gate as ShowSmallBanner, but for the large banner.
    /// </summary>
    void show_LargeBanner()
    {
        if (PlayerPrefs.GetString("Remove_ads").Equals("false"))
        {
            AdsManager.Instance.showBanner_Large();
        }
    }

    void hide_LargeBanner()
    {
        AdsManager.Instance.hideBanner_Large();
    }

    /// <summary>
    /// Loads by scene name, using "Level1" when no level name has been chosen.
    /// </summary>
    void start_loading()
    {
        //loading
        if (selected_level == null)
            selected_level = "Level1";

        SceneManager.LoadScene(selected_level);
    }



    /// <summary>
    /// Refreshes the store for current_vehicle_no. An owned car hides buy and the price tag, shows
    /// start and becomes the saved "current_vehicle". A locked car shows buy and its price and
    /// leaves the saved selection on the last owned car. The three stat bars are filled either way,
    /// and the car model is swapped last.
    /// </summary>
    void check_Available_Car()
    {

        switch (current_vehicle_no)
        {
            case 0:
                // No locked branch here; index 0 is always treated as owned because Awake seeds
                // "All_Cars1".
                if (PlayerPrefs.GetInt("All_Cars1").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);

                    // The price text's parent is toggled too, so the whole price tag hides rather
                    // than showing an empty label.
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 0);
                }

                // Fill amounts between 0 and 1 rise with the index, giving later cars longer
                // steer, brake and engine bars.
                statistics_val(steer_Image, 0.4f);
                statistics_val(brake_Image, 0.35f);
                statistics_val(engine_Image, 0.5f);
                break;
            case 1:
                if (PlayerPrefs.GetInt("All_Cars2").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);

                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 1);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);

                    if (vehicle_price)
                    {
                        // Concatenating with string.Empty turns the int price into text, so a
                        // price of 1 shows as "1".
                        vehicle_price.text = yellowCar_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.5f);
                statistics_val(brake_Image, 0.4f);
                statistics_val(engine_Image, 0.6f);
                break;
            case 2:
                if (PlayerPrefs.GetInt("All_Cars3").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 2);
                }

                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                   
                    if (vehicle_price)
                    {
                        vehicle_price.text = greenCar_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }


                statistics_val(steer_Image, 0.6f);
                statistics_val(brake_Image, 0.5f);
                statistics_val(engine_Image, 0.65f);
                break;
            case 3:
                if (PlayerPrefs.GetInt("All_Cars4").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 3);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = blueCar_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.65f);
                statistics_val(brake_Image, 0.6f);
                statistics_val(engine_Image, 0.7f);
                break;
            case 4:
                if (PlayerPrefs.GetInt("All_Cars5").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 4);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = hammerGrey_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.7f);
                statistics_val(brake_Image, 0.7f);
                statistics_val(engine_Image, 0.75f);
                break;
            case 5:
                if (PlayerPrefs.GetInt("All_Cars6").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 5);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = hammerGreen_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.75f);
                statistics_val(brake_Image, 0.7f);
                statistics_val(engine_Image, 0.78f);
                break;
            case 6:
                if (PlayerPrefs.GetInt("All_Cars7").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 6);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = goldenCar_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.78f);
                statistics_val(brake_Image, 0.75f);
                statistics_val(engine_Image, 0.8f);
                break;
            case 7:
                if (PlayerPrefs.GetInt("All_Cars8").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 7);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = whiteCar_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.8f);
                statistics_val(brake_Image, 0.8f);
                statistics_val(engine_Image, 0.87f);
                break;
            case 8:
                if (PlayerPrefs.GetInt("All_Cars9").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 8);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = RedCarNew_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.85f);
                statistics_val(brake_Image, 0.85f);
                statistics_val(engine_Image, 0.9f);
                break;
            case 9:
                if (PlayerPrefs.GetInt("All_Cars10").Equals(1))
                {
                    button_status(buy, false);
                    button_status(start, true);
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                    PlayerPrefs.SetInt("current_vehicle", 9);
                }
                else
                {
                    button_status(buy, true);
                    button_status(start, false);
                    if (vehicle_price)
                    {
                        vehicle_price.text = BlueCarNew_price + string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(true);
                    }
                }

                statistics_val(steer_Image, 0.9f);
                statistics_val(brake_Image, 0.95f);
                statistics_val(engine_Image, 0.97f);
                break;
        }
        // One save covers the "current_vehicle" write from whichever case ran; an index outside 0
        // to 9 skips every case but still swaps the model.
        PlayerPrefs.Save();
        Enable_CurrentVehicle(current_vehicle_no);
    }

    /// <summary>
    /// Activates only the car at index no and moves it to CarPosition; all other cars are
    /// deactivated, so exactly one car is visible when no is in range.
    /// </summary>
    void Enable_CurrentVehicle(int no)
    {
        for (int i = 0; i < total_vehicles; i++)
        {
            if (i.Equals(no))
            {
                all_vehicles[i].SetActive(true);
                all_vehicles[i].transform.position = CarPosition.position;
            }
            else
            {
                all_vehicles[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Guarded so a missing stat image is skipped instead of throwing.
    /// </summary>
    void statistics_val(Image img, float val)
    {
        if (img)
            img.fillAmount = val;
    }

    /// <summary>
    /// Logs an error instead of throwing when a button reference is missing, so one unassigned
    /// button does not stop the rest of a refresh.
    /// </summary>
    void button_status(GameObject obj, bool status)
    {
        if (obj)
            obj.SetActive(status);
        else
            Debug.LogError("GameObject Not Found!");
    }

    /// <summary>
    /// Buys the shown car with stored cash. With 500 cash and a price of 300, 200 is stored, the
    /// ownership key is set and the car becomes the saved selection. When cash is short, the bundle
    /// panel opens instead. Index 0 has no case, so only the button sound plays.
    /// </summary>
    public void purchase_car()
    {
        current_Cash = PlayerPrefs.GetInt("total_cash");

        switch (current_vehicle_no)
        {
            case 1:
                // Purchase is allowed when cash is at least the price, so exact change works: 300
                // cash buys a 300 car and leaves 0.
                if (current_Cash >= yellowCar_price)
                {
                    current_Cash -= yellowCar_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars2", 1);
                    PlayerPrefs.SetInt("current_vehicle", 1);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 2:
                if (current_Cash >= greenCar_price)
                {
                    current_Cash -= greenCar_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars3", 1);
                    PlayerPrefs.SetInt("current_vehicle", 2);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 3:
                if (current_Cash >= blueCar_price)
                {
                    current_Cash -= blueCar_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars4", 1);
                    PlayerPrefs.SetInt("current_vehicle", 3);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 4:
                if (current_Cash >= hammerGrey_price)
                {
                    current_Cash -= hammerGrey_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars5", 1);
                    PlayerPrefs.SetInt("current_vehicle", 4);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 5:
                if (current_Cash >= hammerGreen_price)
                {
                    current_Cash -= hammerGreen_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars6", 1);
                    PlayerPrefs.SetInt("current_vehicle", 5);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 6:
                if (current_Cash >= goldenCar_price)
                {
                    current_Cash -= goldenCar_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars7", 1);
                    PlayerPrefs.SetInt("current_vehicle", 6);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 7:
                if (current_Cash >= whiteCar_price)
                {
                    current_Cash -= whiteCar_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars8", 1);
                    PlayerPrefs.SetInt("current_vehicle", 7);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 8:
                if (current_Cash >= RedCarNew_price)
                {
                    current_Cash -= RedCarNew_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars9", 1);
                    PlayerPrefs.SetInt("current_vehicle", 8);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;
            case 9:
                if (current_Cash >= BlueCarNew_price)
                {
                    current_Cash -= BlueCarNew_price;
                    PlayerPrefs.SetInt("total_cash", current_Cash);
                    PlayerPrefs.SetInt("All_Cars10", 1);
                    PlayerPrefs.SetInt("current_vehicle", 9);

                    button_status(buy, false);
                    button_status(start, true);
                    show_cash();
                    
                    if (vehicle_price)
                    {
                        vehicle_price.text = string.Empty;
                        vehicle_price.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Bundle_Panel.SetActive(true);
                }
                break;



        }
        PlaySound.instance.PlayButtonSound();
    }

    public void PurchaseCars()
    {
        Purchaser.instance.BuyAllCars();
    }

    /// <summary>
    /// Records the all-cars purchase and marks keys "All_Cars1" to "All_Cars19" as owned, then
    /// hides buy and the price tag for the car on screen.
    /// </summary>
    public void purchasedAllCars()
    {
        PlayerPrefs.SetString("isPurchasedAllCars", "true");
        for (int i = 1; i < 20; i++)
        {
            PlayerPrefs.SetInt("All_Cars" + i, 1);
        }

        button_status(buy, false);
        button_status(start, true);

        if (vehicle_price)
        {
            vehicle_price.text = string.Empty;
            vehicle_price.transform.parent.gameObject.SetActive(false);
        }
        if (buy)
        {
            buy.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the cash bundles and clears any leftover loading text from an earlier video attempt.
    /// </summary>
    public void add_cash()
    {
        Bundle_Panel.SetActive(true);
        PlaySound.instance.PlayButtonSound();
        set_loading_text();
    }

    /// <summary>
    /// The same stored total is written to the store, bundle panel and level panel labels; only a
    /// missing store label is logged.
    /// </summary>
    void show_cash()
    {
        if (total_cash)
            total_cash.text = PlayerPrefs.GetInt("total_cash") + string.Empty;
        else
        {
            Debug.Log("total_cash Not Found");
        }
        if (total_cash2_BundlePanel)
        {
            total_cash2_BundlePanel.text = PlayerPrefs.GetInt("total_cash") + string.Empty;
        }

        if (total_cash3_LevelPanel)
        {
            total_cash3_LevelPanel.text = PlayerPrefs.GetInt("total_cash") + string.Empty;
        }
    }

    public void close_Bundle_Panel()
    {
        // Also ends the loading text animation, so it cannot keep writing to the label after the
        // panel closes.
        StopAllCoroutines();
        Bundle_Panel.SetActive(false);
        PlaySound.instance.PlayButtonSound();
    }
    /// <summary>
    /// Starts the loading dots, blocks the video button and starts its Timer_Bundle with 1, then
    /// asks Unity Ads for a rewarded video. set_loading_text runs first so a previous animation is
    /// stopped before a new one starts.
    /// </summary>
    public void watch_rewardedVideo_forcash()
    {
            set_loading_text();
            StartCoroutine("loadingVideo_text");
			Enable_GameObject(Disable_VideoButton);
			if (Disable_VideoButtonScript)
            {
				Disable_VideoButtonScript.GetComponent<Timer_Bundle>().Start_Timer(1);
			}
			
            UnityAdsManager.instance.ShowUnityRewarded();
    }

    /// <summary>
    /// Adds 100 cash to the stored total, for example 250 becomes 350, then refreshes the labels
    /// and closes the bundle panel.
    /// </summary>
    public void grant_reward()
    {
        set_loading_text();
        PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + 100);
        show_cash();
        close_Bundle_Panel();
    }

    /// <summary>
    /// Lights selector Current_control_Number + 1 and turns off the rest, so -1, 0 and 1 light
    /// indices 0, 1 and 2; any other value leaves all three off.
    /// </summary>
    void Enable_Control_Selector()
    {
       
        for (int i = 0; i < 3; i++)
        {
            if (i == Current_control_Number+1)
            {
                control_selectors[Current_control_Number+1].SetActive(true);
            }
            else
            {
                control_selectors[i].SetActive(false);
            }
        }
    }

    public void SelectControl_Selector(int number)
    {
        Current_control_Number = number;
        Enable_Control_Selector();
    }
    
    public void Enable_ControlPanel()
    {
        if (control_Selection_panel)
        {
            control_Selection_panel.SetActive(true);
        }
        PlaySound.instance.PlayButtonSound();
    }

    public void Disable_ControlPanel()
    {
        if (control_Selection_panel)
        {
            control_Selection_panel.SetActive(false);
        }
        PlayerPrefs.SetInt("ControlOnce", 1);
        PlaySound.instance.PlayButtonSound();
    }
    
    /// <summary>
    /// Animates the loading label one step per frame, since WaitForSeconds(0) resumes on the next
    /// frame. The counter runs from 1 to 51: from 1 to 34 the dots cycle every 3 steps, "Video Not
    /// Found!" appears at 37 and the label is cleared at 50.
    /// </summary>
    IEnumerator loadingVideo_text()
    {
        if (loading_text_1.gameObject.activeInHierarchy)
        {
            loading_text = loading_text_1;
        }
        else
        {
            loading_text = loading_text_2;
        }
        // i is incremented before the checks, so the first pass tests 1 and the loop stops after i
        // reaches 51.
        for (float i = 0; i <= 50;)
        {
            i++;
            if (i == 1)
            {
                loading_text.text = "Loading";
            }
            else if (i == 4)
            {
                loading_text.text = "Loading.";
            }
            else if (i == 7)
            {
                loading_text.text = "Loading..";
            }
            else if (i == 10)
            {
                loading_text.text = "Loading...";
            }
            else if (i == 13)
            {
                loading_text.text = "Loading";
            }
            else if (i == 16)
            {
                loading_text.text = "Loading.";
            }
            else if (i == 19)
            {
                loading_text.text = "Loading..";
            }
            else if (i == 22)
            {
                loading_text.text = "Loading...";
            }
            else if (i == 25)
            {
                loading_text.text = "Loading";
            }
            else if (i == 28)
            {
                loading_text.text = "Loading.";
            }
            else if (i == 31)
            {
                loading_text.text = "Loading..";
            }
            else if (i == 34)
            {
                loading_text.text = "Loading...";
            }
            else if (i == 37)
            {
                loading_text.text = "Video Not Found!";
            }
            else if (i == 50)
            {
                loading_text.text = string.Empty;
            }
            yield return new WaitForSeconds(0);
        }

        // The final set_loading_text call stops this coroutine by name and clears the label.
        set_loading_text();
    }

    void set_loading_text()
    {
        // StopCoroutine by name only stops coroutines started with the same string, which matches
        // how watch_rewardedVideo_forcash starts this one.
        StopCoroutine("loadingVideo_text");
        loading_text.text = string.Empty;
    }

    /// <summary>
    /// Swaps the store panel for the camera panel; CameraPanel_To_Store reverses it and is also
    /// reached through Escape.
    /// </summary>
    public void Preview_Details()
    {
        if (Store_Panel)
         {
             Store_Panel.SetActive(false);   
         }
         
		if (Camera_Panel)
        {
            Camera_Panel.SetActive(true);
        }
    }

    public void CameraPanel_To_Store()
    {
        if (Store_Panel)
         {
             Store_Panel.SetActive(true);   
         }
         
		if (Camera_Panel)
        {
            Camera_Panel.SetActive(false);
        }
    }

    /// <summary>
    /// The 100 cash reward is granted before the share sheet is opened, so it does not depend on
    /// whether the share completes. The share button is then blocked and its Timer_ShareApp is
    /// started with 30.
    /// </summary>
    public void Share_App()
    {
        Reward_Share_App();
		Enable_GameObject(Disable_ShareButton);
        
        if (Disable_ShareButtonScript)
        {
			Disable_ShareButtonScript.GetComponent<Timer_ShareApp>().Start_Timer(30);
		}
		
        SocialNetworks.ShareURL("Real Impossible Track Race", "https://play.google.com/store/apps/details?id=com.example.app");
        PlaySound.instance.PlayButtonSound();

    }

    /// <summary>
    /// Adds 100 to the stored cash and saves at once, for example 900 becomes 1000.
    /// </summary>
    public void Reward_Share_App()
    {
        PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + 100);

        PlayerPrefs.Save();
        show_cash();
    }
    
    /// <summary>
    /// Pays for ad removal with in-game cash. The check is strictly greater than 15000: with 20000
    /// the player keeps 5000, but exactly 15000 is not enough. Once "Remove_ads" is "true" the
    /// method returns early, and the cash labels refresh even when nothing was bought.
    /// </summary>
    public void PurchaseRemoveAds()
    {
        if (PlayerPrefs.GetString("Remove_ads").Equals("true"))
        {
            return;
        }
        
        if (PlayerPrefs.GetInt("total_cash") > 15000)
        {
            PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") - 15000);
            PlayerPrefs.Save();
            RewardRemoveAds();
        }

        show_cash();
     }

    /// <summary>
    /// Hides the server loading overlay and then asks the Purchaser singleton for the remove-ads
    /// product.
    /// </summary>
    void Delay_RemoveAds()
    {
        Disable_Loading();
        Purchaser.instance.BuyRemoveAds();
    }

    /// <summary>
    /// When no Purchaser exists yet, one is created on a new object and the purchase is retried
    /// after 10 seconds behind a loading overlay; otherwise the purchase starts at once. The Invoke
    /// may come before the object is created because it runs later.
    /// </summary>
    public void PurchaseBundle1()
    {
        if (Purchaser.instance == null)
        {
            Invoke("Delay_Bundle1", 10f);
            Enable_Loading();
            GameObject purchaser_obj = new GameObject();
            purchaser_obj.name = "Purchaser_Obj";
            purchaser_obj.AddComponent<Purchaser>();
        }
        else
        {
            Delay_Bundle1();
        }
    }

    void Delay_Bundle1()
    {
        Disable_Loading();
        // Expects Purchaser.instance to exist by this point; the 10 second delay in
        // PurchaseBundle1 is the only wait given for it to appear.
        Purchaser.instance.Buy_Bundle1Id();
    }
    
    /// <summary>
    /// Same lazy Purchaser setup and 10 second retry as PurchaseBundle1, but for the second bundle.
    /// </summary>
    public void PurchaseBundle2()
    {
        if (Purchaser.instance == null)
        {
            Invoke("Delay_Bundle2", 10f);
            Enable_Loading();
            GameObject purchaser_obj = new GameObject();
            purchaser_obj.name = "Purchaser_Obj";
            purchaser_obj.AddComponent<Purchaser>();
        }
        else
        {
            Delay_Bundle2();
        }
        
    }

    void Delay_Bundle2()
    {
        Disable_Loading();
        Purchaser.instance.Buy_Bundle2Id();
    }

    public void PurchaseBundle3()
    {
        // The third bundle is one-time: after "Reward_Bundle3" is set to 1, further taps do
        // nothing.
        if (PlayerPrefs.GetInt("Reward_Bundle3").Equals(1))
        {
            return;
        }
        
        if (Purchaser.instance == null)
        {
            Invoke("Delay_Bundle3", 10f);
            Enable_Loading();
            GameObject purchaser_obj = new GameObject();
            purchaser_obj.name = "Purchaser_Obj";
            purchaser_obj.AddComponent<Purchaser>();
        }
        else
        {
            Delay_Bundle3();
        }
        
    }

    void Delay_Bundle3()
    {
        Disable_Loading();
        Purchaser.instance.Buy_Bundle3Id();
    }

    /// <summary>
    /// The ad-free flag is saved first; the delayed status call then shows the overlay on the
    /// remove-ads button.
    /// </summary>
    public void RewardRemoveAds()
    {
        PlayerPrefs.SetString("Remove_ads", "true");
        PlayerPrefs.Save();
        Invoke("Remove_AdButton_Status",0.1f);
    }

    /// <summary>
    /// Grants the one-time bundle: sets its flag, adds 100000 cash (for example 500 becomes
    /// 100500), turns on ad removal, then refreshes the labels and both button overlays after 0.1
    /// seconds.
    /// </summary>
    public void Reward_Bundle3()
    {
        PlayerPrefs.SetInt("Reward_Bundle3", 1);
        PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + 100000);
        RewardRemoveAds();
        PlayerPrefs.Save();
        show_cash();
        Invoke("Remove_AdButton_Status",0.1f);
        Invoke("Bundle3_Button_Status",0.1f);
    }

    /// <summary>
    /// Adds 50000 cash to the stored total and saves it.
    /// </summary>
    public void Reward_Bundle2()
    {
        PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + 50000);
        PlayerPrefs.Save();
        show_cash();
        
    }

    /// <summary>
    /// Adds 20000 cash to the stored total and saves it.
    /// </summary>
    public void Reward_Bundle1()
    {
        PlayerPrefs.SetInt("total_cash", PlayerPrefs.GetInt("total_cash") + 20000);

        PlayerPrefs.Save();
        show_cash();

    }

    /// <summary>
    /// Only ever turns the overlay on; nothing here turns it back off if the flag changes.
    /// </summary>
    void Remove_AdButton_Status()
    {
        if (PlayerPrefs.GetString("Remove_ads").Equals("true") && Disable_RemoveAds)
        {
            Disable_RemoveAds.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the third-bundle overlay once its reward flag is 1; like the remove-ads overlay, it is
    /// never turned back off here.
    /// </summary>
    void Bundle3_Button_Status()
    {
        if (PlayerPrefs.GetInt("Reward_Bundle3").Equals(1) && Disable_Bundle3)
        {
            Disable_Bundle3.SetActive(true);
        }
        
    }

    /// <summary>
    /// Shows the overlay used while a Purchaser is being created and the store waits 10 seconds
    /// before retrying.
    /// </summary>
    void Enable_Loading()
    {
        if (Loading_Server)
        {
            
            Loading_Server.SetActive(true);
        }
    }

    void Disable_Loading()
    {
        if (Loading_Server)
        {
            
            Loading_Server.SetActive(false);
        }
    }

    /// <summary>
    /// Null-guarded activation used by the video and share buttons to show their overlay objects.
    /// </summary>
    public void Enable_GameObject(GameObject go)
    {
        if (go)
        {
            go.SetActive(true);
        }
    }
}
