using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the brake zones and draws them as gizmos in the editor.
/// </summary>
[AddComponentMenu("BoneCracker Games/Realistic Car Controller/AI/Brake Zones Container")]
public class RCC_AIBrakeZonesContainer : MonoBehaviour {

    public List<Transform> brakeZones = new List<Transform>();

    void OnDrawGizmos()
    {

        for (int i = 0; i < brakeZones.Count; i++)
        {

            // The per-zone matrix makes the cube follow each zone's position, rotation and scale.
            // Every entry needs a BoxCollider, or reading size throws.
            Gizmos.matrix = brakeZones[i].transform.localToWorldMatrix;
            Gizmos.color = new Color(1, 0, 0, .25f);
            Vector3 s = brakeZones[i].GetComponent<BoxCollider>().size;
            Gizmos.DrawCube(Vector3.zero, s);

        }

    }

}
