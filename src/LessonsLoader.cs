/*
 * Loads the stored accounts and then the lesson progress of the active account from JSON files in
 * the persistent data folder. Awake runs LoadAccounts, which always ends in LoadLessons. Start
 * then marks accounts as loaded, so a later Awake skips reading the accounts file. Lesson progress
 * is kept in two lists: completed lessons and big-win lessons. SaveLessonState updates these lists
 * and rewrites the whole account file on each accepted change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using Newtonsoft.Json;
using TMPro;

public class LessonsLoader : MonoBehaviour
{
    public bool firstTransition;
    public AccountSystem accountSystem;
    public AccountsHolder accountsHolder;
    public AccountData activeAccount;
    
    public List<int> completed_lessons; // the lessons that have been completed!
    public List<int> bigWin_lessons; // the lessons that have all big wins

    /// <summary>
    /// Number of lessons; the count of big-win lessons must reach this for hugeWin.
    /// </summary>
    int lessons_number = 14;

    internal bool lessonsLoaded;
    /// <summary>
    /// Set only by SaveLessonState and cleared at the start of every call to it.
    /// </summary>
    bool hugeWin;
    void Awake()
    {
        completed_lessons = new List<int>();
        bigWin_lessons = new List<int>();
        LoadAccounts();
        lessonsLoaded = false;
    }

    void Start()
    {
        // Runs after Awake, so only the first LoadAccounts in a session reads the accounts file.
        Game.Manager.accountsLoaded = true;

    }
    public bool GetIsReady()
    {
        return lessonsLoaded;
    }
    void LoadAccounts()
    {
        accountSystem.gameObject.SetActive(true);
        if(!Game.Manager.accountsLoaded) //if accounts have not been loaded load a save file
        {
            string accFileContents = string.Empty;
            // The accounts file is shared by all accounts; each account's lesson progress is kept
            // in its own file.
            string accFilePath = Path.Combine(Application.persistentDataPath, "savedAccounts.json");
            if(File.Exists(accFilePath))
            {
                //save file exists load it into json string
                accFileContents = File.ReadAllText(accFilePath);
                // Hands the raw JSON to the account system, which parses it and then builds its
                // visuals.
                accountSystem.LoadedAccounts(accFileContents);

                accountSystem.CreateVisual();
            }
            else
            {
                Debug.Log("There was no accounts found here. We created one for you now!");
                accountSystem.InitAccounts(); //init the account!
            }
        }
        else
        {
            //accounts have been loaded just come back!
        }
            // Runs whether or not accounts were read here, so activeAccount must already be set.
            LoadLessons();
    }
    internal void LoadLessons()
    {
        accountSystem.activeAccountLabel.text = activeAccount.accountName;
        accountSystem.activeAccountVisibleLabel.text = accountSystem.activeAccountLabel.text;

        SavedLessons data;
        string lesson_file_contents = string.Empty;
        // The lesson file is named after the account's saveFilePath plus ".json".
        string lessonPath = Path.Combine(Application.persistentDataPath, activeAccount.saveFilePath+".json");
        Debug.Log(lessonPath);

        // Fresh lists, so progress from a previously active account is not carried over.
        bigWin_lessons = new List<int>();
        completed_lessons = new List<int>();

        if(File.Exists(lessonPath)) //if file exists then load it, otherwise make one
        {
            lesson_file_contents = File.ReadAllText(lessonPath);
            data = JsonConvert.DeserializeObject<SavedLessons>(lesson_file_contents);
            // Either array can be null in the JSON, and a null array is skipped rather than
            // iterated.
            if(data.big_win_lessons != null)
            for (int i = 0; i < data.big_win_lessons.Length; i++)
            {
                bigWin_lessons.Add(data.big_win_lessons[i]);
            }
            if(data.completed_lessons != null)
            for (int i = 0; i < data.completed_lessons.Length; i++)
            {
                completed_lessons.Add(data.completed_lessons[i]);
            }
        }
        else
        {
            Debug.LogWarning("Cannot find file!");
            // A missing file is created empty, so the next load finds it.
            SaveEmptyLessonsState();
        }
    }
    /// <summary>
    /// Resets both lists and overwrites the active account's file with empty arrays.
    /// </summary>
    internal void SaveEmptyLessonsState()
    {
        hugeWin = false;
        SavedLessons saveLessons = new SavedLessons();
        
        bigWin_lessons = new List<int>();        
        completed_lessons = new List<int>();

        saveLessons.big_win_lessons = bigWin_lessons.ToArray();
        saveLessons.completed_lessons = completed_lessons.ToArray();
        
        string jSerialler = JsonConvert.SerializeObject(saveLessons);
        string lessonPath = Path.Combine(Application.persistentDataPath, activeAccount.saveFilePath+".json");
        
        File.WriteAllText(lessonPath, jSerialler);
    }
	/// <summary>
	/// A big win moves a lesson out of the completed list into the big-win list. A plain completion
	/// is ignored if the lesson is already in either list. For example, completing lesson 3 and
	/// then winning it big leaves 3 only in the big-win list; completing it again afterwards
	/// changes nothing.
	/// </summary>
	public void SaveLessonState(int lesson_id, bool big_win)
    {
        hugeWin = false;
        SavedLessons saveLessons = new SavedLessons();
        
        if(big_win)
        {
            if(bigWin_lessons.Contains(lesson_id))
                return;
            if(completed_lessons.Contains(lesson_id))
                completed_lessons.Remove(lesson_id);

            bigWin_lessons.Add(lesson_id);
            // When this call adds the 14th big win, hugeWin becomes true. Any later call clears it
            // again, even one that returns early.
            if(bigWin_lessons.Count == lessons_number)
                hugeWin = true;
        }
        else
        {
            if(bigWin_lessons.Contains(lesson_id))
                return;
            if(completed_lessons.Contains(lesson_id))
                return;

            completed_lessons.Add(lesson_id);
        }

        saveLessons.big_win_lessons = bigWin_lessons.ToArray();
        saveLessons.completed_lessons = completed_lessons.ToArray();
        
        string jSerialler = JsonConvert.SerializeObject(saveLessons);
        string lessonPath = Path.Combine(Application.persistentDataPath, activeAccount.saveFilePath+".json");
        
        // The file is always rewritten in full with both lists.
        File.WriteAllText(lessonPath, jSerialler);
	}
    /// <summary>
    /// True only between the call that adds the last big win and the next save call.
    /// </summary>
    public bool AllLessonsCompletedBigWins()
    {
        return hugeWin;
    }


}
