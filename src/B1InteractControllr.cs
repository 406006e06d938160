/*
 * Switches the UI Button of every light-up button in the sibling B1ButtonData on or off.
 * B1GameMode uses it to freeze a grid during the win pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class B1InteractControllr : MonoBehaviour
{
    private B1ButtonData buttonData;

    private void Awake()
    {
        // Needs B1ButtonData on the same GameObject, because both methods read its ButtonList.
        buttonData = GetComponent<B1ButtonData>();
    }

    //不可交互
    public void UnInteractable()
    {
        foreach (B1LightUpButton item in buttonData.ButtonList)
        {
            item.GetComponent<Button>().interactable = false;
        }
    }
    
    //可交互
    public void Interactable()
    {
        foreach (B1LightUpButton item in buttonData.ButtonList)
        {
            item.GetComponent<Button>().interactable = true;
        }
    }
}
