using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using TMPro;
using DG.Tweening;
using System.IO;

public class TextDataController : MonoBehaviour
{
    Dictionary<string, string> localized_game_text; //will store all of the localized text for the game.
    List<QuestionData> localized_question_data; //will store all of the localized text for the game.
    bool data_loaded; // a check to see if the data has been loaded
    string dataAsJson; //will store the dat
    string missingTextString = "Localized text not found"; // the value attached to a key providing that key doesnt exist
    public void Start()
    {
        StartCoroutine("ILoadGameText");
    }
	public void LoadQuestions()
	{
		StartCoroutine("ILoadQuestions");
	}
	IEnumerator ILoadQuestions()
    {
        data_loaded = false;
        // Example: lesson 3 with language value X gives "lesson3X.txt".
        string fileName = "lesson" + Game.Manager.GetSelectedLesson().ToString() + Game.Manager.language.ToString() +".txt";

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
        // The event fires only after the list is filled, so listeners can read it.
        data_loaded = true;
        EventManager.TriggerEvent("Questions_Loaded");
    }
    IEnumerator ILoadGameText()
    {
        string fileName = "game_text" + Game.Manager.language.ToString() +".txt";

        dataAsJson = string.Empty;

        string filePath = Path.Combine(Application.streamingAssetsPath, fileName);

        if(filePath.Contains("://")) //check if file is coming from URL
        {
            WWW www = new WWW(filePath);
            yield return www; 
            dataAsJson = www.text;
        }
        else //else file is from local storage
        {
            dataAsJson = File.ReadAllText(filePath);
        }

        localized_game_text = new Dictionary<string, string>();

        GameTextData loadedData = JsonUtility.FromJson<GameTextData>(dataAsJson);

        for (int i = 0; i < loadedData.data.Length; i++)
        {
            // Dictionary.Add throws on a duplicate key, so keys in the text file must be unique.
            localized_game_text.Add(loadedData.data[i].key, loadedData.data[i].value);
        }
        data_loaded = true;
    }
    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        // A missing key returns the placeholder text rather than throwing, but a call made before
        // the text loads throws because the dictionary is still null.
        if (localized_game_text.ContainsKey(key))
            result = localized_game_text[key];
        return result;
    }
    public List<QuestionData> GetLocalizedQuestions()
    {
        return localized_question_data;
    }
    public bool GetIsReady()
    {
        // Both loaders set this flag, so a true value does not say which of them has finished.
        return data_loaded;
    }
}
