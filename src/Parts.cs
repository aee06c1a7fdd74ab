/*
 * Groups the five part panels, refreshing each on enable and relaying money display and
 * affordability updates between them after purchases.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parts : MonoBehaviour
{
    public PartData engine;
    public PartData turbo;
    public PartData brakes;
    public PartData gearbox;
    public PartData weight;
    public Text cash;
    public Cars cars;

    void OnEnable()
    {
        engine.UpdateAll();
        turbo.UpdateAll();
        gearbox.UpdateAll();
        brakes.UpdateAll();
        weight.UpdateAll();
    }
    public void updatePlayerMoney()
    {
        cash.text = "" + PlayerValues.playerMoney();
    }
    public void updateButtons()
    {
        // Recomputes buy buttons on every panel, since spending money on one part can make other
        // previews unaffordable.
        engine.updateEnoughMoney();
        turbo.updateEnoughMoney();
        gearbox.updateEnoughMoney();
        brakes.updateEnoughMoney();
        weight.updateEnoughMoney();
    }
}
