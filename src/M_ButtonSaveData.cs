/*
 * Saves the chosen answer by pairing this button's child label text with QuestionText's text. It
 * appends the pair to the M_QAData on this object or one of its parents.
 */
using TMPro;
using UnityEngine;

public class M_ButtonSaveData : MonoBehaviour
{
    private TextMeshProUGUI Text;
    public TextMeshProUGUI QuestionText;

    private void Awake()
    {
        Text = GetComponentInChildren<TextMeshProUGUI>();
    }
    public void SaveData()
    {
        string Data = Text.text;
        string question = QuestionText.text;
        GetComponentInParent<M_QAData>().AddQAData(question, Data);
    }
}
