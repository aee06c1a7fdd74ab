/*
 * Scales a particle system's simulation speed with car speed, never letting it drop below normal
 * speed.
 */
using UnityEngine;

public class ParticleSpeedController : MonoBehaviour
{
    public ParticleSystem system;

    private float simSpeed = 1;


    void Update()
    {
        ParticleSystem.MainModule sys = system.main;
        // A speed of 48 gives 2x. Any speed below 24 is clamped to 1x.
        simSpeed = SpeedController.currentCarSpeed / 24f;
        if(simSpeed<1)
        {
            sys.simulationSpeed = 1f;
        }
        else
        {
            sys.simulationSpeed = simSpeed;
        }
    }
}
