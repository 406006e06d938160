/*
 * Tests an AI-driven quiz. A Responder hook records each request's history and then forwards it to
 * QuizScene's canned replies, so tests can count requests and read the prompts that were sent. The
 * tests cover button layout and fade-in, prefetching of the next question, answers saved in order,
 * the end summary, malformed or empty replies, and the tool call that fills button labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlmUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests
{
    private readonly List<List<SendData>> requests = new List<List<SendData>>();
    private readonly TextMeshProUGUI question;
    private readonly M_QAData data;

    public QuizTests()
    {
        Engine.Reset();
        QuizScene.Build();
        GlmHandler.Responder = (history, temperature, tools) =>
        {
            // The history is copied with ToList so that each recorded request keeps the messages
            // it had when it was sent.
            requests.Add(history.ToList());
            return QuizScene.Respond(history, temperature, tools);
        };
        question = GameObject.Find("QuestionText").GetComponent<TextMeshProUGUI>();
        data = GameObject.Find("Quiz").GetComponent<M_QAData>();
    }

    private static string Label(Button button) => button.GetComponentInChildren<TextMeshProUGUI>().text;

    [Fact]
    public void EachRoundShowsThePrefetchedQuestionWithFadingButtons()
    {
        Engine.Step(1 / 60f);
        var buttons = QuizScene.Buttons();
        // The three buttons sit at y 0, -150 and -300 and start non-interactable. One frame later
        // only the first has begun to fade in.
        Assert.Equal(new[] { 0f, -150, -300 }, buttons.Select(b => b.GetComponent<RectTransform>().anchoredPosition.y));
        Assert.All(buttons, b => Assert.False(b.interactable));
        Engine.Step(1 / 60f);
        Assert.True(buttons[0].GetComponent<CanvasGroup>().alpha > 0);
        Assert.Equal(0, buttons[1].GetComponent<CanvasGroup>().alpha);
        QuizScene.RunUntilOpen();
        Assert.Equal("system", requests[0][0].role);
        // By the time the buttons open, two requests have gone out: the first question and a
        // prefetch of the next one. For a reply line "(A) 龙", Substring(3) gives the label " 龙".
        Assert.Equal(2, requests.Count);
        string first = requests[1].Last(m => m.role == "assistant").content;
        Assert.StartsWith("[" + question.text + "]", first);
        Assert.Equal(first.Split('\n').Skip(1).Select(l => l.Substring(3)), buttons.Select(Label));

        // The last history entry before the click is the prefetched question, and clicking shows
        // it at once.
        string second = GameObject.Find("QuestionText").GetComponent<M_AIGenerateText>().chatHistory.Last().content;
        QuizScene.Click(buttons[0]);
        Assert.StartsWith("[" + question.text + "]", second);
        QuizScene.RunUntilOpen();
        QuizScene.Click(QuizScene.Buttons()[0]);
        QuizScene.RunUntilOpen();
        // Three rounds make four requests, and the third click sends a fifth, whose prompt
        // contains 四大学院.
        Assert.Equal(4, requests.Count);
        QuizScene.Click(QuizScene.Buttons()[0]);
        Assert.Equal(5, requests.Count);
        Assert.Contains("四大学院", requests[4].Last().content);
    }

    [Fact]
    public void AnswersAreSavedInOrderAndSummarisedAtTheEnd()
    {
        QuizScene.RunUntilOpen();
        string first = question.text, chosen = Label(QuizScene.Buttons()[1]);
        QuizScene.Click(QuizScene.Buttons()[1]);
        Assert.Equal((first, chosen), (data.QA_Data[0].Data_question, data.QA_Data[0].Data_answer));
        QuizScene.RunUntilOpen();
        string second = question.text;
        GameObject.Find("AnswerInput").GetComponent<TMP_InputField>().text = "都不选";
        QuizScene.Click(GameObject.Find("SubmitButton").GetComponent<Button>());
        Assert.Equal((second, "都不选"), (data.QA_Data[1].Data_question, data.QA_Data[1].Data_answer));
        QuizScene.RunUntilOpen();
        string third = question.text, last = Label(QuizScene.Buttons()[2]);
        string log = TestLog.Logged(() =>
        {
            QuizScene.Click(QuizScene.Buttons()[2]);
            Engine.Step(1 / 60f);
        });
        Assert.Empty(QuizScene.Buttons());
        Assert.Equal(3, data.QA_Data.Count);
        string prompt = requests.Last().Last().content;
        // The summary prompt lists every question and answer in the order given, one line each. A
        // typed answer is recorded like a clicked one.
        Assert.Contains($"问题是：{first}答案是：{chosen}\n问题是：{second}答案是：都不选\n问题是：{third}答案是：{last}\n", prompt);
        Assert.Contains(GameObject.Find("QuestionText").GetComponent<M_AIGenerateText>().chatHistory.Last().content, log);
        Assert.Contains("学院", log);
    }

    [Fact]
    public void ShortOrEmptyRepliesLeaveTheQuestionAsItWas()
    {
        // The first reply has only one option, so the question stays empty with no buttons. The
        // second reply is used. The null third reply leaves that question in place.
        var replies = new Queue<string>(new[] { "[一个问题]\n(A) 是", "[真正的问题]\n(A) 是\n(B) 否", null });
        GlmHandler.Responder = (history, temperature, tools) => new SendData("assistant", replies.Count > 0 ? replies.Dequeue() : null);
        QuizScene.RunUntilOpen();
        Assert.Equal("", question.text);
        Assert.Empty(QuizScene.Buttons());
        Engine.Run(0.1f);
        GameObject.Find("Quiz").GetComponent<M_AIQA>().SetOneRound();
        QuizScene.RunUntilOpen();
        Assert.Equal("真正的问题", question.text);
        QuizScene.Click(QuizScene.Buttons()[0]);
        QuizScene.RunUntilOpen();
        Assert.Equal("真正的问题", question.text);
    }

    [Fact]
    public void AQuestionWithoutItsClosingBracketRunsToTheLineEnd()
    {
        GlmHandler.Responder = (history, temperature, tools) => new SendData("assistant", "[你最怕什么？\n(A) 黑暗\n(B) 孤独");
        QuizScene.RunUntilOpen();
        Assert.Equal("你最怕什么？", question.text);
        // With no closing bracket, the question runs to the end of its line. Each label keeps the
        // space that follows "(B)" and the like.
        Assert.Equal(new[] { " 黑暗", " 孤独" }, QuizScene.Buttons().Select(Label));
    }

    [Fact]
    public void FillAnswerAsksForOneAnswerPerButtonAndWritesTheLabels()
    {
        var filler = GameObject.Find("AnswerFiller").GetComponent<M_AIFillAnswer>();
        var buttons = Enumerable.Range(0, 2).Select(_ => UnityEngine.Object.Instantiate(GameObject.Find("AnswerButton"))).ToArray();
        List<GlmTool> asked = null;
        GlmHandler.Responder = (history, temperature, tools) =>
        {
            asked = tools;
            return QuizScene.Respond(history, temperature, tools);
        };
        // Result blocks until the task finishes. The single tool must require one answer field per
        // button, and the labels lose their "(A) " prefixes.
        var filled = filler.FillAnswer("(A) 龙\n(B) 凤凰", buttons).Result;
        var tool = (GlmFunctionTool)asked.Single();
        Assert.Equal(new[] { "answer_0", "answer_1" }, tool.required);
        Assert.Equal(new[] { "龙", "凤凰" }, filled.Select(b => b.GetComponentInChildren<TextMeshProUGUI>().text));

        object result = "";
        // Text with no options logs the failure and yields null instead of buttons.
        Assert.Contains("提取选项信息失败", TestLog.Logged(() => result = filler.FillAnswer("没有选项", buttons).Result));
        Assert.Null(result);
    }
}
