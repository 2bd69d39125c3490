using UnityEngine;

/// <summary>
/// The persistent singleton that the scenes' managers are handed to.
/// </summary>
public class Game : MonoBehaviour
{
    public static Game Manager;

    public bool accountsLoaded;
    public Enumerations.eLanguage language;
    public TextDataController text_data_controller;
    public AudioManager audioManager;
    public Board board;
    public PawnManager pawn_manager;
    public UIManager ui_manager;

    int selected_lesson;

    void Awake()
    {
        Manager = this;
        DontDestroyOnLoad(gameObject);
        text_data_controller = GetComponent<TextDataController>();
        audioManager = GetComponent<AudioManager>();
    }
    public void SetSelectedLesson(int lesson)
    {
        selected_lesson = lesson;
    }
    public int GetSelectedLesson()
    {
        return selected_lesson;
    }
}
