/*
 * Spawns a mirror copy at a grid coordinate. The coordinate is stored on its G1Mirror and the copy
 * is placed at the cell centre from G1SetTargetPosition. It is then parented here, which lets
 * G1Button find it by scanning these children, and finally activated.
 */
using UnityEngine;

public class G1CloneMorror : MonoBehaviour
{
    private G1SetTargetPosition targetPosition;
    
    public GameObject Mirror;

    private void Awake()
    {
        targetPosition = GetComponent<G1SetTargetPosition>();
    }

    public void CloneMirror(ref Vector2 targetPositionNumber)
    {
        //克隆Mirror
        GameObject mirror = Instantiate(Mirror);

        //把位置给对应的Mirror脚本以确认
        mirror.GetComponent<G1Mirror>().MyPositionNumber = targetPositionNumber;
        
        //调用脚本以确认克隆的位置
        mirror.transform.position = targetPosition.SetPosition(ref targetPositionNumber);
        
        //移动到克隆的父物体下
        mirror.transform.parent = this.gameObject.transform;
        
        //进入父物体以渲染
        mirror.SetActive(true);
    }
}
