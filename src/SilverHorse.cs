using DG.Tweening;
using UnityEngine;

public class SilverHorse : CharacterBehaviour
{
    protected override void Awake()
    {
        characterName = Enumerations.eCharacter.SilverHorse;
        base.Awake();
    }
    protected override int GetCharacterMovement()
    {
        // The base value stacks with the perma, temp and rat changes in CalculateMaxMovement.
        return 1; // silver horse gets 1 more move by default and can be reduced by answering questions
    }
    public override void EndTurnOfCharacter(bool wrongAnswer = false)
    {
        if(finished)
            Game.Manager.pawn_manager.SilverHorseFinished();
        base.EndTurnOfCharacter(wrongAnswer);
    }
}
