using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Holds the colour being picked, with a hue slider and a saturation/value box. Colours go in and out
/// as "R.G.B", each part 0 to 100, the form PlayerValues keeps paints in.
/// </summary>
public class ColorPicker : MonoBehaviour
{
    public Slider hueSlider;
    public SVBoxSlider boxSlider;
    /// <summary>
    /// Raised when the colour changes; the garage wires it to Visuals.UpdateColor and colorer.UpdateColor.
    /// </summary>
    public UnityEvent onValueChanged = new UnityEvent();

    private Color color;
    private float hue;
    private float saturation;
    private float value;
    /// <summary>
    /// Set while UpdateScroller moves the controls, so that moving them leaves the colour as it is.
    /// </summary>
    private bool updatingScroller;

    void Awake()
    {
        hueSlider.onValueChanged.AddListener(HueChanged);
    }

    public void setColor(string rgb)
    {
        string[] parts = rgb.Split('.');
        color = new Color(Convert.ToInt32(parts[0]) / 100f, Convert.ToInt32(parts[1]) / 100f, Convert.ToInt32(parts[2]) / 100f);
    }

    /// <summary>
    /// Rounded to whole percents, so that a colour given to setColor comes back unchanged.
    /// </summary>
    public string getRGB()
    {
        return Math.Round(color.r * 100) + "." + Math.Round(color.g * 100) + "." + Math.Round(color.b * 100);
    }

    public void RGBChanged()
    {
        HsvColor hsv = HSVUtil.ConvertRgbToHsv(color);
        hue = hsv.normalizedH;
        saturation = hsv.normalizedS;
        value = hsv.normalizedV;
    }

    public void UpdateScroller()
    {
        updatingScroller = true;
        hueSlider.value = hue;
        boxSlider.MovePoint(saturation, value);
        updatingScroller = false;
    }

    public void SendChangedEvent()
    {
        onValueChanged.Invoke();
    }

    /// <summary>
    /// The point the player set in the SVBoxSlider.
    /// </summary>
    public void AssignSaturationValue(float newSaturation, float newValue)
    {
        saturation = newSaturation;
        value = newValue;
        HSVChanged();
    }

    private void HueChanged(float newHue)
    {
        if (updatingScroller)
        {
            return;
        }
        hue = newHue;
        HSVChanged();
    }

    private void HSVChanged()
    {
        // The hue slider runs 0 to 1; HSVUtil takes degrees.
        color = HSVUtil.ConvertHsvToRgb(hue * 360, saturation, value, 1f);
        SendChangedEvent();
    }
}
