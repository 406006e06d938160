/*
 * Scrolls the sprite's texture sideways while isTransforming is set. The offset grows by Speed
 * times frame time, so Speed 0.5 moves half a texture width per second.
 */
using UnityEngine;

public class Transformer : MonoBehaviour
{
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    [Tooltip("The speed at which the texture will be animated")] private float Speed;
    public bool isTransforming;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void Transform()
    {
        if (isTransforming)
        {
            spriteRenderer.material.mainTextureOffset += new Vector2(Speed * Time.deltaTime, 0f);
        }
    }
    
    void Update()
    {
        Transform();
    }
}
