/*
 * Checks localized labels, loading questions for a chosen lesson, and the question tester scene.
 * Each test starts the menu on a fresh save folder, then either calls the text controller directly
 * or loads scene 3 and reads UI components by their hierarchy path.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TextTests : Play
{
    [Fact]
    public void LabelsShowTheirLocalizedTextAndQuestionsLoadForTheSelectedLesson()
    {
        StartMenu();
        Assert.Equal("Choose a lesson", Text("Canvas/Title"));
        TextDataController text = Game.Manager.text_data_controller;
        // A key with no entry returns this fixed fallback string rather than failing.
        Assert.Equal("Localized text not found", text.GetLocalizedValue("no_such_key"));

        bool loaded = false;
        UnityEngine.Events.UnityAction onLoaded = () => loaded = true;
        EventManager.StartListening("Questions_Loaded", onLoaded);
        Game.Manager.SetSelectedLesson(7);
        text.LoadQuestions();
        EventManager.StopListening("Questions_Loaded", onLoaded);
        Assert.True(loaded);
        // Index 1 is the second question of lesson 7.
        Assert.Equal("Which fish is shown?", text.GetLocalizedQuestions()[1].question_text);
    }

    [Fact]
    public void TheTesterMarksTheAnswersAndWalksThroughQuestionsAndLessons()
    {
        StartMenu();
        Run("scene 3", "wait 0.1");
        Assert.Equal("What pulls the tides?", Text("QuestionTester/Question"));
        // The tester colours each answer slot. Here the third slot is white and not clickable, and
        // the fourth is hidden.
        Assert.Equal(Color.red, Get<Image>("QuestionTester/Answer0").color);
        Assert.Equal(Color.green, Get<Image>("QuestionTester/Answer1").color);
        Assert.Equal(Color.white, Get<Image>("QuestionTester/Answer2").color);
        Assert.False(Get<Button>("QuestionTester/Answer2").interactable);
        Assert.False(Shown("QuestionTester/Answer3"));

        Run("key Q");
        Assert.Equal("Which fish is shown?", Text("QuestionTester/Question"));
        Assert.True(Shown("QuestionTester/QuestionImage"));
        Rect rect = Get<RawImage>("QuestionTester/QuestionImage").rectTransform.rect;
        Assert.Equal((400f, 200f), (rect.width, rect.height));
        Assert.Equal(Color.green, Get<Image>("QuestionTester/Answer0").color);
        // A second press leaves the question text unchanged.
        Run("key Q");
        Assert.Equal("Which fish is shown?", Text("QuestionTester/Question"));

        TestQuestions tester = Get<TestQuestions>("QuestionTester");
        tester.lesson = 1;
        // Stepping left from lesson 1 wraps to 14, and stepping right from 14 wraps back to 1.
        Run("key LeftArrow");
        Assert.Equal(14, tester.lesson);
        Assert.Equal("What are oceans?", Text("QuestionTester/Question"));
        Run("key RightArrow");
        Assert.Equal(1, tester.lesson);
    }

    [Fact]
    public void TheTesterStartsWhenTheLessonLoadsFromAUrl()
    {
        StartMenu();
        // A file URI makes the lesson load from a URL. Console output is captured so any logged
        // error fails the test, and it is restored in finally even if the run throws.
        Application.streamingAssetsPath = new Uri(Application.streamingAssetsPath).AbsoluteUri;
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Run("scene 3", "wait 0.1"); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("Error", log.ToString());
        Assert.Equal("What pulls the tides?", Text("QuestionTester/Question"));
    }
}
