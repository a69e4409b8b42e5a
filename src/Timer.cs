using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's time limit: marks the level as timed and counts down while Game_Manager.isCount_Down
/// is set; warns in the last 10 seconds and at zero opens the time alert.
/// </summary>
public class Timer : MonoBehaviour {

    public static Timer timer_instance;

    public float minutes;
    public float seconds;

    public Text timer_text;
    public Animation warning_animation;

    bool isWarning, isTicking;

    void Awake () {

        timer_instance = this;

    }

    void Start () {

        Game_Manager.instance.isTimeBased = true;
        Show_Time ();

    }

    void Update () {

        if (!Game_Manager.instance.isCount_Down) {
            return;
        }

        seconds -= Time.deltaTime;

        if (seconds < 0 && minutes > 0) {

            minutes--;
            seconds += 60;

        }

        if (minutes <= 0 && seconds <= 0) {

            minutes = 0;
            seconds = 0;
            Show_Time ();
            Game_Manager.instance.activate_timeAlertPanel ();
            return;

        }

        // The ticking sound is created once a level; the animation plays again after each reward.
        if (minutes <= 0 && seconds <= 10 && !isWarning) {

            isWarning = true;

            if (warning_animation) {
                warning_animation.Play ();
            }

            if (!isTicking) {
                isTicking = true;
                PlaySound.instance.Create_TimeTicking_AudioSource ();
            }

        }

        Show_Time ();

    }

    public void Disable_Animation () {

        isWarning = false;

        if (warning_animation) {
            warning_animation.Stop ();
        }

    }

    void Show_Time () {

        if (timer_text) {
            timer_text.text = (int) minutes + ":" + ((int) seconds).ToString ("00");
        }

    }

}
