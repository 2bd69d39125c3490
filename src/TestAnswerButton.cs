/*
 * A test answer button whose click goes to the question tester, with no click sound.
 */
using TMPro;
using UnityEngine;

public class TestAnswerButton : AnswerButton
{
    public TestQuestions questionTester;
    protected override void OnButtonClicked()
    {
        questionTester.AnswerClicked(answer_data);
    }
    protected override void PlayOnClickSound()
    {}
}
