/*
 * Builds and plays the questionnaire, with Respond answering every model request through
 * GlmHandler.Responder. Build makes an answer button template that is invisible (alpha 0) and not
 * interactable; its clicks run M_ButtonSaveData.SaveData and then M_AIQA.SetOneRound. A
 * typed-answer field's submit button does the same with M_InputSaveData, and M_GenerateButtons is
 * given the template to copy. Play waits each round until generated buttons open, clicks one in
 * rounds 1 and 3 and types an answer in round 2. Finally it prints the saved answers and calls
 * FillAnswer directly on copies of the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GlmUnity;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The sorting-hat quiz scene: the question text, the quiz object with its scripts, the answer button
/// template, the typed-answer field with its submit button, and the answer filler. The responder
/// set here plays the chatbot's part, since the GLM service can't be reached.
/// </summary>
public static class QuizScene
{
    /// <summary>
    /// Each entry's arrays are aligned, so choosing choices[i] counts as a vote for houses[i].
    /// Respond serves these questions in turn and tallies votes from them.
    /// </summary>
    private static readonly (string question, string[] choices, string[] houses)[] Questions =
    {
        ("朋友遇到麻烦时，你会怎么做？", new[] { "立刻冲上去帮忙", "先想一个周全的办法", "陪在他身边" }, new[] { "格兰芬多", "拉文克劳", "赫奇帕奇" }),
        ("你最想得到哪一样东西？", new[] { "一本古老的魔法书", "一把锋利的宝剑", "一枚权力的戒指" }, new[] { "拉文克劳", "格兰芬多", "斯莱特林" }),
        ("考试前一晚你在做什么？", new[] { "和同学一起复习", "早早睡觉养足精神", "研究老师的出题习惯" }, new[] { "赫奇帕奇", "格兰芬多", "斯莱特林" }),
        ("你更喜欢哪种天气？", new[] { "晴朗", "雷雨", "大雪" }, new[] { "格兰芬多", "斯莱特林", "拉文克劳" }),
    };

    public static GameObject Build()
    {
        // Set before any component is created, so every request the scene's scripts make reaches
        // Respond.
        GlmHandler.Responder = Respond;
        GameObject root = Program.Make("QuizScene");
        var questionText = Program.Make("QuestionText", root.transform);
        var question = questionText.Add<TextMeshProUGUI>();
        var generateText = questionText.Add<M_AIGenerateText>();
        var quiz = Program.Make("Quiz", root.transform);
        var qa = quiz.Add<M_AIQA>(("GenerateText", generateText));
        quiz.Add<M_QuestionnaireSurvey>(("QuestionRemains", 3));
        var data = quiz.Add<M_QAData>();
        quiz.Add<M_GameMode>();
        var template = Program.Make("AnswerButton", root.transform);
        template.AddComponent<RectTransform>();
        template.Add<CanvasGroup>().alpha = 0;
        var button = template.Add<Button>(("interactable", false));
        Program.Make("Label", template.transform).Add<TextMeshProUGUI>();
        // UnityEvent listeners run in the order they were added, so the clicked answer is saved
        // before SetOneRound runs. The submit button below follows the same order.
        button.onClick.AddListener(template.Add<M_ButtonSaveData>(("QuestionText", question)).SaveData);
        button.onClick.AddListener(qa.SetOneRound);
        quiz.Add<M_GenerateButtons>(("ModelButton", button), ("Duration", 0.1f));
        var input = Program.Make("AnswerInput", root.transform);
        input.Add<TMP_InputField>();
        var submit = Program.Make("SubmitButton", root.transform).Add<Button>();
        submit.onClick.AddListener(input.Add<M_InputSaveData>(("QuestionText", question), ("QAData", data)).SaveData);
        submit.onClick.AddListener(qa.SetOneRound);
        Program.Make("AnswerFiller", root.transform).Add<M_AIFillAnswer>();
        root.SetActive(true);
        return root;
    }

    /// <summary>The model's part: a question in the asked form, a house chosen from the answers, or
    /// each option found in the user's text as answer_i.</summary>
    public static SendData Respond(List<SendData> history, float temperature, List<GlmTool> tools)
    {
        string request = history.Last().content;
        if (tools != null)
        {
            // An option line is one starting with '('. The text after its first ')' is trimmed, so
            // "(A) X" gives "X", and each option becomes answer_0, answer_1 and so on in order.
            var options = request.Split('\n').Where(l => l.StartsWith("(")).Select(l => l.Substring(l.IndexOf(')') + 1).Trim()).ToList();
            // With no option lines, the reply has plain content and no tool call.
            if (options.Count == 0) return new SendData("assistant", "文本中没有选项。");
            var call = new GlmToolCall { name = "input" };
            for (int i = 0; i < options.Count; i++) call.arguments_dict["answer_" + i] = options[i];
            return new SendData("assistant", null) { tool_calls = new List<GlmToolCall> { call } };
        }
        if (request.Contains("四大学院"))
        {
            // Each choice quoted after the answer marker, with or without a space, is one vote.
            // GroupBy keeps the order of first appearance and OrderByDescending is stable, so a
            // tie goes to the house whose choice comes first in Questions order.
            var votes = Questions.SelectMany(q => q.choices.Select((c, i) => (c, house: q.houses[i]))).Where(p => request.Contains("答案是： " + p.c) || request.Contains("答案是：" + p.c))
                .GroupBy(p => p.house).OrderByDescending(g => g.Count()).Select(g => g.Key).ToList();
            // When no vote is found, the fixed fallback house is named.
            string house = votes.FirstOrDefault() ?? "赫奇帕奇";
            return new SendData("assistant", $"嗯……我看到了，{house}！你的回答里处处都是{house}的影子。");
        }
        // The question index is the count of user messages containing the question-request phrase,
        // modulo 4, so a count of 5 picks Questions[1].
        var (question, choices, _) = Questions[history.Count(m => m.role == "user" && m.content.Contains("性格测试题")) % Questions.Length];
        // The reply puts the question in square brackets on the first line, then one line per
        // choice lettered (A), (B), (C). These are the same option lines the tool branch parses.
        return new SendData("assistant", $"[{question}]\n" + string.Join("\n", choices.Select((c, i) => $"({(char)('A' + i)}) {c}")));
    }

    public static List<Button> Buttons()
    {
        var quiz = GameObject.Find("Quiz").transform;
        // Only children of Quiz that have a Button count, so the template and the submit button,
        // which sit under the root, are left out.
        return Enumerable.Range(0, quiz.childCount).Select(i => quiz.GetChild(i).GetComponent<Button>()).Where(b => b).ToList();
    }

    /// <summary>Runs frames, letting real time pass for the awaited delays, until the buttons open.</summary>
    public static void RunUntilOpen()
    {
        // Waits at most 300 frames of 1/60 s, each followed by a 5 ms sleep, so a wait that never
        // succeeds still lasts at least 1.5 s of real time. Success needs at least one button,
        // with all of them interactable.
        for (int i = 0; i < 300 && !(Buttons().Count > 0 && Buttons().All(b => b.interactable)); i++)
        {
            Engine.Step(1 / 60f);
            Thread.Sleep(5);
        }
    }

    public static void Click(Button button) => button.OnPointerClick(new PointerEventData());

    public static void Play()
    {
        var question = GameObject.Find("QuestionText").GetComponent<TextMeshProUGUI>();
        var data = GameObject.Find("Quiz").GetComponent<M_QAData>();
        for (int round = 1; round <= 3; round++)
        {
            RunUntilOpen();
            Console.WriteLine($"question {round}: {question.text}");
            foreach (var b in Buttons())
                Console.WriteLine($"  button at y {b.GetComponent<RectTransform>().anchoredPosition.y}: {b.GetComponentInChildren<TextMeshProUGUI>().text} (alpha {b.GetComponent<CanvasGroup>().alpha})");
            // Round 2 answers through the typed field and the submit button instead of a generated
            // button.
            if (round == 2)
            {
                GameObject.Find("AnswerInput").GetComponent<TMP_InputField>().text = "我会先观察一下再决定";
                Console.WriteLine("  typed: 我会先观察一下再决定");
                Click(GameObject.Find("SubmitButton").GetComponent<Button>());
            }
            else
            {
                // With three buttons, round % Count picks index 1 in round 1 and index 0 in round
                // 3.
                var choice = Buttons()[round % Buttons().Count];
                Console.WriteLine($"  clicked:{choice.GetComponentInChildren<TextMeshProUGUI>().text}");
                Click(choice);
            }
        }
        Engine.Step(1 / 60f);
        Console.WriteLine("saved answers: " + string.Join("; ", data.QA_Data.Select(d => d.Data_question + " ->" + d.Data_answer)));
        Console.WriteLine($"buttons left: {Buttons().Count}");

        var filler = GameObject.Find("AnswerFiller").GetComponent<M_AIFillAnswer>();
        var template = GameObject.Find("AnswerButton");
        // Three copies of the answer template are the buttons FillAnswer fills, and Result blocks
        // until its task completes.
        var targets = Enumerable.Range(0, 3).Select(_ => UnityEngine.Object.Instantiate(template)).ToArray();
        var filled = filler.FillAnswer("[你会选哪一个？]\n(A) 猫头鹰\n(B) 蟾蜍\n(C) 猫", targets).Result;
        Console.WriteLine("filled answers: " + string.Join(", ", filled.Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text)));
        // This text has no line starting with '(', so when tools are passed, Respond replies
        // without a tool call.
        var none = filler.FillAnswer("随便聊聊吧。", targets).Result;
        Console.WriteLine($"a reply with no tool call gives {(none == null ? "null" : "buttons")}");
    }
}
