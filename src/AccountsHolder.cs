/*
 * Serializable data for saved accounts, each holding a name, a password and a save file path,
 * grouped in one list.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AccountData
{
    public string accountName;
    public string accountPassword;
    public string saveFilePath;
}

[System.Serializable]
public class AccountsHolder
{
    public List<AccountData> accountsData;
}
