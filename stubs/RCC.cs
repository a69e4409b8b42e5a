// Plain stand-in for the car-physics asset's classes that the game calls (RCC_CarControllerV3,
// RCC_Settings, RCC_CameraConfig, RCC_Camera): no physics; they keep the values the game sets,
// move the car where it is told and print what a player would notice.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float engineTorque, maxspeed, minEngineRPM, maxEngineRPM, brakeTorque;
    public float NoS;
    public Transform spawn_point;

    /// <summary>
    /// Puts the car at spawn_point, facing its way.
    /// </summary>
    public void resetCar_at_CheckPoint()
    {
        transform.position = spawn_point.position;
        transform.rotation = spawn_point.rotation;
        Debug.Log(name + " reset at " + spawn_point.name);
    }

    /// <summary>
    /// Sets the car upright where it stands, keeping its heading.
    /// </summary>
    public void resetCarPosition()
    {
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        Debug.Log(name + " set upright");
    }

    public void sound_off()
    {
        Debug.Log(name + " engine sound off");
    }
}

public class RCC_Settings
{
    public enum MobileController
    {
        TouchScreen,
        Gyro,
        SteeringWheel
    }

    static RCC_Settings instance;

    public static RCC_Settings Instance
    {
        get { return instance ?? (instance = new RCC_Settings()); }
    }

    public MobileController mobileController;
}

/// <summary>
/// Cycles the car's camera views: third person, top, first person.
/// </summary>
public class RCC_CameraConfig : MonoBehaviour
{
    public int camera_mode;

    public void switch_current_camera()
    {
        camera_mode = (camera_mode + 1) % 3;
        Debug.Log("Camera view: " + camera_mode);
    }
}

public class RCC_Camera : MonoBehaviour
{
    public void Level_CompleteRotation()
    {
        Debug.Log("Camera: level complete rotation");
    }
}
