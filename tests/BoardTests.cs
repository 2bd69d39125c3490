/*
 * Tests the board game through the host's scripted commands: each test starts a board, drives
 * pawns with "call" and timed "wait" commands, clicks or presses keys, then checks which objects
 * are shown, their texts and positions, and component state. Turns follow the fixed order array,
 * and Playing reads the current player from the one pawn highlight that is shown. Move waits long
 * enough for every hop of a move to finish, so the turn has passed before the next assertion. The
 * event test is the only one that runs without starting a board.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

public class BoardTests : Play
{
    /// <summary>
    /// Turn order on the board, also the order of the points expected in
    /// MovementPointsFollowEachCharactersRules.
    /// </summary>
    static readonly string[] order = { "SilverHorse", "Spooky", "Scott", "Kelly" };
    PawnManager Pawns => Game.Manager.pawn_manager;
    static T Character<T>(string name) where T : Component => Get<T>(name);
    /// <summary>
    /// Single throws when no highlight or more than one is shown, so an unclear turn fails the test
    /// instead of picking a player.
    /// </summary>
    static string Playing => order.Single(n => Shown(n + "/PawnHighlight"));
    static string Points(string name) => Text("UI/PawnsWindow/" + name + "Points");

    /// <summary>The current player moves, and its hops finish.</summary>
    void Move(int tiles, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Run($"call {Playing} Pawn.MoveForNumberOfTiles {tiles}", "wait " + (tiles * 0.5f + 0.1f));
    }

    [Fact]
    public void CharactersTakeTurnsInTheirOrderAndMissedTurnsAreSkipped()
    {
        StartBoard();
        foreach (string name in order)
        {
            Assert.Equal(name, Playing);
            Move(0);
        }
        Assert.Equal("SilverHorse", Playing);
        Run("call Spooky CharacterBehaviour.MissTurn 2");
        Assert.True(Shown("UI/PawnsWindow/SpookyMissTurn"));
        Move(0);
        Assert.Equal("Scott", Playing);
        Assert.True(Shown("UI/PawnsWindow/SpookyMissTurn"));
        // Scott, Kelly and SilverHorse play, then Spooky's second missed turn is spent, so the
        // turn comes back to Scott and the missed-turn mark goes.
        Move(0, 3);
        Assert.Equal("Scott", Playing);
        Assert.False(Shown("UI/PawnsWindow/SpookyMissTurn"));
        Move(0, 3);
        // Now that Spooky misses nothing, Scott, Kelly and SilverHorse play and the turn reaches
        // Spooky.
        Assert.Equal("Spooky", Playing);
    }

    [Fact]
    public void MovementPointsFollowEachCharactersRules()
    {
        StartBoard();
        // Starting points in turn order: SilverHorse 1, Spooky -1, Scott 0, Kelly 0.
        Assert.Equal(new[] { "1", "-1", "0", "0" }, order.Select(Points));
        // Scott starts at 0, so a permanent +2 and a temporary -1 give the 1 checked next.
        Run("call Scott CharacterBehaviour.PermaMovementChange 2", "call Scott CharacterBehaviour.TempMovementChange -1");
        Assert.Equal("1", Points("Scott"));

        Run("call Spooky CharacterBehaviour.BecomeRat true");
        // Becoming a rat takes Spooky one point lower, from -1 to -2, and swaps the sprite and
        // shows the transform effect.
        Assert.Equal("-2", Points("Spooky"));
        Assert.Equal("SpookyRat", Get<SpriteRenderer>("Spooky/Sprite").sprite.name);
        Assert.True(Shown("RatTransform(Clone)"));
        Run("call Spooky CharacterBehaviour.BecomeRat false");
        Assert.Equal("Spooky", Get<SpriteRenderer>("Spooky/Sprite").sprite.name);

        // Tile 20 lies within Kelly's 19 to 23 range and Spooky shows 0; tile 24 lies outside and
        // Spooky shows -1 again.
        Run("call Kelly Kelly.CheckAbilityActivation 20");
        Assert.Equal("0", Points("Spooky"));
        Run("call Kelly Kelly.CheckAbilityActivation 24");
        Assert.Equal("-1", Points("Spooky"));

        Spooky spooky = Character<Spooky>("Spooky");
        // A spin of 0 gives 0 rather than going negative, while a spin of 3 gives 2, one less than
        // the spin.
        spooky.SetSpinResult(0);
        Assert.Equal(0, spooky.GetOverallMovement());
        spooky.SetSpinResult(3);
        Assert.Equal(2, spooky.GetOverallMovement());
        Assert.True(spooky.StoppedEvent(3));
        Assert.False(spooky.StoppedEvent(2));
    }

    [Fact]
    public void PawnsHopTileByTileAtTheirOwnOffsetsAndPassTheTurn()
    {
        StartBoard();
        // Four distinct positions show that each pawn stands at its own offset on the same start
        // tile.
        Assert.Equal(4, order.Select(n => Host.Find(n).transform.position.ToString()).Distinct().Count());
        Run("call SilverHorse Pawn.MoveForNumberOfTiles 2", "wait 0.3");
        // Partway through the first hop the horse is between x 0 and 2.
        Assert.InRange(Host.Find("SilverHorse").transform.position.x, 0f, 2f);
        Run("wait 0.8");
        // After 1.1 seconds in all, both hops are done and the horse rests on tile 2 at its
        // offset.
        Assert.Equal("(3.70, 0.30, 0.00)", Host.Find("SilverHorse").transform.position.ToString());
        Assert.Equal(2, Character<Pawn>("SilverHorse").GetTileId());
        Assert.Equal("Spooky", Playing);

        // A negative count passes the turn at once, without any wait.
        Run("call Spooky Pawn.MoveForNumberOfTiles -1");
        Assert.Equal("Scott", Playing);
    }

    [Fact]
    public void AWaitingPawnEndsItsMoveOnOkAndPlaysAgainWhenSilverHorseFinishes()
    {
        StartBoard();
        Move(0);
        Run("call Spooky CharacterBehaviour.CharacterWaitingSilverHorse true");
        // Spooky, set to wait for SilverHorse, moves one tile; the turn stays with Spooky until
        // the message's OK is clicked.
        Move(1);
        Assert.Equal("Waiting for Silver Horse to finish.", Text("UI/Message/Text"));
        Assert.Equal("Spooky", Playing);
        Run("click UI/Message/OK");
        Assert.False(Shown("UI/Message"));
        Assert.Equal("Scott", Playing);

        // Scott and Kelly pass, then the horse moves 23 tiles to finish, and the turn goes to the
        // waiting Spooky.
        Move(0, 2);
        Assert.Equal("SilverHorse", Playing);
        Move(23);
        Assert.True(Character<SilverHorse>("SilverHorse").Is_Finished());
        Assert.Equal("Spooky", Playing);
    }

    [Fact]
    public void KellysAbilityTurnsOnWhenHerTurnEndsOnTiles19To23()
    {
        StartBoard();
        // SilverHorse, Spooky and Scott pass; Kelly ends on tile 19, which turns her ability on.
        Move(0, 3);
        Move(19);
        Assert.True(Character<Kelly>("Kelly").IsAbilityActive());
        Assert.Equal("0", Points("Spooky"));
        Move(0, 3);
        // From tile 19 Kelly moves five tiles to 24, outside the range, so the ability turns off.
        Move(5);
        Assert.False(Character<Kelly>("Kelly").IsAbilityActive());
    }

    [Fact]
    public void TheGameEndsWhenAllHaveFinished()
    {
        StartBoard();
        bool ended = false;
        EventManager.StartListening("Game_Ended", () => ended = true);
        // Each of the four characters in turn moves 23 tiles and finishes, which ends the game and
        // stops the fish's repeating move.
        Move(23, 4);
        Assert.Empty(Pawns.PlayersThatHaventFinished());
        Assert.True(ended);
        Assert.False(Get<MoveObject>("Fish").IsInvoking());
    }

    [Fact]
    public void ScottGivesThePointsHeCouldNotUse()
    {
        StartBoard();
        // Scott starts on tile 20; SilverHorse and Spooky pass, then Scott moves 5 but only three
        // tiles remain (20 to 23), so the two unused points go to his chosen player.
        Run("call Scott Pawn.SetPawnOnTile 20");
        Move(0, 2);
        Run("call Scott CharacterBehaviour.SetSpinResult 5");
        Move(5);
        Assert.Equal("(9.70, 5.70, 0.00)", Host.Find("Scott").transform.position.ToString());
        Assert.True(Shown("UI/ChoosePlayer"));
        Assert.False(Shown("UI/ChoosePlayer/Scott"));
        Run("click UI/ChoosePlayer/Kelly");
        // Kelly starts at 0, so receiving Scott's two unused points gives 2.
        Assert.Equal("2", Points("Kelly"));
        Assert.False(Shown("UI/ChoosePlayer"));
        Assert.Equal("Kelly", Playing);
    }

    [Fact]
    public void EscapeOpensThePauseMenuAndResumeHidesIt()
    {
        StartBoard();
        Run("key Escape");
        Assert.True(Shown("UI/PauseMenu"));
        Run("click UI/PauseMenu/Resume");
        Assert.False(Shown("UI/PauseMenu"));
    }

    [Fact]
    public void ObjectsMoveBetweenTheirPointsAndMoveThenDie()
    {
        StartBoard();
        // The fish starts at x -2 and, after 5.1 seconds, stands at x 12 on the same height.
        Assert.Equal("(-2.00, 9.00, 0.00)", Host.Find("Fish").transform.position.ToString());
        Run("wait 5.1");
        Assert.Equal("(12.00, 9.00, 0.00)", Host.Find("Fish").transform.position.ToString());

        bool called = false;
        // The callback records whether the bubble is still shown when it runs, so the test checks
        // the callback comes before the bubble is hidden.
        Get<MoveThenDie>("Bubble").MoveTo(new Vector3(4, 10, 0), 0.5f, () => called = Shown("Bubble"));
        Run("wait 0.6");
        Assert.True(called);
        Assert.False(Shown("Bubble"));
    }

    [Fact]
    public void BoardPathsRunFromTheNextTileAndStopAtTheLast()
    {
        StartBoard();
        Board board = Game.Manager.board;
        // A path leaves out the starting tile: 2 to 4 gives tiles 3 and 4, the same tile gives
        // none, backwards gives null, and 20 to 30 stops at tile 23 with three tiles.
        Assert.Equal(new[] { board.tiles[3].position, board.tiles[4].position }, board.GetPath(2, 4));
        Assert.Empty(board.GetPath(4, 4));
        Assert.Null(board.GetPath(4, 3));
        Assert.Equal(3, board.GetPath(20, 30).Length);
    }

    [Fact]
    public void EventsReachTheirListenersUntilTheyStop()
    {
        int heard = 0;
        EventManager.StartListening("Test_Event", () => heard++);
        UnityEngine.Events.UnityAction listener = () => heard += 10;
        EventManager.StartListening("Test_Event", listener);
        // The first trigger reaches both listeners (1 + 10), the second only the first (1 more),
        // and an event with no listeners adds nothing, making 12.
        EventManager.TriggerEvent("Test_Event");
        EventManager.StopListening("Test_Event", listener);
        EventManager.TriggerEvent("Test_Event");
        EventManager.TriggerEvent("No_Listener");
        Assert.Equal(12, heard);
    }

    [Fact]
    public void LibraryPiecesTellTypesAndKeepTheirValues()
    {
        StartBoard();
        Component scott = Character<Scott>("Scott");
        // Scott is a CharacterBehaviour but not a Pawn.
        Assert.True(scott.IsSameOrSubclassOf<CharacterBehaviour>());
        Assert.False(scott.IsSameOrSubclassOf<Pawn>());
        Assert.Equal(0.5f, new MinAttribute(0.5f).min);
        Assert.Equal("exposure", new GetSetAttribute("exposure").name);
        Assert.Equal("GetLift", new TrackballAttribute("GetLift").method);
    }
}
