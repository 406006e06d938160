/*
 * Freezes the game by setting Time.timeScale to 0 when a Player-tagged collider enters this
 * trigger, or once Score reaches 50.
 */
using UnityEngine;

public class GameMode : MonoBehaviour
{
    public Score Score;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Time.timeScale = 0;
        }

    }
    private void CheckWin()
    {
        if (Score.score >= 50)
        {
            Debug.Log("You Win!");
            Time.timeScale = 0;
        }
    }
    void Update()
    {
        CheckWin();

    }
}
