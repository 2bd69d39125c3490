using DG.Tweening;
using UnityEngine;

public class Pawn : MonoBehaviour
{
    [HideInInspector]
    public CharacterBehaviour character_behaviour;

    [SerializeField, Tooltip("The speed of the pawn's movement from tile to tile")]
    float speed = 1.5f;

    Vector3[] path;
    int tile_id = -1;
    int tile_in_path = 0;
    Vector3 offset;
    bool moving;
    private SpriteRenderer sprite_renderer;
    private Renderer highlight_pawn_renderer;

    /// <summary>
    /// Get the components that this class will require and set the tile position offset of the character.
    /// </summary>
    void Awake()
    {
        character_behaviour = GetComponent<CharacterBehaviour>();
        offset = Game.Manager.board.GetOffsetOfCharacter(character_behaviour.characterName);

        sprite_renderer = transform.Find("Sprite").GetComponent<SpriteRenderer>();
        highlight_pawn_renderer = transform.Find("PawnHighlight").GetComponent<Renderer>();
    }

    void Start()
    {
        // Lower pawns draw in front. Example: y = 1.5 gives order -150, and the highlight gets
        // -149.
        sprite_renderer.sortingOrder = -(int)(transform.position.y * 100);
        highlight_pawn_renderer.sortingOrder = sprite_renderer.sortingOrder + 1;
        highlight_pawn_renderer.sortingLayerName = sprite_renderer.sortingLayerName;
    }

    /// <summary>
    /// When the pawn reaches a tile.
    /// </summary>
    void OnReachedATile()
    {
        // No hop sound on the first call, which comes straight from MoveToTile before any hop.
        if(tile_in_path > 0)
            Game.Manager.audioManager.PawnMovingSFX();

        // The path is used up. A waiting character ends its move only after the message is
        // dismissed.
        if (tile_in_path >= path.Length)
        {
            if(character_behaviour.waiting_silverhorse)
            {
                Game.Manager.ui_manager.simple_message.ShowMessage(Game.Manager.text_data_controller.GetLocalizedValue("messagePopUp_waitingSHorse"), character_behaviour.OnStopMoving);
            }
            else
                character_behaviour.OnStopMoving();
            return;
        }

        Vector3 curPos = path[tile_in_path] + offset;
        // The index advances after the tween starts, and OnComplete calls back in for the next
        // tile.
        transform.DOJump(curPos, 0.5f, 1, 0.5f).SetEase(Ease.Linear).OnComplete(OnReachedATile);
        tile_in_path++;

        // Sorting uses the position at the start of the hop, not where the pawn lands.
        sprite_renderer.sortingOrder = -(int)(transform.position.y * 100);
        highlight_pawn_renderer.sortingOrder = sprite_renderer.sortingOrder + 1;
    }
    /// <summary>
    /// Move along the board to a target tile.
    /// </summary>
    /// <param name="targetTile"></param>
    public void MoveToTile(int targetTile)
    {
        path = Game.Manager.board.GetPath(tile_id, targetTile);

        if (path == null)
        {
            Game.Manager.pawn_manager.PawnStoppedMoving();
            Debug.LogError("Path was null. end player s turn");
            return;
        }
        //Start from the first tile!
        tile_in_path = 0;
        // The tile id changes at once, before the pawn arrives there visually.
        tile_id = targetTile;
        if(character_behaviour is Scott)
            (character_behaviour as Scott).ScottMoved(path.Length);
        OnReachedATile();
    }
    /// <summary>
    /// Move a pawn along the board by a certain number of tiles.
    /// </summary>
    /// <param name="numberOfTiles">The amount of tiles a pawn will move along.</param>
    public void MoveForNumberOfTiles(int numberOfTiles)
    {
        int targetTile = tile_id + numberOfTiles;
        MoveToTile(targetTile);
    }
    /// <summary>
    /// Set a pawn's position on the board.
    /// </summary>
    /// <param name="targetTile">The target tile ID the pawn will be set onto.</param>
    public void SetPawnOnTile(int targetTile)
    {
        path = Game.Manager.board.GetPath(tile_id, targetTile);
        // Unlike MoveToTile, this does not check for a null path.
        transform.position = path[path.Length - 1] + offset;
        tile_id = targetTile;
    }
    /// <summary>
    /// Get the ID of the tile that a pawn occupies.
    /// </summary>
    /// <returns>Tile ID for a specific tile on the board.</returns>
    public int GetTileId()
    {
        return tile_id;
    }
}
