using UnityEngine;

/// <summary>
/// The pause window; its resume button calls ClosePauseMenu.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    public void OpenPauseMenu()
    {
        gameObject.SetActive(true);
    }
    public void ClosePauseMenu()
    {
        gameObject.SetActive(false);
    }
}
