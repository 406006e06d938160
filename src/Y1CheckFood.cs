/*
 * Tracks whether a food-layer collider is inside this trigger: a stay sets isFoodOnPan, and any
 * food leaving clears it until another stay callback sets it again.
 */
using UnityEngine;

public class Y1CheckFood : MonoBehaviour
{
    public bool isFoodOnPan;
    public LayerMask FoodLayer;
    private void OnTriggerStay2D(Collider2D collision)
    {
        if(((1<<collision.gameObject.layer) & FoodLayer) != 0)
        {
            isFoodOnPan = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (((1 << collision.gameObject.layer) & FoodLayer) != 0)
        {
            isFoodOnPan = false;
        }
    }
}
