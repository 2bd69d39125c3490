using DG.Tweening;
using UnityEngine;

public class Spooky : CharacterBehaviour
{
    int stop_events_spinNumber = 3; // if wheel spin lands on 3 or greater then spooky will not be attacked by haunted book

    protected override void Awake()
    {
        characterName = Enumerations.eCharacter.Spooky;
        base.Awake();
    }
    protected override int GetCharacterMovement()
    {
        return -1; // spooky gets -1 move by default and can be terminated if wheel spins a 3 on pop quiz event
    }
    /// <summary>
    /// Spins of 3 or more stop the event.
    /// </summary>
    public bool StoppedEvent(int randomNum)
    {
        return randomNum >= stop_events_spinNumber;
    }
    int MoveBonusFromKelly()
    {
        CharacterBehaviour kelly_script = Game.Manager.pawn_manager.GetSpecificCharacter(Enumerations.eCharacter.Kelly);
        if(kelly_script != null && kelly_script is Kelly && (kelly_script as Kelly).IsAbilityActive())
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// Same as the base calculation but adds Kelly's bonus, so any change to the base formula must
    /// be made here too.
    /// </summary>
    public override int CalculateMaxMovement()
    {
        int new_overall = GetCharacterMovement() + perma_extra_movement + temp_extra_movement + MoveBonusFromKelly() + RatMovement();
        if(cur_overall_movement != new_overall)
            Game.Manager.audioManager.ChangeMovementSFX();

        cur_overall_movement = new_overall;

        Game.Manager.ui_manager.pawnsUI_window.UpdateMovementPoints(new_overall, characterName);
        return new_overall;
    }

    public int StopEventsNumber()
    {
        return stop_events_spinNumber;
    }
}
