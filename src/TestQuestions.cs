/*
 * A test scene for browsing lesson questions. It loads a lesson's English question file from
 * streaming assets, shows one question at a time and marks the correct answer at once. Left and
 * Right arrows change the lesson, wrapping between 1 and max_lesson; Q shows the next question.
 * Loading runs in a coroutine that fills the list, resets curQuestion and shows the first
 * question. ShowQuestion hides everything, fills the question text, image and buttons, then
 * simulates a click on the first answer.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System.IO;
using DG.Tweening;

public class TestQuestions : MonoBehaviour {
	public TextMeshProUGUI question;
    public TextMeshProUGUI correct_answer;
    public RawImage questionImage;
    public AnswerButton[] buttons;
    public QuestionData question_data;
    bool is_correct;
    /// <summary>
    /// The image area's size at Awake, used as the limit when the image is fitted.
    /// </summary>
    Rect bounds;
    string dataAsJson;
    List<QuestionData> localized_question_data = new List<QuestionData>();

	// Use this for initialization
	void Awake ()
	{
        bounds = new Rect(0, 0, questionImage.rectTransform.rect.width, questionImage.rectTransform.rect.height);
	}
	void Start()
    {
        LoadLesson();
        // The lesson loads in a coroutine, so the list may still be empty or stale when this reads
        // its Count.
        correct_answer.text = "lesson:" + lesson + " , question " + curQuestion + "/" + localized_question_data.Count;
    }
	// Update is called once per frame
	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Wraps below 1 to max_lesson. For example, lesson 1 becomes 14, and 14 with Right
            // becomes 1.
            lesson--;
            if(lesson < 1)
                lesson = max_lesson;
            LoadLesson();
            correct_answer.text = "lesson:" + lesson + " , question " + curQuestion + "/" + localized_question_data.Count;
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow))
        {
            lesson++;
            if(lesson > max_lesson)
                lesson = 1;
            LoadLesson();
            correct_answer.text = "lesson:" + lesson + " , question " + curQuestion + "/" + localized_question_data.Count;
        }
        if(Input.GetKeyDown(KeyCode.Q))
        {
            ShowQuestion();
        }
	}
	public void OpenWindow(QuestionData qData)
	{
        question_data = qData;
		UpdateQuestion(qData);
        UpdateButtons(qData.answers);
	}
    void UpdateQuestion(QuestionData q)
    {
        if(q.is_image)
        {
            question.text = q.question_text;
            if(q.question_text != string.Empty)
                question.gameObject.SetActive(true);
            // The image loads in a coroutine, so it appears after the buttons are filled.
            StartCoroutine("ILoadQuestionImage");
        }
   		else
        {
   		    question.text = q.question_text;
            if(q.question_text != string.Empty)
                question.gameObject.SetActive(true);
        }
    }
    IEnumerator ILoadQuestionImage()
    {
        // Images are looked up under QuestionImages/<lesson>/<image_path> in streaming assets.
        string imageDirectory = Path.Combine(Application.streamingAssetsPath + "/QuestionImages/" + lesson + "/", question_data.image_path);

        Texture2D texture = new Texture2D(2, 2); //2,2 because the size will grow when we load our images.
        // A URL path is fetched with WWW; a local path is read directly from disk.
        if (imageDirectory.Contains("://"))
        {
            WWW www = new WWW(imageDirectory);
            yield return www;
            www.LoadImageIntoTexture(texture);
        }
        else
        {
            byte[] imageBytes = File.ReadAllBytes(imageDirectory);
            texture.LoadImage(imageBytes);
        }
        // The texture of the image shown before is released, as nothing else holds it.
        if (questionImage.texture != null)
            Destroy(questionImage.texture);
        questionImage.texture = texture;
        ResizeRawImageTexture();
        questionImage.gameObject.SetActive(true);
    }
    /// <summary>
    /// Fits the image inside the bounds while keeping its aspect ratio. For example, with 400x300
    /// bounds and an 800x400 texture (ratio 2), the height 300 gives a width of 600. That is over
    /// 400, so the size becomes 400x200.
    /// </summary>
    void ResizeRawImageTexture()
    {
        float actual_width = 0, actual_height = 0;
        float image_aspect_ratio = (float)questionImage.texture.width / questionImage.texture.height;
        actual_height = bounds.height;
        actual_width = actual_height * image_aspect_ratio;

        if(actual_width > bounds.width)
        {
            actual_width = bounds.width;
            actual_height = actual_width / image_aspect_ratio;
        }

        questionImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, actual_width);
        questionImage.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, actual_height);
    }
	/// <summary>
	/// Answers beyond the number of buttons are not shown.
	/// </summary>
	void UpdateButtons(AnswerData[] answers)
	{
        for(int i = 0; i < answers.Length; i++)
        {
            if (i < buttons.Length)
            {
                buttons[i].SetButtonData(answers[i]);
            }
        }
	}
    public void AnswerClicked(AnswerData answer)
    {
        is_correct = answer.is_correct;
        ShowCorrectAnswer(answer);
    }
	/// <summary>
	/// Disables every button, marks the correct answers, and marks the clicked answer as wrong only
	/// if it is not correct.
	/// </summary>
	void ShowCorrectAnswer(AnswerData answer)
	{
        for (int i = 0; i < question_data.answers.Length; i++)
        {
            if (i < buttons.Length)
            {
                buttons[i].DisableButton(); //disable all buttons
                if (question_data.answers[i].is_correct)
                buttons[i].ButtonInCorrectMode();
                else if (answer == question_data.answers[i])
                { 
                    //only the wrong button clicked turns off and we color it red
                    buttons[i].ButtonInWrongMode();
                }
            }
        }
	}
	IEnumerator ILoadQuestions()
    {
        
        // The file name is always the English one, for example "lesson7_en.txt".
        string fileName = "lesson" + lesson + "_en.txt";

        dataAsJson = string.Empty;

        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

        if (filePath.Contains("://")) //check if file is coming from URL
        {
            WWW www = new WWW(filePath);
            yield return www;
            dataAsJson = www.text;
        }
        else //else file is from local storage
        {
            dataAsJson = File.ReadAllText(filePath);
        }

        localized_question_data = new List<QuestionData>();

        QuestionDataContainer loadedData = JsonUtility.FromJson<QuestionDataContainer>(dataAsJson);

        for (int i = 0; i < loadedData.questions_container.Length; i++)
        {
            localized_question_data.Add(loadedData.questions_container[i]);
        }
        Debug.Log("Questions loaded, array contains: " + localized_question_data.Count + " entries");
        // Every load restarts at the first question, whatever curQuestion was before.
        curQuestion = 0;
        ShowQuestion();
    }
    public int lesson = 7;
    void LoadLesson()
    {
        StartCoroutine("ILoadQuestions");
    }
    public int curQuestion;
    int max_lesson = 14;

    void ShowQuestion()
    {
        // The label shows curQuestion before it is incremented, so it is zero-based.
        correct_answer.text = "lesson:" + lesson + " , question " + curQuestion + "/" + localized_question_data.Count;
        ResetEverything();
        OpenWindow(localized_question_data[curQuestion]);
        // Simulates a click on the first answer, so the correct answer is shown without input.
        AnswerClicked(localized_question_data[curQuestion].answers[0]);
        curQuestion++;
        // Clamped to the last index. With 10 questions, showing index 9 leaves curQuestion at 9,
        // so Q keeps showing the last question.
        curQuestion = Mathf.Min(curQuestion, localized_question_data.Count-1);
    }

    void ResetEverything()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].HideButton();
        }
        questionImage.gameObject.SetActive(false);
        question.gameObject.SetActive(false);
    }
}
