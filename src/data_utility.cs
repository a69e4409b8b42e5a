using UnityEngine;

/// <summary>
/// Saved progress, kept across scenes: unlocks the level after the one completed.
/// </summary>
public class data_utility : MonoBehaviour {

    public static data_utility instance;

    void Awake () {

        if (instance == null) {

            instance = this;
            DontDestroyOnLoad (gameObject);

        } else if (instance != this) {

            Destroy (gameObject);

        }

    }

    /// <summary>
    /// "Level3" sets the key "Level4" to 1, the key Level_Screen reads.
    /// </summary>
    public void Unlock_Nextlevel (string levelName) {

        int level_number = int.Parse (levelName.Substring ("Level".Length));

        PlayerPrefs.SetInt ("Level" + (level_number + 1), 1);
        PlayerPrefs.Save ();

    }

}
