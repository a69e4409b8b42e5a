/*
 * Fills the menu's UI labels with strings in the current language. Awake re-applies
 * LocalizationText.language, then Start writes every label. Menu_Manager.SetLanguage calls
 * Show_LocaliseText again after a switch, so the labels change in place.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilities.Extentions.BeforeInit;

public class getLocaliseText : MonoBehaviour {

    [Header("Main Menu Components")]
    public Text Play_Text;
    public Text setting_Text;
    public Text share_Text;
    public Text moreGame_Text;
    public Text removeAds_Text;
    public Text language_Text;
    public Text graphicsQuality_Text;
    public Text quit_Text;
    public Text doYouWant_Text;

    [Header("Setting Components")]
    public Text setting_Text1;
    public Text controller_Text1;

    [Header("Back to Menu Components")]
    public Text setting_Text2;
    public Text controller_Text2;

    [Header("Level Selection Panel Components")]
    public Text levelselection_Text;
    public Text morelevelsare_Text;

    /// <summary>
    /// Keeps the language picked earlier on every scene load; English until one is picked.
    /// </summary>
    void Awake () {

        LocalizationText.SetLanguage (LocalizationText.language);

    }

    /// <summary>
    /// Awake of scene objects runs before any Start, so the language is already applied when the
    /// labels are first written here.
    /// </summary>
    void Start () {

        Show_LocaliseText ();

    }

    public void Show_LocaliseText () {


        SetText (Play_Text, LocalizationText.GetText ("play"));
        SetText (setting_Text, LocalizationText.GetText ("setting"));
        SetText (share_Text, LocalizationText.GetText ("share"));
        SetText (moreGame_Text, LocalizationText.GetText ("more_games"));
        SetText (removeAds_Text, LocalizationText.GetText ("remove_ads"));
        SetText (language_Text, LocalizationText.GetText ("language"));
        SetText (graphicsQuality_Text, LocalizationText.GetText ("graphic_quality"));
        SetText (quit_Text, LocalizationText.GetText ("quit"));
        SetText (doYouWant_Text, LocalizationText.GetText ("doyou_want"));

        // The settings group and the back-to-menu group use the same two keys, so both panels show
        // the same words.
        SetText (setting_Text1, LocalizationText.GetText ("game_option"));
        SetText (controller_Text1, LocalizationText.GetText ("controller"));

        SetText (setting_Text2, LocalizationText.GetText ("game_option"));
        SetText (controller_Text2, LocalizationText.GetText ("controller"));

        SetText (levelselection_Text, LocalizationText.GetText ("level_selection"));
        SetText (morelevelsare_Text, LocalizationText.GetText ("morelevels_are"));

    }

    private void SetText (Text tex_comp, string str_val) {
        // Unassigned fields are skipped, so the component works with any subset of its labels
        // filled in.
        if (tex_comp) {
            tex_comp.text = str_val;
        }
    }

}
