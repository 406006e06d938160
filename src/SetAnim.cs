/*
 * Copies two bool fields into the Animator's GenerateRight and GenerateFalse parameters every
 * frame. Y1DeliverFood sets one of them true after a delivery, and the two public reset methods
 * set them false again.
 */
using UnityEngine;

public class SetAnim : MonoBehaviour
{
    private Animator anim;

    public bool GenerateRight = false;
    public bool GenerateFalse = false;
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public void SetBoolGenerateRight_False()
    {
        GenerateRight = false;
    }

    public void SetBoolGenerateFalse_False()
    {
        GenerateFalse = false;
    }
    
    public void SetBool()
    {
        anim.SetBool("GenerateRight", GenerateRight);
        anim.SetBool("GenerateFalse", GenerateFalse);
    }
    
    void Update()
    {
        SetBool();
    }
}
