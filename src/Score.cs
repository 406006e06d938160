/*
 * Adds _addScore to score every Fulltime seconds and writes "Score  n" to its text each time.
 * Timecounter starts at zero, so the first points come on the first frame. GameMode and RockType
 * read score.
 */
using TMPro;
using UnityEngine;

public class Score : MonoBehaviour
{
    private TextMeshProUGUI Text;
    [HideInInspector]
    public int score;
    [Header("每次增加的分数")]
    public int _addScore;
    [Header("计时器时间")]
    [SerializeField]
    private float Fulltime;
    private float Timecounter;

    void Awake()
    {
        Text = GetComponent<TextMeshProUGUI>();
    }

    public void AddScore(int amount)
    {
        Timecounter -= Time.deltaTime;
        if (Timecounter <= 0)
        {
            score += amount;
            WriteScore();
            Timecounter = Fulltime;
        }
    }
    public void WriteScore()
    {

        Text.text = "Score  " + score.ToString();
    }
    void Update()
    {
        AddScore(_addScore);
    }
}
