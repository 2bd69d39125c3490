using UnityEngine;

/// <summary>
/// Contains a collection of text items loaded from a JSON file.
/// </summary>
[System.Serializable]
public class GameTextData
{
    public TextItem[] data;
}
/// <summary>
///  This class will store the key and the matching text for a specific language.
/// </summary>
[System.Serializable]
public class TextItem
{
    public string key;
    public string value;
}
