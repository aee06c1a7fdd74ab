/*
 * Swaps this object's Image colour between the selected and open colours whenever Select or
 * Deselect is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeButtonColor : MonoBehaviour
{

    public Color selected;
    public Color open;

    public void Select()
    {
        gameObject.GetComponent<Image>().color = selected;
    }
    public void Deselect()
    {
        gameObject.GetComponent<Image>().color = open;
    }

}
