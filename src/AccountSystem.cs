/*
 * Manages the list of user profiles kept in lessonsLoader.accountsHolder and saved as JSON in
 * savedAccounts.json under Application.persistentDataPath. InitAccounts seeds a default profile on
 * a first start, and LoadedAccounts takes a saved JSON string and picks an active profile.
 * CreateVisual rebuilds the on-screen list by destroying the old rows and instantiating one prefab
 * per profile, each wired back to this class through SpecifiedAccount.Init. CreateAccount and
 * DeleteAccount change the list, set lessonsLoader.activeAccount, rewrite the whole file and
 * rebuild the rows. All methods read lessonsLoader, which Awake assigns only when
 * Game.Manager.accountsLoaded is true.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Newtonsoft.Json;
using System.IO;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;



public class AccountSystem : MonoBehaviour
{
    public GameObject accountPrefab;
    public GameObject accountsList;
    public GameObject accountCreation;
    public GameObject accountsobjectsHolder;

    public TMP_InputField textMeshAccountCreate;
    public LessonsLoader lessonsLoader;

    /// <summary>
    /// Once true, InitAccounts skips seeding and only rebuilds the rows.
    /// </summary>
    bool accountsInited = false;


    public TextMeshProUGUI activeAccountLabel;
    public Button accountsShowButton;

    public CustomDropdown dropdownList;

    public TextMeshProUGUI activeAccountVisibleLabel;

    public LessonsScreen lessonsScreen;


    private void Awake()
    {
        SetLessonsLoader();
    }

    void SetLessonsLoader()
    {
        if (Game.Manager.accountsLoaded)
        {
            Debug.Log("awake of account system");
            // Needs a scene object tagged LessonsLoader with that component.
            lessonsLoader = GameObject.FindGameObjectWithTag("LessonsLoader").GetComponent<LessonsLoader>();
            lessonsLoader.accountSystem = this;
            accountsShowButton.onClick.AddListener(CreateVisual);
            // The panel starts hidden, so Start runs only when it is first shown.
            gameObject.SetActive(false);
            // lessonsLoader.activeAccount must already be set by this point.
            activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
            activeAccountVisibleLabel.text = activeAccountLabel.text;
        }
    }

    private void Start()
    {
        if (Game.Manager.accountsLoaded)
        {
            activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
            activeAccountVisibleLabel.text = activeAccountLabel.text;
        }
    }

    internal void InitAccounts()
    {
        // On later calls the profile list is kept and only redrawn.
        if (!accountsInited)
        {
            accountsInited = true;
            lessonsLoader.accountsHolder = new AccountsHolder();
            lessonsLoader.accountsHolder.accountsData = new List<AccountData>();
            lessonsLoader.accountsHolder.accountsData.Add(new AccountData { accountName = "DeepSeaUser", saveFilePath = "DeepSeaUser" });
            // The list was just created with one entry, so Count - 1 is index 0 and the default
            // profile becomes active.
            lessonsLoader.activeAccount = lessonsLoader.accountsHolder.accountsData[lessonsLoader.accountsHolder.accountsData.Count - 1];
            activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
            activeAccountVisibleLabel.text = activeAccountLabel.text;
            // The whole holder is serialized, so each save replaces the file's full contents.
            string json = JsonConvert.SerializeObject(lessonsLoader.accountsHolder);
            string filePath = Path.Combine(Application.persistentDataPath, "savedAccounts.json");

            SaveAccounts(json, filePath);
        }
        CreateVisual();
    }

    void SaveAccounts(string dataAsJson, string filePath)
    {
        // Creates or overwrites the file; I/O exceptions are not caught here.
        File.WriteAllText(filePath, dataAsJson);
    }

    internal void LoadedAccounts(string str)
    {
        // Setting this before the empty check means a later InitAccounts will not seed again,
        // except in the empty case below, which resets it.
        accountsInited = true;
        lessonsLoader.accountsHolder = JsonConvert.DeserializeObject<AccountsHolder>(str);
        // A list saved after every profile was deleted is empty: the default profile is then
        // seeded as on a first start.
        if (lessonsLoader.accountsHolder.accountsData.Count == 0)
        {
            accountsInited = false;
            InitAccounts();
            return;
        }
        // The first stored profile becomes active.
        lessonsLoader.activeAccount = lessonsLoader.accountsHolder.accountsData[0];
        activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
        activeAccountVisibleLabel.text = activeAccountLabel.text;
        // Shows the list panel only; the rows are made by CreateVisual.
        EnableAccountsList();
    }

    void EnableAccountsList()
    {
        accountsList.SetActive(true);
        activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
        accountCreation.SetActive(false);
    }

    void EnableAccountCreation()
    {
        accountsList.SetActive(false);
        accountCreation.SetActive(true);
    }

    public void CreateVisual()
    {
        ClearVisual();
        EnableAccountsList();
        for (int i = 0; i < lessonsLoader.accountsHolder.accountsData.Count; i++)
        {
            // One row per profile, in list order.
            GameObject acObj = Instantiate(accountPrefab, accountsobjectsHolder.transform);
            // Keeps each row at the holder's scale.
            acObj.transform.localScale = Vector3.one;
            SpecifiedAccount spac = acObj.GetComponent<SpecifiedAccount>();
            spac.Init(lessonsLoader, lessonsLoader.accountsHolder.accountsData[i], this, dropdownList);
        }
    }

    void ClearVisual()
    {
        // Destroy takes effect at the end of the frame, so the old rows are still present while
        // CreateVisual adds the new ones in the same call.
        for (int i = accountsobjectsHolder.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(accountsobjectsHolder.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Only the space character counts, so a name made only of tabs passes. An empty string returns
    /// true, but CreateAccount has already rejected it.
    /// </summary>
    private bool ConsistsOfWhiteSpace(string s)
    {
        foreach (char c in s)
        {
            if (c != ' ')
                return false;
        }
        return true;
    }
    public void CreateAccount()
    {
        // Example: the name "   " gets past this check, then ConsistsOfWhiteSpace returns true and
        // nothing is added.
        if (textMeshAccountCreate.text == string.Empty)
            return;
        if (ConsistsOfWhiteSpace(textMeshAccountCreate.text))
            return;

        // Names are compared exactly and are case-sensitive. An existing name changes nothing.
        // The name also serves as saveFilePath.
        if (CheckIfExists(textMeshAccountCreate.text))
            return;
        lessonsLoader.accountsHolder.accountsData.Add(new AccountData { accountName = textMeshAccountCreate.text, saveFilePath = textMeshAccountCreate.text });
        // The new profile, which is last in the list, becomes active at once.
        lessonsLoader.activeAccount = lessonsLoader.accountsHolder.accountsData[lessonsLoader.accountsHolder.accountsData.Count - 1];
        activeAccountLabel.text = lessonsLoader.activeAccount.accountName;
        activeAccountVisibleLabel.text = activeAccountLabel.text;

        string json = JsonConvert.SerializeObject(lessonsLoader.accountsHolder);
        string filePath = Path.Combine(Application.persistentDataPath, "savedAccounts.json");
        // Runs after activeAccount has switched to the new profile.
        lessonsLoader.SaveEmptyLessonsState();
        SaveAccounts(json, filePath);
        CreateVisual();

        // Rebuilds the lesson buttons for the newly active profile.
        lessonsScreen.InitializeLessonBtns();
    }


    /// <summary>
    /// Linear scan that stops at the first matching accountName.
    /// </summary>
    bool CheckIfExists(string str)
    {
        bool val = false;
        for (int i = 0; i < lessonsLoader.accountsHolder.accountsData.Count; i++)
        {
            if (lessonsLoader.accountsHolder.accountsData[i].accountName == str)
            {
                val = true;
                break;
            }
        }
        return val;
    }

    public void ActivateAccount(AccountData ad)
    {
        // The active profile must be set before LoadLessons so it loads that profile's lessons.
        // The choice is not written to savedAccounts.json, and LoadedAccounts always starts with
        // the first stored profile.
        lessonsLoader.activeAccount = ad;
        lessonsLoader.LoadLessons();
        lessonsScreen.InitializeLessonBtns();
        CreateVisual();
    }

    public void DeleteAccount(AccountData ad)
    {
        // Checked before Remove, because afterwards the entry is no longer in the list.
        bool wasActive = lessonsLoader.activeAccount == ad;

        lessonsLoader.accountsHolder.accountsData.Remove(ad);

        // If the last profile is deleted, activeAccount still refers to it and an empty list is
        // saved; LoadedAccounts reseeds the default profile from that empty list.
        if (wasActive && lessonsLoader.accountsHolder.accountsData.Count > 0)
        {
            lessonsLoader.activeAccount = lessonsLoader.accountsHolder.accountsData[0];
        }

        string json = JsonConvert.SerializeObject(lessonsLoader.accountsHolder);
        string filePath = Path.Combine(Application.persistentDataPath, "savedAccounts.json");

        File.Delete(filePath);
        SaveAccounts(json, filePath);
        CreateVisual();
    }

    public void ApplicationQuit()
    {
        Application.Quit();
    }
}
