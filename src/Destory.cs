/*
 * Destroys its GameObject once it falls to y -10 or lower, checked every frame.
 */
using UnityEngine;

public class Destory : MonoBehaviour
{
    private void DestoryObject()
    {
        if (transform.position.y <= -10)
        {
            Destroy(gameObject);
        }
    }
    void Update()
    {
        DestoryObject();

    }
}
