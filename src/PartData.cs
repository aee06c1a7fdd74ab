/*
 * Manages the upgrade stage, from 0 (STOCK) to 3 (PRO), of one tuning part on the player's current
 * car. The part name is taken from the GameObject's name, and each car stores two values per part
 * through PlayerValues: the equipped stage under that name and the highest bought stage under the
 * name plus "MAX". selectedStage is the stage being shown; stepping up or down within bought
 * stages equips it at once, while stepping past the bought maximum only previews it and shows the
 * buy or can't-buy button. After each change the displayed car reloads its tuning.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartData : MonoBehaviour
{
    public string partName = "";
    private int maxStage;
    private int currStage;
    private int selectedStage;
    public GameObject buttonCanBuy;
    public GameObject buttonCantBuy;
    public GameObject stageText;
    /// <summary>
    /// Indexed by stage number 0 to 3, so it must hold four entries to match the stage names.
    /// </summary>
    public int[] prices = new int[4] { 0, 1000, 4000, 12000 };
    public GameObject parts;
    public Cars cars;


    void Awake()
    {
        UpdateAll();
    }
    public void UpdateAll()
    {
        partName = gameObject.name;
        updateData();
        selectedStage = currStage;
        updateStageText();
        buttonCantBuy.SetActive(false);
        buttonCanBuy.SetActive(false);
        // The object's parent must carry a Parts component, which is used to refresh the money
        // display.
        parts = gameObject.transform.parent.gameObject;
        parts.GetComponent<Parts>().updatePlayerMoney();
    }


    public void updateEnoughMoney()
    {
        // Only acts while a stage beyond the equipped one is being previewed, so owned stages
        // never show a price button.
        if (selectedStage > currStage)
        {
            if (prices[selectedStage] > PlayerValues.playerMoney())
            {
                notEnoughMoney();
            }
            else
            {
                enoughMoney();
            }
        }
    }
    public void upStage()
    {
        updateData();
        // Below the bought maximum, the next stage is already owned and is equipped without
        // payment.
        if (currStage < maxStage)
        {
            currStage++;
            selectedStage = currStage;
            PlayerValues.replaceElementInDataSet(carName(), partName, "" + currStage);
            bought();
        }
        else if (maxStage < 3)
        {
            // Previewing is capped at stage 3; for example with maximum 1 and stage 1, one press
            // previews stage 2 priced 4000.
            if (selectedStage < 3)
            {
                selectedStage++;
            }
            updateStageText();
            if (prices[selectedStage] > PlayerValues.playerMoney() )
            {
                notEnoughMoney();
            }
            else
            {
                enoughMoney();
            }
        }
        parts.GetComponent<Parts>().updatePlayerMoney();
        updateStageText();
        cars.updateCar();
    }
    public void downStage()
    {
        updateData();
        if (selectedStage > 0)
        {
            // With maximum 1, stepping down from a preview of 3 still previews 2, but stepping
            // down from 2 equips owned stage 1.
            if (selectedStage > maxStage + 1)
            {
                selectedStage--;
                if (prices[selectedStage] > PlayerValues.playerMoney())
                {
                    notEnoughMoney();
                }
                else
                {
                    enoughMoney();
                }
            }
            else
            {
                selectedStage--;
                currStage = selectedStage;
                PlayerValues.replaceElementInDataSet(carName(), partName, "" + currStage);
                bought();
            }
        }
        updateStageText();
        // Both button labels get the new price even if the buttons are hidden, so they are current
        // when shown.
        changeTextInButton(buttonCanBuy, "" + prices[selectedStage]);
        changeTextInButton(buttonCantBuy, "" + prices[selectedStage]);
        cars.updateCar();
    }

    private void updateStageText()
    {

        string[] stages = new string[] { "STOCK", "STREET", "RACING", "PRO" };
        stageText.GetComponent<Text>().text = stages[selectedStage];

    }

    private void bought()
    {
        buttonCantBuy.SetActive(false);
        buttonCanBuy.SetActive(false);
    }
    private void enoughMoney()
    {
        buttonCantBuy.SetActive(false);
        buttonCanBuy.SetActive(true);
        changeTextInButton(buttonCanBuy, "" + prices[selectedStage]);
    }
    private void notEnoughMoney()
    {
        buttonCantBuy.SetActive(true);
        changeTextInButton(buttonCantBuy, "" + prices[selectedStage]);
        buttonCanBuy.SetActive(false);
    }

    private void changeTextInButton(GameObject button, string text)
    {
        // Only the first direct child named "Price" is updated; a button without one keeps its old
        // text.
        foreach (Transform child in button.transform)
        {
            //WARNING: cheking the name of the child
            if (child.name == "Price")
            {
                child.GetComponent<Text>().text = text;
                break;
            }
        }
    }

    public void buyUpgrade()
    {
        updateData();
        // Charges only the selected stage's price and records it as both the bought maximum and
        // the equipped stage; the money check is left to which button is shown.
        PlayerValues.spendMoney(prices[selectedStage]);
        PlayerValues.replaceElementInDataSet(carName(), partName + "MAX", "" + selectedStage);
        PlayerValues.replaceElementInDataSet(carName(), partName, "" + selectedStage);
        bought();
        parts.GetComponent<Parts>().updatePlayerMoney();
        // Re-read so currStage and maxStage reflect the values just saved before the panels
        // refresh.
        updateData();
        parts.GetComponent<Parts>().updateButtons();
        cars.updateCar();

    }
    private void updateData()
    {
        maxStage = PlayerValues.elementInDataSet(carName(), partName + "MAX");
        currStage = PlayerValues.elementInDataSet(carName(), partName);

    }
    private string carName()
    {
        // Read on every call, so parts always follow the car currently stored as selected.
        return PlayerValues.getValue("CURRENTCAR");
    }
}
