/*
 * Opens the pause menu on each frame that Escape is pressed.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public PauseMenu pauseMenu;

	void Update ()
    {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            pauseMenu.OpenPauseMenu();
        }
	}
}
