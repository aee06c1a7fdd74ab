using UnityEngine;

/// <summary>
/// Brake zone that AI vehicles will slow down if driving over it.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zone")]
public class RCC_AIBrakeZone : MonoBehaviour {

    /// <summary>
    /// The class holds only this value and has no behaviour of its own.
    /// </summary>
    public float targetSpeed = 50f;     // Target speed in KM/H.

}
