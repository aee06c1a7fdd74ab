using UnityEngine;

/// <summary>
/// On a track: each frame hands the speed of the car that the camera follows to the particle effects.
/// </summary>
public class SpeedController : MonoBehaviour
{
    public static float currentCarSpeed;

    /// <summary>
    /// The scene's RCC_Camera; SpawnPoint sets the car it follows.
    /// </summary>
    public RCC_Camera carCamera;

    void Update()
    {
        currentCarSpeed = carCamera.playerCar.GetComponent<RCC_CarControllerV3>().speed;
    }
}
