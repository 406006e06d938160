/*
 * Indexes grid cells by coordinate. Each GameObject in Columns is one column whose children are
 * its cells. Awake fills Buttons and stamps each cell's G1Button with its coordinate.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1ButtonData : MonoBehaviour
{
    [Header("获得所有Button")]//只写最左和最下的一列为
    public List<GameObject> Columns ;
    public Dictionary<Vector2, GameObject> Buttons;

    private void Awake()
    {
        //将每个Button写入到Dict<Vector2,Button>中
        WriteData(ref Buttons);
    }

    /// <summary>
    /// The field is passed by ref, so the dictionary created here becomes the field. x counts
    /// columns from 1 in list order and y counts children from 1, so the third child of the second
    /// column is (2,3).
    /// </summary>
    private void WriteData(ref Dictionary<Vector2,GameObject> Buttons)
    {
        int x = 1;
        int y = 1;
        Buttons = new Dictionary<Vector2, GameObject>();
        foreach (var item in Columns)
        {
            for (int i = 0; i < item.transform.childCount; i++)
            {
                Vector2 UIvector = new Vector2(x, y);
                Buttons.Add(UIvector,item.transform.GetChild(i).gameObject);
                
                //同时设定它的位置以查找它具体的坐标位置
                item.transform.GetChild(i).GetComponent<G1Button>().position = UIvector;
                y++;
            }

            x++;
            y = 1;
        }
    }
}
