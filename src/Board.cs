using UnityEngine;

public class Board : MonoBehaviour
{
    public Transform[] tiles;
    [Tooltip("Each character's offset on a tile, in the order of eCharacter, so pawns don't cover each other")]
    public Vector3[] character_offsets;

    void Awake()
    {
        Game.Manager.board = this;
    }
    public Vector3 GetOffsetOfCharacter(Enumerations.eCharacter character)
    {
        return character_offsets[(int)character];
    }
    /// <summary>
    /// The positions of the tiles after from up to to, clamped at the last tile. Null when to
    /// lies behind from.
    /// </summary>
    public Vector3[] GetPath(int from, int to)
    {
        if (to < from)
            return null;
        to = Mathf.Min(to, tiles.Length - 1);
        Vector3[] path = new Vector3[Mathf.Max(0, to - from)];
        for (int i = 0; i < path.Length; i++)
            path[i] = tiles[from + 1 + i].position;
        return path;
    }
}
