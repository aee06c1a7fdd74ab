using UnityEngine;

public class General : MonoBehaviour
{

    public Cars cars;

    /// <summary>
    /// Creates a save file 
    /// </summary>
    void CreateSaveFile()
    {
        // the program gets the names of the cars from the Car script
        foreach (string carName in cars.carNames)
        {
            // the program uses the name of the car to create the save names
            PlayerValues.addCarData(carName);
        }
    }

    void Start()
    {
        // Checks the version of the game
        var version = Application.version;
        Debug.Log(version);

        // sets the frame rate so there isnt frame rate 0 problems
        Application.targetFrameRate = 60;

        // Checks if the player has a save file (id est PlayerPrefs).  If there is none creates one by giving it a dummy string and then adding points to the player and also adding data to the first 
        // car in the cars list
        if (!PlayerPrefs.HasKey("havefile"))
        {
            // havefile is written before the version check below, so on a first launch that check
            // also finds no Version and rebuilds the save data a second time.
            PlayerPrefs.SetString("havefile", "true");
            CreateSaveFile();
            PlayerValues.setValue("PLAYERMONEY", "25000");
            PlayerValues.addTurbo();
            PlayerValues.visualUpdate();

            // CURRENTCAR must exist before cars.carPlacer runs at the end of Start, which loads
            // the car by this name.
            PlayerValues.addCar("AE86");
            PlayerValues.setValue("CURRENTCAR", "AE86");
        }

        // Checks the gearbox the user has selected (automatic or manual)
        if (PlayerPrefs.HasKey("gearbox"))
        {
            // 0 means automatic; any other stored value means manual.
            if (PlayerPrefs.GetInt("gearbox") == 0)
            {
                RCC_Settings.Instance.useAutomaticGear = true;
            }
            else
            {
                RCC_Settings.Instance.useAutomaticGear = false;
            }
        }
        else
        {
            // With no stored choice, automatic is the default and is saved.
            PlayerPrefs.SetInt("gearbox", 0);
            RCC_Settings.Instance.useAutomaticGear = true;
        }


        // checks if the user has the key "version", if it doesnt the code creates it and overwrites the save file.  This happens when the user has current save data but the old save data needs to be rewritten
        if (!PlayerPrefs.HasKey("Version") && PlayerPrefs.HasKey("havefile"))
        {
            // Creates the version key and assigns the new version to this key
            PlayerPrefs.SetString("Version", version);
            // rewrites the save file
            CreateSaveFile();
            PlayerValues.addTurbo();
            PlayerValues.visualUpdate();

        }
        // checks if their version is different in the save data and current data, if it is then the game overwrites the save data
        else if (PlayerPrefs.HasKey("Version") && PlayerPrefs.GetString("Version") != version)
        {
            // if thats the case change the version key to the updated version
            PlayerPrefs.SetString("Version", version);
            // rewrites the save file
            CreateSaveFile();
            // Any version mismatch, older or newer, rebuilds the save data for every car in
            // cars.carNames.
            PlayerValues.addTurbo();
            PlayerValues.visualUpdate();

        }

        // Loads the car in the PlayerValues
        cars.carPlacer();


        PlayerPrefs.SetInt("MULT", 1);

    }
}
