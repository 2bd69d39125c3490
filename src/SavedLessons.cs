using UnityEngine;

[System.Serializable]
public class SavedLessons
{
    /// <summary>
    /// Ounly store the lesson number w/ index starting at 1!
    /// </summary>
    public int[] completed_lessons;
    public int[] big_win_lessons;
}
