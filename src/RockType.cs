/*
 * Picks Rocks[0] or Rocks[1] as the next rock prefab, with Rocks[1] growing likelier as the score
 * rises. Up to 10 points it is always Rocks[0]. Above that, Rocks[0] has an 80% chance up to 20,
 * 70% up to 30, 60% up to 40 and 50% beyond.
 */
using UnityEngine;
using System.Collections.Generic;

public class RockType : MonoBehaviour
{
    public Score Score;
    public GameObject ChooseType(List<GameObject> rockTypes)
    {
        if (Score.score <= 10)
        {
            return rockTypes[0];
        }
        else if (Score.score <= 20)
        {
            if (Random.Range(0f, 1f) <= 0.8f)
            {
                return rockTypes[0];
            }
            else
            {
                return rockTypes[1];
            }
        }
        else if (Score.score <= 30)
        {
            // A score of 25 lands here: a draw of 0.7 or less, about 70% of the time, gives
            // Rocks[0].
            if (Random.Range(0f, 1f) <= 0.7f)
            {
                return rockTypes[0];
            }
            else
            {
                return rockTypes[1];
            }
        }
        else if (Score.score <= 40)
        {
            if (Random.Range(0f, 1f) <= 0.6f)
            {
                return rockTypes[0];
            }
            else
            {
                return rockTypes[1];
            }
        }
        else 
        {
            if (Random.Range(0f, 1f) <= 0.5f)
            {
                return rockTypes[0];
            }
            else
            {
                return rockTypes[1];
            }
        }
    }
}
