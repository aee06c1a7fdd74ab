/*
 * Drives the paint and rim menu for the car named by CURRENTCAR. isBody chooses whether the picker
 * edits the body or the rims. currMaterial is the material that picker colours are written to.
 * Each choice is saved to PlayerValues first, and then VisualLoader or CaliperRotator is asked to
 * refresh, so they read the new value. The rim model steps through indices 0 to 15 and is saved
 * under CURRENTRIMS.
 */
using UnityEngine;
using UnityEngine.UI;

public class Visuals : MonoBehaviour
{

    public Material bodyMATE;
    public Material bodyGLOSS;
    public Material bodyMETALLIC;
    public Material bodyCHROME;
    public Material rimsMATE;
    public Material rimsGLOSS;
    public Material rimsMETALLIC;
    public Material rimsCHROME;

    public ColorPicker picker;
    public Image BodyIM;
    public Image RimsIM;
    public Image MateIM;
    public Image GlossIM;
    public Image MetallicIM;
    public Image ChromeIM;
    public Color selected;
    public Color open;

    private GameObject currentCar;
    /// <summary>
    /// Upper bound for selectedRims. With 16 here, nextRims stops at 15.
    /// </summary>
    private int countOfRims = 16;
    public int currentRims = 0;
    public int selectedRims = 0;
    public bool isBody = true;
    public Material currMaterial;
    public SVBoxSlider boxSlider;
    public Color currCol;
    public Cars cars;

    private void OnEnable()
    {
        currentCar = cars.currentCar;
        currentRims = PlayerValues.elementInDataSet(carName(), "CURRENTRIMS");
        selectedRims = currentRims;
        isBody = true;
        Material[] mats = new Material[] { bodyMATE, bodyGLOSS, bodyMETALLIC, bodyCHROME};
        // PAINTTYPE indexes the mats array in this order: 0 mate, 1 gloss, 2 metallic, 3 chrome.
        currMaterial = mats[PlayerValues.elementInDataSet(carName(),"PAINTTYPE")];
        picker.setColor(PlayerValues.paintInDataSet(carName(), "BODYCOLOR"));
        currCol = colorConverter(picker.getRGB());
        currMaterial.color = currCol;
        Debug.Log("Enabled");
        picker.RGBChanged();
        picker.SendChangedEvent();
        picker.UpdateScroller();
        // selectBody reloads the picker with the same BODYCOLOR and also highlights the saved
        // paint button.
        selectBody();
    }

    /// <summary>
    /// Clears all four paint buttons, then highlights the one at the saved index for the part being
    /// edited. For example, a RIMSPAINTTYPE of 3 highlights ChromeIM when isBody is false.
    /// </summary>
    void updateButtonColors(bool isBody)
    {
        int paintButtonID = PlayerValues.elementInDataSet(carName(), "PAINTTYPE");
        int rimsPaintButtonID = PlayerValues.elementInDataSet(carName(), "RIMSPAINTTYPE");
        Image[] buttons = new Image[] { MateIM, GlossIM, MetallicIM, ChromeIM};
        for(int i = 0; i < 4; i++)
        {
            buttons[i].color = open;
        }
        if (isBody)
        {
            buttons[paintButtonID].color = selected;
        }
        else
        {
            buttons[rimsPaintButtonID].color = selected;
        }
    }

    public void UpdateColor()
    {
        currCol = colorConverter(picker.getRGB());
        currMaterial.color = currCol;
        
        if (isBody)
        {
            // The colour is stored as the picker's dot-separated string, the same format
            // colorConverter parses.
            PlayerValues.replaceElementInDataSet(carName(), "BODYCOLOR", picker.getRGB());
        }
        else
        {
            PlayerValues.replaceElementInDataSet(carName(), "RIMSCOLOR", picker.getRGB());
            // The colour must be saved before this call, because UpdateRimsColor re-reads
            // RIMSCOLOR from PlayerValues.
            PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRimsColor();
        }
        Debug.Log(picker.getRGB() + "From color update");
    }

    Color colorConverter(string color)
    {
        // For example, "100.50.0" becomes (1, 0.5, 0): each integer is divided by 100.
        string[] tmp = color.Split('.');
        Color rColor = new Color(System.Convert.ToInt32(tmp[0]) / 100.0f, System.Convert.ToInt32(tmp[1]) / 100.0f, System.Convert.ToInt32(tmp[2]) / 100.0f);
        return rColor;
    }
    string carName()
    {
        // Every data-set key in this class is the name stored under CURRENTCAR.
        return PlayerValues.getValue("CURRENTCAR");
    }

    public void selectMate()
    {
        currMaterial = isBody ? bodyMATE : rimsMATE;
        // Saves index 0, matching rimsMATE's position in CaliperRotator's array. Both refreshes
        // below run whether body or rims are being edited.
        PlayerValues.replaceElementInDataSet(carName(), isBody ? "PAINTTYPE" : "RIMSPAINTTYPE", "" + 0);
        currentCar.GetComponent<VisualLoader>().UpdateVisuals();
        PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRimsColor();
        MateIM.color = selected;
        GlossIM.color = open;
        MetallicIM.color = open;
        ChromeIM.color = open;
    }
    public void selectGloss()
    {
        // Same as selectMate, but with index 1 for gloss.
        currMaterial = isBody ? bodyGLOSS : rimsGLOSS;
        PlayerValues.replaceElementInDataSet(carName(), isBody ? "PAINTTYPE" : "RIMSPAINTTYPE", "" + 1);
        currentCar.GetComponent<VisualLoader>().UpdateVisuals();
        PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRimsColor();
        MateIM.color = open;
        GlossIM.color = selected;
        MetallicIM.color = open;
        ChromeIM.color = open;
    }
    public void selectMetallic()
    {
        currMaterial = isBody ? bodyMETALLIC : rimsMETALLIC;
        // Same as selectMate, but with index 2 for metallic.
        PlayerValues.replaceElementInDataSet(carName(), isBody ? "PAINTTYPE" : "RIMSPAINTTYPE", "" + 2);
        currentCar.GetComponent<VisualLoader>().UpdateVisuals();
        PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRimsColor();
        MateIM.color = open;
        GlossIM.color = open;
        MetallicIM.color = selected;
        ChromeIM.color = open;
    }

    public void selectChrome()
    {
        currMaterial = isBody ? bodyCHROME : rimsCHROME;
        // Same as selectMate, but with index 3 for chrome.
        PlayerValues.replaceElementInDataSet(carName(), isBody ? "PAINTTYPE" : "RIMSPAINTTYPE", "" + 3);
        currentCar.GetComponent<VisualLoader>().UpdateVisuals();
        PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRimsColor();
        MateIM.color = open;
        GlossIM.color = open;
        MetallicIM.color =  open;
        ChromeIM.color = selected;
    }

    public void selectRims()
    {
        isBody = false;
        RimsIM.color = selected;
        BodyIM.color = open;
        Material[] rimsMats = new Material[] { rimsMATE, rimsGLOSS, rimsMETALLIC, rimsCHROME };
        // currMaterial switches to the saved rim material, so later UpdateColor calls recolour the
        // rims instead of the body.
        currMaterial = rimsMats[PlayerValues.elementInDataSet(carName(), "RIMSPAINTTYPE")];
        picker.setColor(PlayerValues.paintInDataSet(carName(), "RIMSCOLOR"));
        picker.RGBChanged();
        picker.SendChangedEvent();
        picker.UpdateScroller();
        updateButtonColors(false);
    }
    public void selectBody()
    {
        isBody = true;
        RimsIM.color = open;
        BodyIM.color = selected;
        Material[] bodyMats = new Material[] { bodyMATE, bodyGLOSS, bodyMETALLIC, bodyCHROME };
        // Restores the body material chosen by the saved PAINTTYPE, undoing a previous selectRims.
        currMaterial = bodyMats[PlayerValues.elementInDataSet(carName(), "PAINTTYPE")];
        picker.setColor(PlayerValues.paintInDataSet(carName(), "BODYCOLOR"));
        picker.RGBChanged();
        picker.SendChangedEvent();
        picker.UpdateScroller();
        updateButtonColors(true);
    }

    // Buttons for selecting rims models
    public void nextRims()
    {
        // Stops at countOfRims - 1. previousRims stops at 0.
        if(selectedRims < countOfRims - 1)
        {
            selectedRims++;
            rimsButtonController();
            // Saved before UpdateRims, because UpdateRims reads CURRENTRIMS to choose the prefab.
            PlayerValues.replaceElementInDataSet(carName(), "CURRENTRIMS", "" + selectedRims);
            PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRims();
        }
    }
    public void previousRims()
    {
        if (selectedRims > 0)
        {
            selectedRims--;
            rimsButtonController();
            PlayerValues.replaceElementInDataSet(carName(), "CURRENTRIMS", "" + selectedRims);
            PlayerValues.currentCarObject.GetComponent<CaliperRotator>().UpdateRims();
        }
    }

    public void selectRimsModel()
    {
        // Until this runs, currentRims keeps the value OnEnable loaded, even though nextRims and
        // previousRims have already saved selectedRims.
        currentRims = selectedRims;
        PlayerValues.replaceElementInDataSet(carName(), "CURRENTRIMS", "" + currentRims);
        rimsButtonController();
    }

    public void buyRims()
    {
        rimsButtonController();
    }

    public void rimsButtonController()
    {
        
    }
}
