/*
 * Paints this car's body parts from saved data on Awake and again each time the object is enabled.
 * UpdateVisuals picks one of four body materials by the stored PAINTTYPE index and colours it from
 * the stored BODYCOLOR string.
 */
using System;
using UnityEngine;

public class VisualLoader : MonoBehaviour
{
	public Material bodyMATE;

	public Material bodyGLOSS;

	public Material bodyMETALLIC;

	public Material bodyCHROME;

	public Material rimsMATE;

	public Material rimsGLOSS;

	public Material rimsMETALLIC;

	public Material rimsCHROME;

	public string thisCarName;

	public GameObject[] bodyParts;

	private Material currMaterial;

	private void OnEnable()
	{
		UpdateVisuals();
	}

	private void Awake()
	{
		UpdateVisuals();
	}

	public void UpdateVisuals()
	{
		Material[] bodyMats = new Material[4] { bodyMATE, bodyGLOSS, bodyMETALLIC, bodyCHROME };
		// PAINTTYPE must be 0 to 3. The colour is set on the chosen material object itself, so
		// every renderer sharing that material shows it.
		currMaterial = bodyMats[PlayerValues.elementInDataSet(thisCarName, "PAINTTYPE")];
		currMaterial.color = colorConverter(PlayerValues.paintInDataSet(thisCarName, "BODYCOLOR"));
		for (int i = 0; i < bodyParts.Length; i++)
		{
			bodyParts[i].GetComponent<Renderer>().material = currMaterial;
		}
	}

	private Color colorConverter(string color)
	{
		string[] parts = color.Split('.');
		// Each part is a percentage: "95.95.95" becomes 0.95 for red, green and blue. A string
		// with fewer than three parts throws IndexOutOfRangeException.
		return new Color(Convert.ToInt32(parts[0]) / 100f, Convert.ToInt32(parts[1]) / 100f, Convert.ToInt32(parts[2]) / 100f);
	}

	private string carName()
	{
		return PlayerValues.getValue("CURRENTCAR");
	}
}
