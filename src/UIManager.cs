using UnityEngine;

/// <summary>
/// The board scene's windows, handed to Game.
/// </summary>
public class UIManager : MonoBehaviour
{
    public PawnsUIWindow pawnsUI_window;
    public SimpleMessage simple_message;
    public ChoosePlayerWindow choosePlayer_window;

    void Awake()
    {
        Game.Manager.ui_manager = this;
    }
}
