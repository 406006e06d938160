/*
 * Spawns falling rocks as children of this object, kept apart from one another, and records each
 * one's ID and position in the RockData on the same object. Awake places _numOfRocks rocks: the
 * first at (0, -4) and the rest at random spots. Once StratIEnumerator is called, a coroutine adds
 * a rock at the top every 0.3 to 1 s. Each rock is named "Rock" plus its ID, and Rock and RockData
 * parse that name to find its dictionary entry.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class GenerateRock : MonoBehaviour
{
    [Header("脚本")]
    private RockData rockData;
    private RockType rockType;
    public GravityControl gravityControl;
    [Space]
    private int RockID;
    [Space]
    [Header("Rock Prefab")]
    public List<GameObject> Rocks;
    [Space]
    [SerializeField]
    private int _numOfRocks;
    [Space]
    [Tooltip("石头的距离乘数")]
    [SerializeField]
    [Range(1, 3)]
    private float RocksInitMultipier;
    [SerializeField]
    [Range(1, 3)]
    private float RocksAddmultiplier;
    [Space]
    [Tooltip("石头的X值范围")]
    [SerializeField]
    private float _RangeX;
    [Tooltip("石头的Y值范围")]
    [SerializeField]
    private float _RangeY;
    [Space]
    [Tooltip("石头之间的最小距离")]
    private float _MinDistance;
    void Awake()
    {
        rockData = GetComponent<RockData>();
        rockData.RockDatas = new Dictionary<int, Vector2>();
        rockType = GetComponent<RockType>();
        // The spacing limit is the diagonal of the first prefab's scale; a scale of 1 by 1 gives
        // about 1.414.
        _MinDistance = Mathf.Sqrt((Rocks[0].transform.localScale.x * Rocks[0].transform.localScale.x) + (Rocks[0].transform.localScale.y * Rocks[0].transform.localScale.y));
        RockInit();
    }
    //石头初始化函数
    private void RockInit()
    {
        Vector2 position = new Vector2(0, -4);
        Generate(position);
        // The first rock already used one of the _numOfRocks slots, hence the minus one.
        for (int i = 0; i < _numOfRocks - 1; i++)
        {
            // The candidate starts on the first rock's spot, at distance 0, so it is rerolled when
            // that rock is checked.
            float x = 0;
            float y = -4;
            foreach (int ID in rockData.RockDatas.Keys)
            {
                // Each stored rock is checked in turn. The multiplier shrinks the gap needed: with
                // a multiplier of 2 and a limit of 1.414, rocks may sit 0.707 apart.
                while (GetRocksDistance(rockData.RockDatas[ID], new Vector2(x, y)) * RocksInitMultipier < _MinDistance)
                {
                    x = Random.Range(-_RangeX, _RangeX);
                    y = Random.Range(-2.5f, _RangeY);
                }
            }
            Generate(new Vector2(x, y));
        }
    }
    //石头添加函数
    IEnumerator RocksAdd()
    {
        while (true)
        {
            float waitTime = Random.Range(0.3f, 1.0f);
            yield return new WaitForSeconds(waitTime);
            float x = Random.Range(-_RangeX, _RangeX);
            float y = 5.5f;
            // tries counts rerolls across all stored rocks together, not per rock.
            int tries = 0;
            foreach (int ID in rockData.RockDatas.Keys)
            {
                // Only x is rerolled here, 100 times at most: if no x fits across the range, no
                // rock spawns this time.
                while (GetRocksDistance(rockData.RockDatas[ID], new Vector2(x, y)) * RocksAddmultiplier < _MinDistance && tries++ < 100)
                {
                    x = Random.Range(-_RangeX, _RangeX);
                }
            }
            if (tries <= 100) Generate(new Vector2(x, y));
        }

    }
    public void StratIEnumerator()//用于在其他脚本中开启协成
    {
        StartCoroutine(RocksAdd());
    }
    private float GetRocksDistance(Vector2 rockposition1, Vector2 rockposition2)
    {
        float x_distance = Mathf.Abs(rockposition1.x - rockposition2.x);
        float y_distance = Mathf.Abs(rockposition1.y - rockposition2.y);
        return Mathf.Sqrt(x_distance * x_distance + y_distance * y_distance);
    }
    private void Generate(Vector2 position)
    {
        GameObject RockPrefab = rockType.ChooseType(Rocks);
        GameObject newRock = Instantiate(RockPrefab, new Vector3(position.x, position.y, 0), Quaternion.identity);
        if (newRock)
        {
            newRock.transform.parent = transform;
            newRock.name = "Rock" + RockID.ToString();
            // Comparing against Rocks[0] decides which script to set up: the plain Rock or
            // Rock_Gray.
            if (RockPrefab == Rocks[0])
            {
                newRock.GetComponent<Rock>().rockData = rockData;
                // The speed is copied at spawn time, so later increases in GravityControl only
                // affect rocks spawned after them.
                newRock.GetComponent<Rock>().VerticalSpeed = gravityControl.VerticalSpeed;
            }
            else
            {
                newRock.GetComponent<Rock_Gray>().rockData = rockData;
                newRock.GetComponent<Rock_Gray>().VerticalSpeed = gravityControl.VerticalSpeed;
            }
            // WriteData uses the same RockID as the name above and then advances it, so names and
            // keys stay matched and each key is new.
            WriteData(newRock);
            newRock.SetActive(true);
        }
    }

    private void WriteData(GameObject newrock)
    {
        if (newrock)
        {
            rockData.RockDatas.Add(RockID, new Vector2(newrock.transform.position.x, newrock.transform.position.y));
            RockID++;
        }
    }

}
