/*
 * Destroys every child under this transform when a round ends.
 */
using UnityEngine;

public class GenerateParent : MonoBehaviour
{
    public void DestoryChildren()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
