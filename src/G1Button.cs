/*
 * Each call moves one grid cell to its next mirror state: place a mirror, rotate it to -45
 * degrees, then remove it. After any change, every active laser line retraces its path a moment
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class G1Button : MonoBehaviour
{
    public List<G1Line> Lines;
    [Header("位置")]
    public Vector2 position;
    [Header("Mirror")] 
    public G1CloneMorror cloneMorror;

    [SerializeField]private bool isMirror;
    [SerializeField]private bool isChangeWay;

    public void CloneMirror()
    {
        // Both flags false means the cell is empty. Only isMirror set means a mirror at its
        // default rotation. Both set means rotated. Any other combination falls to the removal
        // branch.
        if (isMirror == false && isChangeWay == false)
        {
            //创建Mirror
            cloneMorror.CloneMirror(ref position);
            isMirror = true;
        }else if (isMirror == true && isChangeWay == false)
        {
            //改变角度
            for (int i = 0; i < cloneMorror.gameObject.transform.childCount; i++)
            {
                if (cloneMorror.gameObject.transform.GetChild(i).GetComponent<G1Mirror>().MyPositionNumber == position)
                {
                    // Only the rotation changes. The flag is set only when a child mirror with
                    // this coordinate is found.
                    cloneMorror.gameObject.transform.GetChild(i).transform.rotation = Quaternion.Euler(0, 0, -45);
                    isChangeWay = true;
                }
            }
        }
        else
        {
            //移除这个Mirror，并销毁
            for (int i = 0; i < cloneMorror.gameObject.transform.childCount; i++)
            {
                if (cloneMorror.gameObject.transform.GetChild(i).GetComponent<G1Mirror>().MyPositionNumber == position)
                {
                    cloneMorror.gameObject.transform.GetChild(i).GetComponent<G1Mirror>().RemoveThePoint();
                    // Destroy takes effect at the end of the frame, so the loop still sees the
                    // child and an unchanged childCount.
                    Destroy(cloneMorror.gameObject.transform.GetChild(i).gameObject);
                    isMirror = false;
                    isChangeWay = false;
                }
            }
        }
        // The coroutine waits 0.1 s before raycasting, so by then a destroyed mirror is gone and
        // any new one is in place.
        StartCoroutine(ChangeTheWay());
    }

    IEnumerator ChangeTheWay()
    {
        yield return new WaitForSeconds(0.1f);
        //重新找点
        foreach (G1Line item in Lines)
        {
            // Inactive lines are skipped.
            if (item.gameObject.activeSelf)
            {
                item.GetPointList();
            }
        }
    }
}
