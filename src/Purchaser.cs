/*
 * Handles the game's in-app purchasing for the whole session. The first Purchaser to wake becomes
 * the shared instance, survives scene loads and registers eight products with Unity IAP. Buttons
 * call the Buy methods, which start a purchase only once OnInitialized has stored the store
 * controller. The store then calls ProcessPurchase, which matches the product id and calls the
 * reward method on the static instance of the manager that sells it.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases, kept across scenes: starts the app store with the game's products and hands
/// each completed purchase to the manager that sells it.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener {

    public static Purchaser instance;

    /// <summary>
    /// Each id is used twice: once to register the product and once to route the completed purchase
    /// in ProcessPurchase.
    /// </summary>
    const string removeAds_id = "remove_ads";
    const string bundle1_id = "coins_bundle_1";
    const string bundle2_id = "coins_bundle_2";
    const string bundle3_id = "coins_bundle_3";
    const string allCars_id = "all_cars";
    const string allLevels_id = "all_levels";
    const string respawnAllTimes_id = "respawn_all_times";
    const string repositionAllTimes_id = "reposition_all_times";

    /// <summary>
    /// This stays null until OnInitialized runs, and it stays null for good if initialisation
    /// fails.
    /// </summary>
    IStoreController store_controller;

    void Awake () {

        // Every menu load builds a new Purchaser. Only the first one initialises the store, so
        // there is a single listener for the store's callbacks.
        if (instance == null) {

            instance = this;
            DontDestroyOnLoad (gameObject);
            InitializePurchasing ();

        } else if (instance != this) {

            Destroy (gameObject);

        }

    }

    void InitializePurchasing () {

        ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());

        builder.AddProduct (removeAds_id, ProductType.NonConsumable);
        // Only the first two coin bundles are consumable and can be bought again; every other
        // product, including the third bundle, is non-consumable and owned once.
        builder.AddProduct (bundle1_id, ProductType.Consumable);
        builder.AddProduct (bundle2_id, ProductType.Consumable);
        builder.AddProduct (bundle3_id, ProductType.NonConsumable);
        builder.AddProduct (allCars_id, ProductType.NonConsumable);
        builder.AddProduct (allLevels_id, ProductType.NonConsumable);
        builder.AddProduct (respawnAllTimes_id, ProductType.NonConsumable);
        builder.AddProduct (repositionAllTimes_id, ProductType.NonConsumable);

        // Initialisation completes later, through either OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize (this, builder);

    }

    public void BuyRemoveAds () {
        BuyProductID (removeAds_id);
    }

    public void Buy_Bundle1Id () {
        BuyProductID (bundle1_id);
    }

    public void Buy_Bundle2Id () {
        BuyProductID (bundle2_id);
    }

    public void Buy_Bundle3Id () {
        BuyProductID (bundle3_id);
    }

    public void BuyAllCars () {
        BuyProductID (allCars_id);
    }

    public void BuyAllLevels () {
        BuyProductID (allLevels_id);
    }

    public void BuyRespawnAllTimes () {
        BuyProductID (respawnAllTimes_id);
    }

    public void BuyRepositionAllTimes () {
        BuyProductID (repositionAllTimes_id);
    }

    void BuyProductID (string product_id) {

        // A purchase asked for before initialisation, or after it has failed, is logged and
        // dropped; no callback follows.
        if (store_controller == null) {

            Debug.Log ("Purchase of " + product_id + " failed: the store is not initialised");
            return;

        }

        // The result arrives later, through either ProcessPurchase or OnPurchaseFailed.
        store_controller.InitiatePurchase (product_id);

    }

    public void OnInitialized (IStoreController controller, IExtensionProvider extensions) {

        store_controller = controller;

    }

    public void OnInitializeFailed (InitializationFailureReason error) {

        Debug.Log ("Store initialisation failed: " + error);

    }

    /// <summary>
    /// The reward goes to the manager of the scene that sells the product.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {

        switch (args.purchasedProduct.definition.id) {
            case removeAds_id:
                Menu_Manager.instance.RemoveAds_Succeed ();
                break;
            case bundle1_id:
                Store_Manager.st_manager.Reward_Bundle1 ();
                break;
            case bundle2_id:
                Store_Manager.st_manager.Reward_Bundle2 ();
                break;
            case bundle3_id:
                Store_Manager.st_manager.Reward_Bundle3 ();
                break;
            case allCars_id:
                Store_Manager.st_manager.purchasedAllCars ();
                break;
            case allLevels_id:
                Level_Screen.instance.PurchasedSucceed_AllLevels ();
                break;
            case respawnAllTimes_id:
                Game_Manager.instance.PurchasedSuccess_RespawnAllTime ();
                break;
            case repositionAllTimes_id:
                Game_Manager.instance.PurchasedSuccess_RepositionnAllTime ();
                break;
        }

        // Complete tells the store the transaction is finished. An id not listed in the switch
        // grants nothing but is still completed.
        return PurchaseProcessingResult.Complete;

    }

    public void OnPurchaseFailed (Product product, PurchaseFailureReason reason) {

        // A failed purchase is only logged, and no reward is given.
        Debug.Log ("Purchase of " + product.definition.id + " failed: " + reason);

    }

}
