using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Locks a video button for a while: counts the minutes down in unscaled time, since the dialogs
/// stop the game's time, shows m:ss and hides the lock overlays when the time is up.
/// </summary>
public class Timer_Bundle : MonoBehaviour {

    public Text timer_text;
    public GameObject[] lock_overlays;

    float time_left;
    bool isCounting;

    public void Start_Timer (int minutes) {

        time_left = minutes * 60;
        isCounting = true;
        Show_Time ();

    }

    void Update () {

        if (!isCounting) {
            return;
        }

        time_left -= Time.unscaledDeltaTime;

        if (time_left <= 0) {

            time_left = 0;
            isCounting = false;

            for (int i = 0; i < lock_overlays.Length; i++) {
                if (lock_overlays [i]) {
                    lock_overlays [i].SetActive (false);
                }
            }

        }

        Show_Time ();

    }

    void Show_Time () {

        if (timer_text) {

            int left = Mathf.CeilToInt (time_left);
            timer_text.text = (left / 60) + ":" + (left % 60).ToString ("00");

        }

    }

}
