/*
 * Places cloneNum rocks on random grid cells at each cell's centre. It skips cells already holding
 * a rock, as well as the start and end points and the cells beside them.
 */
using System.Collections.Generic;
using UnityEngine;

public class G1CloneRock : MonoBehaviour
{
    [Header("脚本")] 
    private G1SetTargetPosition setTargetPosition;

    [Space] 
    [Tooltip("要克隆的物体")]
    public GameObject Rock;

    [Tooltip("克隆的位置")] 
    [SerializeField]
    private List<Vector2> clonePositions;

    [Tooltip("克隆的数量")] 
    [SerializeField]
    private int cloneNum;
    
    private void Awake()
    {
        setTargetPosition = GetComponent<G1SetTargetPosition>();
    }

    /// <summary>
    /// PointsPosition holds the start and end coordinates and is only read here.
    /// </summary>
    public void CloneRock(ref List<Vector2> PointsPosition)
    {
        //障碍克隆的个数
        for (int i = 0; i < cloneNum; i++)
        {
            //随机克隆的位置
            int x = Random.Range(2, 9);
            // Int Random.Range excludes its upper bound, so x is 2..8 and y is 2..9, the same
            // range G1PointsControl uses for the points.
            int y = Random.Range(2, 10);
            Vector2 targetposition = new Vector2(x, y);

            //判断它之前是否已经生成过了
            if (clonePositions.Contains(targetposition) || SurroundPosition(PointsPosition).Contains(targetposition))
            {
                //如果生成过，那么让i--直到生成数的标记没有重复
                //发生这种情况的原因主要出现在两个目标点一左一右或一上一下上
                i--;
                // A rejected cell undoes the increment and draws again, so the loop ends only
                // after cloneNum cells have been accepted.
                continue;
            }

            // clonePositions starts from its inspector contents and keeps every accepted cell, so
            // preset entries are avoided as well.
            clonePositions.Add(targetposition);
            
            //克隆物体
            GameObject cloneRock = Instantiate(Rock);
            
            //设定克隆的位置
            cloneRock.transform.position = setTargetPosition.SetPosition(ref targetposition);
            
            //渲染
            cloneRock.SetActive(true);
        }
    }

    //获得目标点的周围上下左右坐标
    List<Vector2> SurroundPosition(List<Vector2> position)
    {
        // Forbids each point and its four orthogonal neighbours. For example, (4,5) forbids (3,5),
        // (5,5), (4,6), (4,4) and (4,5). Duplicates from neighbouring points do no harm to
        // Contains.
        List<Vector2> rockForbiddenPosition = new List<Vector2>();
        for (int i = 0; i < position.Count; i++)
        {
            Vector2 position1 = new Vector2(position[i].x - 1, position[i].y);
            Vector2 position2 = new Vector2(position[i].x + 1, position[i].y);
            Vector2 position3 = new Vector2(position[i].x, position[i].y + 1);
            Vector2 position4 = new Vector2(position[i].x, position[i].y - 1);
            
            rockForbiddenPosition.Add(position1);
            rockForbiddenPosition.Add(position2);
            rockForbiddenPosition.Add(position3);
            rockForbiddenPosition.Add(position4);
            rockForbiddenPosition.Add(position[i]);
        }

        return rockForbiddenPosition;
    }
}
