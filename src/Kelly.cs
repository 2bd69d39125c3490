/*
 * A character whose ability is on while the current player's tile is in the range 19 to 23
 * inclusive; the ability feeds Spooky's movement.
 */
using DG.Tweening;
using UnityEngine;

public class Kelly : CharacterBehaviour
{
    /// <summary>
    /// Bounds of the ability range, assigned in Start.
    /// </summary>
    int tile_id_min;
    int tile_id_max;
    bool is_ability_on;

    protected override void Awake()
    {
        characterName = Enumerations.eCharacter.Kelly;
        base.Awake();
    }
    protected override void Start()
    {
        base.Start();

        tile_id_min = 19;
        tile_id_max = 23;
    }
    public override void EndTurnOfCharacter(bool wrongAnswer = false)
    {
        // Runs before the base call, because the base call passes the turn on.
        CheckAbilityActivation(Game.Manager.pawn_manager.GetCurrentPlayerTile());

        base.EndTurnOfCharacter(wrongAnswer);
    }
    /// <summary>
    /// Only a change of state triggers a recalculation of Spooky's movement, which reads
    /// IsAbilityActive. For example, tile 21 turns the ability on and updates Spooky; tile 24 turns
    /// it off and updates Spooky again; a second call on tile 24 does nothing.
    /// </summary>
    public void CheckAbilityActivation(int tile_id)
    {
        if(tile_id < tile_id_min || tile_id > tile_id_max)
        {
            if(is_ability_on)
            {
                is_ability_on = false;
                CharacterBehaviour s = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Spooky);
                s.CalculateMaxMovement();
            }
        }
        else
        {
            if(!is_ability_on)
            {
                is_ability_on = true;
                CharacterBehaviour s = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Spooky);
                s.CalculateMaxMovement();
            }
        }
    }
    public bool IsAbilityActive()
    {
        return is_ability_on;
    }
}
