using System;
using UnityEngine;

/// <summary>
/// The colour picker's saturation/value box: saturation runs across it and value up it, each 0 to 1.
/// </summary>
public class SVBoxSlider : MonoBehaviour
{
    public ColorPicker picker;
    public float saturation;
    public float value;

    /// <summary>
    /// The player sets a point in the box, and the picker takes it.
    /// </summary>
    public void SetPoint(float newSaturation, float newValue)
    {
        MovePoint(newSaturation, newValue);
        picker.AssignSaturationValue(saturation, value);
    }

    /// <summary>
    /// Moves the point without telling the picker.
    /// </summary>
    public void MovePoint(float newSaturation, float newValue)
    {
        saturation = Math.Clamp(newSaturation, 0f, 1f);
        value = Math.Clamp(newValue, 0f, 1f);
    }
}
