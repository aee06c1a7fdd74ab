/*
 * Binds one tuning slider to a field of the current car. On enable it loads the stored value and
 * formats its label. On change it stores the rounded value and calls updateCar on the Cars
 * component. The GameObject's name is used as the field name, so it must match a field seeded by
 * PlayerValues.addCarData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TuningSlider : MonoBehaviour
{
	public Slider thisSlider;

	public string name;

	public Cars cars;

	public Text label;

	private float maxTurboPSI = -1f;

	private void OnEnable()
	{
		thisSlider = gameObject.GetComponent<Slider>();
		name = gameObject.name;
		thisSlider.value = PlayerValues.elementInDataSet(carName(), name);
		if (name == "FRONTCAMBER")
		{
			FrontCamber();
		}
		else if (name == "REARCAMBER")
		{
			RearCamber();
		}
		else if (name == "BRAKEPRESSURE")
		{
			BrakePressureText();
		}
		else if (name == "BRAKEBIAS")
		{
			BrakeBalance();
		}
		else if (name == "TURBOPSI")
		{
			// Turbo level times 0.715 gives tenths of a psi per slider step. Level 2 gives 1.43,
			// so slider 100 shows 14.3 psi; level 0 gives 0, which TurboText reports as no turbo.
			maxTurboPSI = PlayerValues.elementInDataSet(PlayerValues.getValue("CURRENTCAR"), "TURBO") * 7.15f / 10f;
			TurboText();
			if (maxTurboPSI < 0.1f)
			{
				maxTurboPSI = -1f;
			}
		}
		else if (name == "FRONTSUSPENSION")
		{
			FrontSuspension();
		}
		else if (name == "REARSUSPENSION")
		{
			RearSuspension();
		}
	}

	public void valChanged()
	{
		Debug.Log(thisSlider.value);
		// Saved as a whole number, so a slider value of 16.6 is stored as 17.
		PlayerValues.replaceElementInDataSet(carName(), name, "" + (int)Math.Round(thisSlider.value));
		cars.updateCar();
	}

	private string carName()
	{
		return PlayerValues.getValue("CURRENTCAR");
	}

	public void FrontCamber()
	{
		// Stored positions are mirrored around 10: a stored 15 shows -5° and 8 shows 2°.
		label.text = "FRONT CAMBER: " + (10f - thisSlider.value) + "°";
	}

	public void RearCamber()
	{
		label.text = "REAR CAMBER: " + (10f - thisSlider.value) + "°";
	}

	public void BrakePressureText()
	{
		label.text = "BRAKE PRESSURE: " + thisSlider.value + "%";
	}

	public void TurboText()
	{
		// 143 tenths of a psi print as "14.3".
		int tenthsOfPsi = (int)(maxTurboPSI * thisSlider.value);
		if (maxTurboPSI > 0.5f)
		{
			label.text = "TURBO: " + tenthsOfPsi / 10 + "." + tenthsOfPsi % 10 + " psi";
		}
		else
		{
			label.text = "TURBO: NO TURBO";
			// Without a turbo the slider is pinned at 100.
			thisSlider.value = 100f;
		}
	}

	public void BrakeBalance()
	{
		label.text = "BRAKE BALANCE: " + thisSlider.value + "%";
	}

	public void FrontSuspension()
	{
		// 17 is the zero height: 20 shows "+3 cm", and 14 shows "-3 cm" because a negative number
		// prints its own sign.
		string sign = thisSlider.value > 17f ? "+" : "";
		label.text = "FRONT HEIGHT: " + sign + (thisSlider.value - 17f) + " cm";
	}

	public void RearSuspension()
	{
		string sign = thisSlider.value > 17f ? "+" : "";
		label.text = "REAR HEIGHT: " + sign + (thisSlider.value - 17f) + " cm";
	}
}
