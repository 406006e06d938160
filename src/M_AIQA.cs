/*
 * Runs a personality questionnaire through a chat model. GenerateText shows each generated
 * question, with one button per option. When the questions run out, the model is asked to judge
 * the recorded answers. Start adds a system message that sets the model's persona, and SetOneRound
 * then drives each round. Questions are fetched one round ahead: the question held in _data is
 * shown while the next one is requested.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class M_AIQA : MonoBehaviour
{
    [Header("脚本")]
    public M_AIGenerateText GenerateText;
    private M_QuestionnaireSurvey QuestionnaireSurvey;
    private M_GenerateButtons GenerateButtons;
    private M_QAData QAData;

    [Space]
    [Tooltip("数据")]
    [SerializeField]
    private QuestionANDAnswerString _data;
    [Space]
    [HideInInspector]
    public string CurrentQuestion;

    private void Awake()
    {
        GenerateButtons = GetComponent<M_GenerateButtons>();
        QuestionnaireSurvey = GetComponent<M_QuestionnaireSurvey>();
        QAData = GetComponent<M_QAData>();
    }
    private void Start()
    {
        GlmUnity.SendData sendData = new GlmUnity.SendData { role = "system", content = "请扮演一个霍格沃茨中老成而神秘的魔法帽子,语言缓和，语气低平但风趣。它会自然地跟新学员对话、询问，为学员分配到适合的学院" };
        GenerateText.chatHistory.Add(sendData);
        SetOneRound();
    }
    public async void SetOneRound()
    {
        // CheckQuestionRemains also uses up one question, so each call here counts as one round.
        if (QuestionnaireSurvey.CheckQuestionRemains())
        {
            string input = "请给我出一道性格测试题，只要一道，不要多出。题目用中括号括起，选项用小括号括起。每个选项占一行";
            GenerateButtons.CleanButton();
            // Nothing is cached on the first round, or after a reply that gave no question; in
            // that case a question is fetched and shown at once.
            if (_data.Question == string.Empty)
            {
                await GenerateNewText(input);
            }
            await SetQuestionAndChooses(_data);
            // The next question is fetched before the buttons open, so no answer can be given
            // until that reply arrives.
            await GenerateNewText(input);
            GenerateButtons.OpenButton();
        }
        else
        {
            GenerateButtons.CleanButton();
            await GenerateSummarize(SummarizeQuestionAndAnswer());

        }
    }
    private async Task GenerateNewText(string input)
    {
        string Text = await GenerateText.SendPlayerResponseByString(input);
        // A null reply leaves the previous _data in place.
        if (Text != null)
        {
            _data = GetQuestionAndChooses(Text);
        }
    }
    private async Task SetQuestionAndChooses(QuestionANDAnswerString data)
    {
        Debug.Log("显示问题");
        GenerateText.gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = data.Question;
        await GenerateButtons.SetAnswerButton(data);
    }
    private QuestionANDAnswerString GetQuestionAndChooses(string GeneratedText)
    {
        QuestionANDAnswerString data = new QuestionANDAnswerString(string.Empty, new List<string>());
        using (StringReader reader = new StringReader(GeneratedText))
        {
            string line;
            int lineCount = 0;
            using (StringReader counter = new StringReader(GeneratedText))
            {
                while (counter.ReadLine() != null)
                {
                    lineCount++;
                }
            }
            // A reply of two lines or fewer gives an empty question and no options.
            if (lineCount > 2)
            {
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.StartsWith("("))
                    {
                        // This keeps the text after the first ")", e.g. "(A) Brave" gives "
                        // Brave". Without a ")", IndexOf returns -1 and the whole line is kept.
                        data.Chooses.Add(line.Substring(line.IndexOf(")") + 1, line.Length - line.IndexOf(")") - 1));
                    }
                    else if (line.StartsWith("["))
                    {
                        // A "[" line without "]" runs to the line's end.
                        int end = line.IndexOf("]") < 0 ? line.Length : line.IndexOf("]");
                        data.Question = line.Substring(line.IndexOf("[") + 1, end - line.IndexOf("[") - 1);
                    }
                }
            }

        }
        return data;
    }
    private string SummarizeQuestionAndAnswer()
    {
        string summarize = "下面是本次问卷中的每个问题和用户给出的相应答案： \n";
        for (int i = 0; i < QAData.QA_Data.Count; i++)
        {
            string question = "问题是：" + QAData.QA_Data[i].Data_question;
            string answer = "答案是：" + QAData.QA_Data[i].Data_answer;
            summarize = summarize + question + answer + "\n";
        }
        summarize += "请根据以上信息判断这个人适合霍格沃茨四大学院中的哪一个，并给出理由。";
        Debug.Log(summarize);
        return summarize;
    }
    private async Task GenerateSummarize(string input)
    {
        // The model's verdict is only logged.
        Debug.Log(await GenerateText.SendPlayerResponseByString(input));
    }

}
