using UnityEngine;

/// <summary>
/// A class to store question data is a json format.
/// </summary>
[System.Serializable]
public class QuestionData
{
    public string question_text;
    public bool is_image;
    public string image_path;
    public AnswerData[] answers;
}
/// <summary>
/// The data of an answer that can be loaded via the JSON file. These serializable classes are all ordered in the way the file is loaded in from the JSON format.
/// </summary>
[System.Serializable]
public class AnswerData
{
    public string answer_text;
    public bool is_correct;
}
/// <summary>
/// A container for all of the questions.
/// </summary>
[System.Serializable]
public class QuestionDataContainer
{
    public QuestionData[] questions_container;
}
