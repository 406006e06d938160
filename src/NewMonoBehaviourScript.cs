/*
 * Writes "Score: n" to its text every frame. Controller clicks change score, which can drop below
 * zero.
 */
using TMPro;
using UnityEngine;
public class NewMonoBehaviourScript : MonoBehaviour
{
    private TextMeshProUGUI Text;
    public int score;

    void Awake()
    {
        Text = GetComponent<TextMeshProUGUI>();   
    }
    private void ChangeScore()
    {
        Text.text = "Score: " + score.ToString();
    }
    void Update()
    {
        ChangeScore();
    }
}
