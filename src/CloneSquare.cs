/*
 * Every Fulltime seconds, checked each frame, spawns a copy of one of two circle prefabs at a
 * randomly chosen spawn point.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloneSquare : MonoBehaviour
{
    public List<GameObject> Circles;
    public List<GameObject> BornPlace;
    [SerializeField]
    private float Fulltime;
    private float timecounter;
    [SerializeField]
    private int number;
    public void Clone()
    {
        // The integer form of Random.Range excludes 10, giving 0 to 9. Values 0 to 7 pick
        // Circles[0], so 80% of spawns use it and 20% use Circles[1].
        number = Random.Range(0,10);
        GameObject Circle;
        if (number <= 7)
        {
            Circle = Circles[0];
        }
        else
        {
            Circle = Circles[1];
        }
        Instantiate(Circle, BornPlace[Random.Range(0, BornPlace.Count)].transform.position, Quaternion.identity).SetActive(true) ;
    }
    public void Generate()
    {
        // timecounter starts at zero, so the first circle spawns on the first frame.
        timecounter -= Time.deltaTime;
        if (timecounter <= 0)
        {
            Clone();
            timecounter = Fulltime;
        }
    }
    void Update()
    {
        Generate();
    }

}
