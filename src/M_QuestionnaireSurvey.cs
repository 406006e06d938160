/*
 * Counts down the questions left. Each call spends one and returns true; at zero it returns false
 * and never goes below zero.
 */
using UnityEngine;

public class M_QuestionnaireSurvey : MonoBehaviour
{
    [SerializeField] 
    private int QuestionRemains;

    public bool CheckQuestionRemains()
    {
        if (QuestionRemains > 0)
        {
            QuestionRemains--;
            return true;
        }
        return false;
    }
}
