using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource audio_source;
    public AudioClip change_movement_clip;
    public AudioClip pawn_moving_clip;

    public void ChangeMovementSFX()
    {
        audio_source.PlayOneShot(change_movement_clip);
    }
    public void PawnMovingSFX()
    {
        audio_source.PlayOneShot(pawn_moving_clip);
    }
}
