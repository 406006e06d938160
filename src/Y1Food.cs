/*
 * Each frame, destroys this food once it falls to y -5 or below, or once the customer's End flag
 * is set.
 */
using UnityEngine;

public class Y1Food : MonoBehaviour
{
    public CustomerController customerController;
    public void DestroyFood(int threshold)
    {
        if (this.transform.position.y <= threshold)
        {
            Destroy(this.gameObject);
        }
    }

    public void DestroyFoodAtGameEnd()
    {
        if (customerController.End)
        {
            Destroy(this.gameObject);
        }
    }

    private void Update()
    {
        DestroyFood(-5);
        DestroyFoodAtGameEnd();
    }

   
}
