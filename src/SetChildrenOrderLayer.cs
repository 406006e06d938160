/*
 * Every frame, gives each direct child's Renderer a sorting order equal to its sibling index, so
 * later children draw on top.
 */
using UnityEngine;

public class SetChildrenOrderLayer : MonoBehaviour
{
    void SetOrderLayer()
    {
        for (int x = 0; x < transform.childCount; x++)
        {
            transform.GetChild(x).GetComponent<Renderer>().sortingOrder = x;
        }
    }

    private void Update()
    {
        SetOrderLayer();
    }
}
