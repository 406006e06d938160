/*
 * Holds the questionnaire's recorded question-and-answer pairs in the order they were added.
 * AddQAData appends each pair as given and keeps repeats. M_AIQA reads the list to build its
 * summary.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public struct QuestionAndAnswerData
{
    public string Data_question;
    public string Data_answer;
    public QuestionAndAnswerData(string question, string answer)
    {
        Data_question = question;
        Data_answer = answer;
    }
}
public class M_QAData : MonoBehaviour
{
    public List<QuestionAndAnswerData> QA_Data;
    public void AddQAData(string question,string answer)
    {
        QuestionAndAnswerData data = new QuestionAndAnswerData(question, answer);
        
        QA_Data.Add(data);
    }
}
