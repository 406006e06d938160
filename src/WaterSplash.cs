/*
 * Spawns a splash at the first contact point of a 2D collision, with one public entry per food
 * kind that picks its prefab from WaterSplashList. The clone is turned to follow the contact
 * normal, shrunk by impact strength and placed on the contact point before it is activated.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaterSplash : MonoBehaviour {

    public List<GameObject> WaterSplashList;
    /// <summary>
    /// Indices 0 to 3 of WaterSplashList map to vegetable, tomato, cheese and meat, so the list
    /// needs at least four entries.
    /// </summary>
    public void GenerateVegetable_WaterSplash(Collision2D collision) { GenerateWaterSplash(WaterSplashList[0],collision); }
    public void GenerateTomato_WaterSplash(Collision2D collision) { GenerateWaterSplash(WaterSplashList[1],collision); }
    public void GenerateCheese_WaterSplash(Collision2D collision) { GenerateWaterSplash(WaterSplashList[2],collision); }
    public void GenerateMeat_WaterSplash(Collision2D collision) { GenerateWaterSplash(WaterSplashList[3],collision); }

    /// <summary>
    /// 根据输入的一个物体生成水花
    /// </summary>
    private void GenerateWaterSplash(GameObject WaterSplash,Collision2D collision)
    {
        GameObject thenewWater = Instantiate(WaterSplash);
       
        //① 获取接触点的法线方向与水平方向的夹角
        float angle = Mathf.Atan2(collision.contacts[0].normal.y, collision.contacts[0].normal.x) * Mathf.Rad2Deg;
        // ②创建z轴方向的旋转  
        thenewWater.transform.rotation = Quaternion.Euler(-angle, -90, 90);

        //根据物体的下落速度、质量大小缩放水花
        float impact = collision.relativeVelocity.magnitude * collision.rigidbody.mass / Time.fixedDeltaTime;
        float scale;
        // Impact is relative speed times the colliding body's mass over the fixed step. Below 420
        // the splash scales linearly, so an impact of 210 gives 0.5, and anything from 420 up
        // keeps the full prefab size.
        if (impact < 420)
        {
            scale = impact / 420;
        }
        else
        {
            scale = 1;
        }
        thenewWater.transform.localScale = new Vector3(thenewWater.transform.localScale.x * scale, thenewWater.transform.localScale.y * scale, thenewWater.transform.localScale.z * scale);
        
        thenewWater.transform.position = collision.contacts[0].point;

        thenewWater.SetActive(true);
    }

}
