/// <summary>
/// Locks the share button for a while, as Timer_Bundle does for the video button.
/// </summary>
public class Timer_ShareApp : Timer_Bundle {
}
