/*
 * Every frame shows the sprite from FoodSprites at generateFoods.index, so the list order must
 * match the indices GenerateFoods produces.
 */
using System.Collections.Generic;
using UnityEngine;

public class Y1FoodPredict : MonoBehaviour
{
    #region predict food control
    [Header("脚本")]public GenerateFoods generateFoods;
    [Header("预测的食物图片")]public List<Sprite> FoodSprites;
    void predictedImage()
    { 
        this.GetComponent<SpriteRenderer>().sprite = FoodSprites[generateFoods.index];
    }
    #endregion

    private void Update()
    {
        predictedImage();
    }
}
