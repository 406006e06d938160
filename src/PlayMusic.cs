/*
 * Wraps the AudioSource on the same GameObject so other code or UI events can start and stop it.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour
{
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    public void Play()
    {
        audioSource.Play();
    }

    public void Stop()
    {
        audioSource.Stop();
    }
}
