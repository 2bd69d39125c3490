using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The 14 lesson buttons: each shows whether its lesson is not done, completed or a big win.
/// </summary>
public class LessonsScreen : MonoBehaviour
{
    public LessonsLoader lessonsLoader;
    public Button[] lesson_buttons;
    public Color not_done_color = Color.white;
    public Color completed_color = Color.yellow;
    public Color big_win_color = Color.green;

    void Start()
    {
        InitializeLessonBtns();
    }
    public void InitializeLessonBtns()
    {
        for (int i = 0; i < lesson_buttons.Length; i++)
        {
            // Lesson numbers start at 1, as in the saved lessons.
            if (lessonsLoader.bigWin_lessons.Contains(i + 1))
                lesson_buttons[i].image.color = big_win_color;
            else if (lessonsLoader.completed_lessons.Contains(i + 1))
                lesson_buttons[i].image.color = completed_color;
            else
                lesson_buttons[i].image.color = not_done_color;
        }
    }
    public void SelectLesson(int lesson)
    {
        Game.Manager.SetSelectedLesson(lesson);
        SceneManager.LoadScene(2);
    }
}
