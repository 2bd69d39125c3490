using TMPro;
using UnityEngine;

/// <summary>
/// Each character's movement points and missed-turn mark, in the order of eCharacter.
/// </summary>
public class PawnsUIWindow : MonoBehaviour
{
    public TextMeshProUGUI[] movement_points;
    public GameObject[] missed_turn_marks;

    public void UpdateMovementPoints(int points, Enumerations.eCharacter character)
    {
        movement_points[(int)character].text = points.ToString();
    }
    public void UpdateMissedTurnEffect(bool on, Enumerations.eCharacter character)
    {
        missed_turn_marks[(int)character].SetActive(on);
    }
}
