using UnityEngine;
using DG.Tweening;

/// <summary>
/// Contains the default behaviour of characters.
/// </summary>
public class CharacterBehaviour : MonoBehaviour
{
    /// <summary>
    /// The name of the character.
    /// </summary>
    [HideInInspector]
    public Enumerations.eCharacter characterName;
    /// <summary>
    /// The order in which this character plays.
    /// </summary>
    [HideInInspector]
    public int play_order;
    /// <summary>
    /// The total number of correct answers a character has given.
    /// </summary>
    public int correct_answers;
    /// <summary>
    /// The remaining amount of turns the character must miss.
    /// </summary>
    int miss_turns;
    /// <summary>
    /// A temporary extra movement point amount, gained or lost.
    /// </summary>
    protected int temp_extra_movement;
    /// <summary>
    /// Extra permanent movement points that a character will gain from their power ups.
    /// </summary>
    protected int perma_extra_movement;
    /// <summary>
    /// The current overall movement points a character has before any spin results.
    /// </summary>
    protected int cur_overall_movement;
    /// <summary>
    /// The result of the last spin for this character.
    /// </summary>
    protected int spin_result;
    /// <summary>
    /// Is the character finished.
    /// </summary>
    protected bool finished;
    /// <summary>
    /// Is the character waiting for silver horse to finish.
    /// </summary>
    public bool waiting_silverhorse;
    /// <summary>
    /// Is this character in the form of a rat.
    /// </summary>
    public bool is_rat;
    /// <summary>
    /// The sprite of the character when they are a rat.
    /// </summary>
    [Tooltip("The sprite of the character when he is a rat")]
    public Sprite rat_sprite;
    /// <summary>
    /// The normal sprite of the character.
    /// </summary>
    public Sprite normal_sprite;
    /// <summary>
    /// The sprite render component.
    /// </summary>
    public SpriteRenderer sprite_renderer;
    /// <summary>
    /// The particle system for highlighting the character.
    /// </summary>
    public ParticleSystem highlightCharacter;

    /// <summary>
    /// The particle system for when the character turns into a rat.
    /// </summary>
    GameObject ratParticle;

    /// <summary>
    /// Set the order of play when awake
    /// </summary>
    protected virtual void Awake()
    {
        // Subclasses set characterName in their Awake before calling this.
        SetOrderOfPlay();
        // Stores the sprite assigned in the scene so BecomeRat(false) can restore it.
        normal_sprite = sprite_renderer.sprite;
        highlightCharacter.gameObject.SetActive(false);
    }
    /// <summary>
    /// Load in the rat particle resource here.
    /// </summary>
    protected virtual void Start()
    {
        ratParticle = Resources.Load<GameObject>("Particles/RatTransform");
    }
    /// <summary>
    /// The characters default movement.
    /// </summary>
    /// <returns>How many tiles by default a character moves.</returns>
    protected virtual int GetCharacterMovement()
    {
        return 0;
    }
    /// <summary>
    /// This character must miss a number of turns.
    /// </summary>
    /// <param name="turns">The number of turns this character must miss.</param>
    public void MissTurn(int turns)
    {
        // Overwrites rather than adds, so a second penalty replaces any turns still left to miss.
        miss_turns = turns;
        Game.Manager.ui_manager.pawnsUI_window.UpdateMissedTurnEffect(miss_turns > 0, characterName);
    }
    /// <summary>
    /// Temporarily change the movement points of this character.
    /// </summary>
    /// <param name="delta">The amount this character is gaining or losing.</param>
    public void TempMovementChange(int delta)
    {
        temp_extra_movement += delta;
        CalculateMaxMovement();
    }
    /// <summary>
    /// Permanently change the movement point of this character.
    /// </summary>
    /// <param name="delta">The amount that this character is gaining or losing.</param>
    public void PermaMovementChange(int delta)
    {
        perma_extra_movement += delta;
        CalculateMaxMovement();
    }
    /// <summary>
    /// Calculate the maximum number of moves a character can do and play a sound when this has changed.
    /// </summary>
    public virtual int CalculateMaxMovement()
    {
        // Example: SilverHorse base 1, perma 1, temp -1, as a rat -1 gives 0 before the spin.
        int new_overall = GetCharacterMovement() + perma_extra_movement + temp_extra_movement + RatMovement();
        // The sound plays only when the total actually changes.
        if(cur_overall_movement != new_overall)
            Game.Manager.audioManager.ChangeMovementSFX();

        cur_overall_movement = new_overall;

        Game.Manager.ui_manager.pawnsUI_window.UpdateMovementPoints(new_overall, characterName);
        return new_overall;
    }
    /// <summary>
    /// Refreshes the number of turns this character is missing by one.
    /// </summary>
    void RefreshMissedTurns()
    {
        miss_turns--;
        // Clamped so that calling this on a character with no missed turns never leaves a negative
        // count.
        if(miss_turns < 0)
            miss_turns = 0;
        Game.Manager.ui_manager.pawnsUI_window.UpdateMissedTurnEffect(miss_turns > 0, characterName);
    }
    /// <summary>
    /// Refresh the temporary extra movement, resetting it to zero.
    /// </summary>
    void RefreshTempMovePoints()
    {
        temp_extra_movement = 0;
        CalculateMaxMovement();
    }
    /// <summary>
    /// End this characters turn.
    /// </summary>
    /// <param name="refreshPoints">If true, also refreshes the characters movement points.</param>
    public virtual void EndTurnOfCharacter(bool refreshPoints = false)
    {
        // Temporary points are cleared only when asked; otherwise they carry into the next turn.
        if(refreshPoints)
            RefreshTempMovePoints();
        // Moves to the next player before turning off the highlight.
        Game.Manager.pawn_manager.NextPlayersTurn();
        highlightCharacter.gameObject.SetActive(false);
    }
    /// <summary>
    /// Returns -1 if this character is a rat. 
    /// </summary>
    /// <returns></returns>
    protected int RatMovement()
    {
        if(is_rat)
            return -1;
        return 0;
    }
    /// <summary>
    /// Changes the form of this character to a mouse!
    /// </summary>
    public void BecomeRat(bool turnToRat)
    {
        // Repeating the current form does nothing, so the particle and the sound never play twice.
        if (is_rat == turnToRat)
            return;
        is_rat = turnToRat;
        // Instantiate throws if Start has not yet loaded ratParticle.
        Instantiate(ratParticle, transform.position, transform.rotation);
        Debug.Log(rat_sprite);
        if (is_rat)
            sprite_renderer.sprite = rat_sprite;
        else
            sprite_renderer.sprite = normal_sprite;
        CalculateMaxMovement();
    }
    /// <summary>
    /// What happens a new turn of this characters turn.
    /// </summary>
    public virtual void NewTurnOfCharacter()
    {
        highlightCharacter.gameObject.SetActive(true);
        RefreshMissedTurns();
    }
    /// <summary>
    /// When the character piece physically stops moving.
    /// </summary>
    public void OnStopMoving()
    {
        RefreshTempMovePoints();
        Game.Manager.pawn_manager.PawnStoppedMoving();
    }
    /// <summary>
    /// Determines if a character will play this turn.
    /// </summary>
    /// <returns>Returns TRUE if it is this characters turn.</returns>
    public bool PlayThisTurn()
    {
        // A skipped turn still uses up one missed turn and clears temporary points, as a played
        // turn would.
        if(miss_turns > 0)
        {
            RefreshMissedTurns();
            RefreshTempMovePoints();
            return false;
        }
        else if(finished || waiting_silverhorse)
        {
            RefreshTempMovePoints();
            return false;
        }
        else
        {
            // Only a playable character gets the highlight and NewTurnOfCharacter.
            NewTurnOfCharacter();
            return true;
        }
    }
    /// <summary>
    /// The order that this character will play in.
    /// </summary>
    void SetOrderOfPlay()
    {
        switch (characterName)
        {
            case Enumerations.eCharacter.SilverHorse:
                play_order = 0;
                break;
            case Enumerations.eCharacter.Spooky:
                play_order = 1;
                break;
            case Enumerations.eCharacter.Scott:
                play_order = 2;
                break;
            case Enumerations.eCharacter.Kelly:
                play_order = 3;
                break;
        }
    }
    /// <summary>
    /// Gets the characters movement allowing for power up changes and the spin wheel result.
    /// </summary>
    /// <returns></returns>
    public int GetOverallMovement()
    {
        // Clamped so that penalties never make a character move backwards. Example: overall -2
        // with a spin of 1 gives 0.
        return Mathf.Max(0, cur_overall_movement + spin_result);
    }
    /// <summary>
    /// Sets the spin result from the wheel.
    /// </summary>
    /// <param name="result">The amount of moves this character should have.</param>
    public void SetSpinResult(int result)
    {
        spin_result = result;
    }
    /// <summary>
    /// Set this character to finished mode.
    /// </summary>
    public void CharacterFinished()
    {
        finished = true;
    }
    /// <summary>
    /// Set this character in wait for silver horse mode true/false.
    /// </summary>
    /// <param name="waiting">True if this character is waiting for silver horse to finish, otherwise this value is false.</param>
    public void CharacterWaitingSilverHorse(bool waiting)
    {
        waiting_silverhorse = waiting;
    }
    /// <summary>
    /// Is the character finished.
    /// </summary>
    /// <returns></returns>
    public bool Is_Finished()
    {
        // Has a side effect: even a plain check turns off the highlight.
        highlightCharacter.gameObject.SetActive(false);
        return finished;
    }
}
