/*
 * Shows and changes the gearbox mode and the graphics quality level, highlighting the active
 * choice among the option images with the selected and open colours. The gearbox choice is saved
 * to PlayerPrefs under "gearbox", 0 for automatic and 1 for manual, and is applied to the shared
 * RCC settings instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour
{
    public Image AT;
    public Image MN;
    public Image LOW;
    public Image MED;
    public Image HI;

    public Color selected;
    public Color open;

    void OnEnable()
    {
        updateGearbox();
        updateGraphics();
    }


    /// <summary>
    /// Reads the current RCC setting rather than PlayerPrefs, so the highlight matches what driving
    /// will use.
    /// </summary>
    public void updateGearbox()
    {
        if (RCC_Settings.Instance.useAutomaticGear)
        {
            AT.color = selected;
            MN.color = open;
        }
        else
        {
            AT.color = open;
            MN.color = selected;
        }
    }
    public void updateGraphics()
    {
        // Quality level 0 is treated as high and 1 as medium; any other level highlights low.
        int graphics = QualitySettings.GetQualityLevel();
        if (graphics == 0)
        {
            HI.color = selected;
            MED.color = open;
            LOW.color = open;
        }
        else if (graphics == 1)
        {
            HI.color = open;
            MED.color = selected;
            LOW.color = open;
        }
        else
        {
            HI.color = open;
            MED.color = open;
            LOW.color = selected;
        }
    }
    public void useAutomatic()
    {
        RCC_Settings.Instance.useAutomaticGear = true;
        // Saved immediately so the choice is restored on the next start.
        PlayerPrefs.SetInt("gearbox", 0);
        updateGearbox();
    }
    public void useManual()
    {
        RCC_Settings.Instance.useAutomaticGear = false;
        PlayerPrefs.SetInt("gearbox", 1);
        updateGearbox();
    }
    public void setLow()
    {
        // The second argument false skips applying expensive changes right away.
        QualitySettings.SetQualityLevel(2, false);
        updateGraphics();
    }
    public void setMid()
    {
        QualitySettings.SetQualityLevel(1, false);
        updateGraphics();
    }
    public void setHi()
    {
        QualitySettings.SetQualityLevel(0, false);
        updateGraphics();
    }
}
