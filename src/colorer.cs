/*
 * Paints one material with the picker's colour whenever UpdateColor runs.
 */
using UnityEngine;

public class colorer : MonoBehaviour {

	public Material mat;
	public ColorPicker picker;
	public Color currCol;

	public void UpdateColor() {
		currCol = colorConverter(picker.getRGB());
			mat.color = currCol;
		Debug.Log (picker.getRGB());
	}

	Color colorConverter (string color) {
		// For example, "100.50.0" becomes (1, 0.5, 0): each integer is divided by 100.
		string[] tmp = color.Split ('.');
		Color rColor = new Color(System.Convert.ToInt32(tmp[0])/100.0f, System.Convert.ToInt32(tmp[1])/100.0f, System.Convert.ToInt32(tmp[2])/100.0f);
		return rColor;
	}


}
