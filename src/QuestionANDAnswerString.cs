/*
 * A serializable pair of a question and its choices, so Unity can show and save it in the
 * inspector. The constructor stores the given list itself, not a copy.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct QuestionANDAnswerString
{
    public string Question;
    public List<string> Chooses;

    public QuestionANDAnswerString(string question, List<string> chooses)
    {
        this.Question = question;
        this.Chooses = chooses;
    }
}
