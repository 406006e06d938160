/*
 * Spawns food while a round is active. Generate loops while InGame is true. When StopGenerateFood
 * is unset and no food sits on the pan, it starts GenerateFood and waits timeInterval; otherwise
 * it checks again each second. GenerateFood spawns Foods[index] after a short delay, then
 * IndexNumber picks the next index, favouring the order entry with the highest count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class GenerateFoods : MonoBehaviour
{
    [Header("脚本")]
    public Y1GenerateBottum GenerateBottum;
    public Y1CheckFood CheckFood;

    [Space]
    [Tooltip("食物列表")] public List<GameObject> Foods;
    [Tooltip("生成食物的时间间隔")][SerializeField] private float timeInterval;

    [Header("food索引")]
    public int index;

    [Header("order列表")] 
    public List<Y1FoodNumber> orderList;
    
    [Header("In game")]
    public bool InGame;

    public IEnumerator Generate()
    {
        while (InGame)
        {
            if (!GenerateBottum.StopGenerateFood && !CheckFood.isFoodOnPan)
            {
                StartCoroutine(GenerateFood());
                yield return new WaitForSeconds(timeInterval);
            }
            else
            {
                yield return new WaitForSeconds(1f);
            }

        }
    }
    
    private IEnumerator GenerateFood()
    {
        yield return new WaitForSeconds(0.2f);
        // This is checked again after the 0.2 s delay, since food may have landed on the pan
        // meanwhile.
        if (!CheckFood.isFoodOnPan)
        {
            GameObject foodObj = Instantiate(Foods[index]);
            Debug.Log(foodObj.transform.position);
            foodObj.SetActive(true);
            index = IndexNumber();
        }
    }

    private int IndexNumber()
    {
        int num = 0;
        int numindex = -1;
        for (int i = 0; i < orderList.Count; i++)
        {
            if (orderList[i].foodNumber > num)
            {
                num = orderList[i].foodNumber;
                numindex = i;
            }
        }

        int randomNum = Random.Range(0, 100);

        // With no positive count, randomNum / 25 gives 0 to 3 evenly, at 25% each.
        if (numindex == -1)
        {
            switch (randomNum / 25)
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                default:
                    return 0;
            }
        }
        else
        {
            // Otherwise, rolls 0 to 59 map to 0 to 3 at 15% each, and rolls 60 to 99 return the
            // top entry (40%). For example, counts [0,2,3,1] give numindex 2, so a roll of 72
            // returns 2 and a roll of 20 returns 1.
            switch (randomNum / 15 )
            {
                case 0:
                    return 0;
                case 1:
                    return 1;
                case 2:
                    return 2;
                case 3:
                    return 3;
                default:
                    return numindex;
            }
        }
    }
}
