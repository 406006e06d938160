/*
 * Saves a typed answer by pairing the input field's text with QuestionText's text and appending
 * them to the assigned M_QAData.
 */
using TMPro;
using UnityEngine;

public class M_InputSaveData : MonoBehaviour
{
    private TMP_InputField InputText;
    public TextMeshProUGUI QuestionText;
    public M_QAData QAData;
    private void Awake()
    {
        InputText = GetComponent<TMP_InputField>();
    }
    public void SaveData()
    {
        string Data = InputText.text;
        string question = QuestionText.text;
        QAData.AddQAData(question, Data);
    }
}
