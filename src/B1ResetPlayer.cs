/*
 * Turns off every button of the sibling B1ButtonData. It clears isSelected and sets each button's
 * own unselected color directly, without going through the row-and-column toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class B1ResetPlayer : MonoBehaviour 
{
    private B1ButtonData buttonData;

    private void Awake()
    {
        buttonData = GetComponent<B1ButtonData>();
    }

    public void ResetPlayer()
    {
        foreach (B1LightUpButton item in buttonData.ButtonList)
        {
            item.isSelected = false;
            item.GetComponent<Image>().color = item.unselectedColor;
        }
    }
}
