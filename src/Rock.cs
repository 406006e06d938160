/*
 * Moves a rock down at VerticalSpeed every frame. Once it reaches y -5.5 with rockData set, it
 * removes its entry from RockData and destroys itself.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class Rock : MonoBehaviour
{
    public RockData rockData;
    public float VerticalSpeed;
    public void Checksituation()
    {
        if (transform.position.y <= -5.5f && rockData)
        {
            // The key is the first run of digits in the name, e.g. "Rock12" gives 12.
            int toDelete_ID = int.Parse(Regex.Matches(gameObject.name, "\\d+")[0].Value);
            
            rockData.RockDatas.Remove(toDelete_ID);
            Debug.Log(rockData.RockDatas.Count);
            Destroy(gameObject);
        }
    }
    public void VerticalMove()
    {
        transform.position += -Vector3.up * Time.deltaTime * VerticalSpeed;
    }
    void Update()
    {
        Checksituation();
        VerticalMove();
    }
}
