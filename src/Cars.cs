using UnityEngine;
using UnityEngine.UI;

public class Cars : MonoBehaviour
{
    public Transform carPlace;
    public GameObject currentCar;
    public GameObject canBuy;
    public GameObject cantBuy;
    public GameObject selectCar;
    public GameObject testDrive;
    public string[] carNames;
    public int[] carPrices;
    /// <summary>
    /// Position of the shown car in carNames; next and previous step from it and prices are read at
    /// the same index.
    /// </summary>
    private int indexOfCar;

    public Text cash;
    public Text canBuyText;
    public Text cantBuyText;
    public Text selected;



    void Start()
    {
        carPlacer();
    }

    void OnEnable()
    {
        updatePlayerMoney();
    }

    public void updatePlayerMoney()
    {
        cash.text = "" + PlayerValues.playerMoney();
    }
    public void carPlacer()
    {
        // Destroys the previous car and loads a car that has been put in PlayerPrefs and instanciates the car on the location(carPlace is a created position and Resources.load gets the prefab from the Resources file located in Assets/Resources)
        Destroy(currentCar);
        string carnameinpp = PlayerValues.getValue("CURRENTCAR");
        // Keeps indexOfCar on the saved car so browsing starts from it.
        indexOfCar = System.Array.IndexOf(carNames, carnameinpp);
        currentCar = Instantiate(Resources.Load("MENUCARS/" + carnameinpp), carPlace.position, carPlace.rotation) as GameObject;
        PlayerValues.currentCarObject = currentCar;
        updateButtons();
        updatePlayerMoney();
    }

    /// <summary>
    /// Three states: owned shows Select, affordable shows Buy with the price, otherwise the locked
    /// button shows the price.
    /// </summary>
    public void updateButtons()
    {
        if (PlayerValues.isCarBought(carNames[indexOfCar]))
        {
            selectCar.SetActive(true);
            // Only the saved current car reads SELECTED; an owned but unselected car reads SELECT.
            if (carNames[indexOfCar] == PlayerValues.getValue("CURRENTCAR"))
            {
                selected.text = "SELECTED";
            }
            else
            {
                selected.text = "SELECT";
            }
            canBuy.SetActive(false);
            cantBuy.SetActive(false);
        }
        else if (carPrices[indexOfCar] <= PlayerValues.playerMoney())
        {
            selectCar.SetActive(false);
            canBuy.SetActive(true);
            canBuyText.text = "" + carPrices[indexOfCar];
            cantBuy.SetActive(false);
        }
        else
        {
            selectCar.SetActive(false);
            canBuy.SetActive(false);
            cantBuy.SetActive(true);
            cantBuyText.text = "" + carPrices[indexOfCar];
        }
        updatePlayerMoney();

    }
    /// <summary>
    /// At the last car nothing changes except the money text.
    /// </summary>
    public void nextCarReplacer()
    {
        // Destroys the previous car and loads a car from the carNames[] thats above on the list(+1) and instanciates the car on the location(carPlace is a created position and Resources.load gets the prefab from the Resources file located in Assets/Resources)
        if (indexOfCar < carNames.Length - 1)
        {
            Destroy(currentCar);
            indexOfCar++;
            currentCar = Instantiate(Resources.Load("MENUCARS/" + carNames[indexOfCar]), carPlace.position, carPlace.rotation) as GameObject;
            PlayerValues.currentCarObject = currentCar;
            updateButtons();
        }
        updatePlayerMoney();

    }
    /// <summary>
    /// At the first car nothing changes except the money text.
    /// </summary>
    public void previousCarReplacer()
    {
        // Destroys the previous car and loads a car from the carNames[] that is below on the list(-1) and instanciates the car on the location(carPlace is a created position and Resources.load gets the prefab from the Resources file located in Assets/Resources)

        if (indexOfCar > 0)
        {
            Destroy(currentCar);
            indexOfCar--;
            currentCar = Instantiate(Resources.Load("MENUCARS/" + carNames[indexOfCar]), carPlace.position, carPlace.rotation) as GameObject;
            PlayerValues.currentCarObject = currentCar;
            updateButtons();
        }
        updatePlayerMoney();

    }
    public void selectCarFunc()
    {
        // Assigns a car into saving data

        PlayerValues.setValue("CURRENTCAR", carNames[indexOfCar]);
        updateButtons();
    }
    /// <summary>
    /// Money is not checked here; the Buy button is only shown by updateButtons when the price is
    /// affordable. Buying also makes the car current.
    /// </summary>
    public void buyCar()
    {
        PlayerValues.spendMoney(carPrices[indexOfCar]);
        PlayerValues.addCar(carNames[indexOfCar]);
        selectCarFunc();
        updatePlayerMoney();
    }
    /// <summary>
    /// Flags a test drive of the shown car: the next track spawns it in place of the current car
    /// (SpawnPoint reads TestDrive and TestCar).
    /// </summary>
    public void testDriveCar()
    {
        PlayerPrefs.SetInt("TestDrive", 43);
        PlayerPrefs.SetString("TestCar", carNames[indexOfCar]);
    }
    public void updateCar()
    {
        // Reloads tuning stages on the shown car after a part stage changes; the car prefab needs
        // an RCC_CarControllerV3.
        currentCar.GetComponent<RCC_CarControllerV3>().TuningStageLoad();
    }
}
