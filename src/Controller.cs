/*
 * Handles a click on a circle. A Right-type circle adds one to the shared score and any other type
 * subtracts one; the circle is destroyed either way.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Controller : MonoBehaviour
{
    private InputSystem_Actions inputSystem;
    public NewMonoBehaviourScript newMonoBehaviourScript;
    [SerializeField]
    private CircleType circleType;

    private void OnMouseDown()
    {
        if (circleType == CircleType.Right)
        {
            Debug.Log("Mouse Right");
            newMonoBehaviourScript.score += 1;
        }
        else 
        {
            Debug.Log("Mouse false");
            newMonoBehaviourScript.score -= 1;
        }
        Destroy(gameObject);
    }

}
