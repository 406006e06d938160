/*
 * Exposes a ShakeCamera slot for assignment in the Inspector, alongside a private shaking flag.
 */
using UnityEngine;

public class OnTheFood : MonoBehaviour
{
    public ShakeCamera shakeCamera;
    bool isShaking = false;

    private void OnCollisionEnter2D(Collision2D collision)
    {
    }
}
