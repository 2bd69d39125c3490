using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scott gives his remaining points to a player that still plays. The buttons are in the order
/// of eCharacter, and each calls ChoosePlayer with its character.
/// </summary>
public class ChoosePlayerWindow : MonoBehaviour
{
    public Button[] player_buttons;

    public void OpenWindow()
    {
        for (int i = 0; i < player_buttons.Length; i++)
            player_buttons[i].gameObject.SetActive(false);
        foreach (CharacterBehaviour c in Game.Manager.pawn_manager.PlayersThatHaventFinished())
            if (c.characterName != Enumerations.eCharacter.Scott)
                player_buttons[(int)c.characterName].gameObject.SetActive(true);
        gameObject.SetActive(true);
    }
    public void ChoosePlayer(int character)
    {
        PawnManager pawn_manager = Game.Manager.pawn_manager;
        Scott scott = pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Scott) as Scott;
        pawn_manager.GetSpecificCharacter((Enumerations.eCharacter)character).TempMovementChange(scott.PointsRemaining());
        gameObject.SetActive(false);
        // Scott's turn was left open while the window was up.
        pawn_manager.NextPlayersTurn();
    }
}
