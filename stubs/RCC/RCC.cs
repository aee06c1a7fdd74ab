// Stand-in for the Realistic Car Controller (RCC), which can't be had here: the settings, the camera
// and the car controller with only the members the game calls, and no physics. The example sets what
// the vehicle physics would report (steerAngle, caliperRotationAngle, speed).
using System.Collections.Generic;
using UnityEngine;

public class RCC_Settings
{
    public static RCC_Settings Instance { get; } = new RCC_Settings();

    public bool useAutomaticGear = true;
}

public class RCC_Camera : MonoBehaviour
{
    /// <summary>
    /// The car the camera follows.
    /// </summary>
    public Transform playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
    static readonly string[] tuningElements = { "ENGINE", "TURBO", "TRANSMISSION", "BRAKES", "WEIGHT", "TURBOPSI", "BRAKEBIAS",
        "BRAKEPRESSURE", "FRONTSUSPENSION", "REARSUSPENSION", "FRONTCAMBER", "REARCAMBER" };

    /// <summary>
    /// The front wheels' largest steering angle.
    /// </summary>
    public float steerAngle;

    /// <summary>
    /// The front wheels' steering angle now.
    /// </summary>
    public float caliperRotationAngle;

    /// <summary>
    /// In km/h.
    /// </summary>
    public float speed;

    /// <summary>
    /// The tuning last loaded, by element.
    /// </summary>
    public Dictionary<string, int> tuning = new Dictionary<string, int>();

    /// <summary>
    /// Loads the tuning of the car named by CURRENTCAR.
    /// </summary>
    public void TuningStageLoad()
    {
        string carName = PlayerValues.getValue("CURRENTCAR");
        tuning = new Dictionary<string, int>();
        foreach (string element in tuningElements)
        {
            tuning[element] = PlayerValues.elementInDataSet(carName, element);
        }
    }
}
