/*
 * Plays sound and visual feedback when a food object lands. Touching a food-layer object plays a
 * contact sound, shakes the camera and spawns a splash matching the food type. Touching a
 * pan-layer object plays a second sound and attaches steam. Each of the two effects is given once
 * per object, guarded by its own flag.
 */
using UnityEngine;

public class FoodCollision : MonoBehaviour
{
    private AudioSource _audioSource;
     [Header("和食物碰撞")]
    [SerializeField] private AudioClip FoodContectSound;
    [Tooltip("The layer that the food can collide with")]
    public LayerMask FoodLayer;
    public WaterSplash waterSplash;
    [SerializeField] private FoodType type;
    bool ifGenerateSplash = false;
    [Tooltip("shake camera")]
    public ShakeCamera shakeCamera;

    [Header("和pan碰撞")] 
    [SerializeField] private AudioClip FoodOnPanSound;
    [Tooltip("The layer that the pan can collide with")]
    public LayerMask PanLayer;
    public GameObject Steam;
    bool ifGenerateSteam = false;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The shift turns the hit object's layer into a bit (layer 8 gives 256), which is then
        // tested against the mask. Because this is an if/else-if, an object in both masks counts
        // only as food.
        if (((1 << collision.gameObject.layer) & FoodLayer) != 0 && !ifGenerateSplash)
        {
            _audioSource.PlayOneShot(FoodContectSound);
            shakeCamera.shake();
            // If type matches none of these four branches the flag stays false, so sound and shake
            // repeat on later food contacts.
            if (type == FoodType.VEGETABLE)
            {
                waterSplash.GenerateVegetable_WaterSplash(collision);
                ifGenerateSplash = true;
            }
            else if (type == FoodType.TOMATO)
            {
                waterSplash.GenerateTomato_WaterSplash(collision);
                ifGenerateSplash = true;
            }
            else if (type == FoodType.CHEESE)
            {
                waterSplash.GenerateCheese_WaterSplash(collision);
                ifGenerateSplash = true;
            }
            else if (type == FoodType.MEAT)
            {
                waterSplash.GenerateMeat_WaterSplash(collision);
                ifGenerateSplash = true;
            }
        }else if (((1 << collision.gameObject.layer) & PanLayer) != 0 && !ifGenerateSteam)
        {
            _audioSource.PlayOneShot(FoodOnPanSound);
            GameObject SteamObj = Instantiate(Steam);
            SteamObj.transform.parent = this.transform;
            SteamObj.transform.localPosition = Vector3.zero;
            SteamObj.transform.localScale = 4*Vector3.one;
            SteamObj.SetActive(true);
            ifGenerateSteam = true;
        }
    }
}
