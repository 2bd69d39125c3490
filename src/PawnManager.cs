using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The characters and their pawns, and whose turn it is.
/// </summary>
public class PawnManager : MonoBehaviour
{
    public CharacterBehaviour[] characters;
    Pawn[] pawns;
    int current_player = -1;

    void Awake()
    {
        Game.Manager.pawn_manager = this;
    }
    void Start()
    {
        System.Array.Sort(characters, (a, b) => a.play_order.CompareTo(b.play_order));
        pawns = new Pawn[characters.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            pawns[i] = characters[i].GetComponent<Pawn>();
            pawns[i].SetPawnOnTile(0);
            characters[i].CalculateMaxMovement();
        }
        NextPlayersTurn();
    }
    /// <summary>
    /// The next character that plays this turn, or "Game_Ended" when all have finished.
    /// </summary>
    public void NextPlayersTurn()
    {
        if (PlayersThatHaventFinished().Count == 0)
        {
            EventManager.TriggerEvent("Game_Ended");
            return;
        }
        do
        {
            current_player = (current_player + 1) % characters.Length;
        } while (!characters[current_player].PlayThisTurn());
    }
    /// <summary>
    /// The current character finishes on (or past) the last tile; its turn ends.
    /// </summary>
    public void PawnStoppedMoving()
    {
        if (pawns[current_player].GetTileId() >= Game.Manager.board.tiles.Length - 1)
            characters[current_player].CharacterFinished();
        characters[current_player].EndTurnOfCharacter();
    }
    public int GetCurrentPlayerTile()
    {
        return pawns[current_player].GetTileId();
    }
    public CharacterBehaviour GetSpecificCharacter(Enumerations.eCharacter character)
    {
        foreach (CharacterBehaviour c in characters)
            if (c.characterName == character)
                return c;
        return null;
    }
    public List<CharacterBehaviour> PlayersThatHaventFinished()
    {
        List<CharacterBehaviour> players = new List<CharacterBehaviour>();
        foreach (CharacterBehaviour c in characters)
            if (!c.Is_Finished())
                players.Add(c);
        return players;
    }
    /// <summary>
    /// The characters that waited for Silver Horse play again.
    /// </summary>
    public void SilverHorseFinished()
    {
        foreach (CharacterBehaviour c in characters)
            c.CharacterWaitingSilverHorse(false);
    }
}
