/// <summary>
/// A food's ingredient, in the order of WaterSplash's list: vegetable, tomato, cheese, meat.
/// </summary>
public enum FoodType
{
    VEGETABLE,
    TOMATO,
    CHEESE,
    MEAT
}
