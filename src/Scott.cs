/*
 * A character that can hand its unused movement to other players at the end of its turn. Its pawn
 * reports each move with ScottMoved, which stores the movement left over. EndTurnOfCharacter then
 * either opens the choose-player window or ends the turn as usual. NewTurnOfCharacter clears the
 * leftover.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Scott : CharacterBehaviour
{
    int remaining_tiles_num;

    protected override void Awake()
    {
        characterName = Enumerations.eCharacter.Scott;
        base.Awake();
    }
    public void ScottMoved(int tilesMoved)
    {
        // Example: an overall movement of 5 with a 3-tile path leaves 2 points.
        remaining_tiles_num = GetOverallMovement() - tilesMoved;
    }
    public override void EndTurnOfCharacter(bool wrongAnswer = false)
    {
        // When points can be given, the base call is skipped, so the turn does not pass on here.
        if(CanGivePointsToPlayers() && !wrongAnswer)
        {
            Game.Manager.ui_manager.choosePlayer_window.OpenWindow();
            highlightCharacter.gameObject.SetActive(false);
        }
        else
            base.EndTurnOfCharacter(wrongAnswer);
    }
    /// <summary>
    /// True only if points remain and at least one unfinished player other than Scott exists.
    /// </summary>
    bool CanGivePointsToPlayers()
    {
        List<CharacterBehaviour> activePlayers = Game.Manager.pawn_manager.PlayersThatHaventFinished();
        bool hasPlayers = false;
        for (int i = 0; i < activePlayers.Count; i++)
        {
            if (activePlayers[i].characterName == Enumerations.eCharacter.Scott)
                continue;
            else
            {
                hasPlayers = true;
                break;
            }
        }
        return PointsRemaining() > 0 && hasPlayers;
    }
    public override void NewTurnOfCharacter()
    {
        remaining_tiles_num = 0;
        base.NewTurnOfCharacter();
    }
    public int PointsRemaining()
    {
        return remaining_tiles_num;
    }
}
