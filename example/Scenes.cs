// The game's four scenes, built in code as the scene files would hold them. Art and sounds are
// blank placeholders: named sprites and clips.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    static readonly string[] characterNames = { "SilverHorse", "Spooky", "Scott", "Kelly" };

    public static void Register()
    {
        Engine.scenes[0] = BuildLogo;
        Engine.scenes[1] = BuildMenu;
        Engine.scenes[2] = BuildBoard;
        Engine.scenes[3] = BuildQuestionTester;
    }

    static void BuildLogo()
    {
        Game game = Add<Game>("Game", null);
        game.gameObject.AddComponent<TextDataController>();
        AudioManager audio = game.gameObject.AddComponent<AudioManager>();
        audio.audio_source = game.gameObject.AddComponent<AudioSource>();
        audio.change_movement_clip = new AudioClip { name = "ChangeMovement" };
        audio.pawn_moving_clip = new AudioClip { name = "PawnMoving" };
        LogoScene logo = Add<LogoScene>("Logo", null);
        logo.logo = logo.gameObject.AddComponent<Image>();
        logo.duration = 2;
        logo.fadeInDuration = 1;
    }

    static void BuildMenu()
    {
        LessonsLoader loader = Add<LessonsLoader>("LessonsLoader", null);
        loader.gameObject.tag = "LessonsLoader";
        Transform canvas = Make("Canvas", null).transform;
        Label("Title", canvas).gameObject.AddComponent<GetLocalizedText>().key = "menu_title";

        AccountSystem accounts = Add<AccountSystem>("AccountSystem", canvas);
        loader.accountSystem = accounts;
        accounts.lessonsLoader = loader;
        Button row = MakeButton("AccountRow", null, null);
        SpecifiedAccount account = row.gameObject.AddComponent<SpecifiedAccount>();
        account.selectButton = row;
        account.textMesh = Label("Label", row.transform);
        account.deleteButton = MakeButton("Delete", row.transform, account.Deleted);
        accounts.accountPrefab = Engine.Asset(row.gameObject);

        accounts.accountsList = Make("AccountsList", canvas);
        accounts.accountsobjectsHolder = Make("Rows", accounts.accountsList.transform);
        accounts.accountCreation = Make("AccountCreation", canvas);
        accounts.textMeshAccountCreate = Add<TMP_InputField>("NameInput", canvas);
        accounts.activeAccountVisibleLabel = Label("ActiveAccount", canvas);
        CustomDropdown dropdown = Add<CustomDropdown>("AccountsButton", canvas);
        dropdown.dropdownList = accounts.accountsList;
        accounts.dropdownList = dropdown;
        accounts.accountsShowButton = dropdown.gameObject.AddComponent<Button>();
        accounts.accountsShowButton.onClick.AddListener(dropdown.DropDownPressed);
        accounts.activeAccountLabel = Label("Label", dropdown.transform);
        MakeButton("Create", canvas, accounts.CreateAccount);
        MakeButton("Quit", canvas, accounts.ApplicationQuit);

        LessonsScreen lessons = Add<LessonsScreen>("Lessons", canvas);
        accounts.lessonsScreen = lessons;
        lessons.lessonsLoader = loader;
        lessons.lesson_buttons = Enumerable.Range(1, 14).Select(i => MakeButton("Lesson" + i, lessons.transform, () => lessons.SelectLesson(i))).ToArray();
    }

    static void BuildBoard()
    {
        Board board = Add<Board>("Board", null);
        // Six tiles a row, four rows: tiles 19 to 23 lie on the last row.
        board.tiles = Enumerable.Range(0, 24).Select(i => Make("Tile" + i, board.transform, i % 6 * 2, i / 6 * 2).transform).ToArray();
        board.character_offsets = new[] { new Vector3(-0.3f, 0.3f, 0), new Vector3(0.3f, 0.3f, 0), new Vector3(-0.3f, -0.3f, 0), new Vector3(0.3f, -0.3f, 0) };

        UIManager ui = Add<UIManager>("UI", null);
        ui.pawnsUI_window = Add<PawnsUIWindow>("PawnsWindow", ui.transform);
        ui.pawnsUI_window.movement_points = characterNames.Select(n => Label(n + "Points", ui.pawnsUI_window.transform)).ToArray();
        ui.pawnsUI_window.missed_turn_marks = characterNames.Select(n => Hidden(Make(n + "MissTurn", ui.pawnsUI_window.transform))).ToArray();
        ui.simple_message = Add<SimpleMessage>("Message", ui.transform);
        ui.simple_message.message = Label("Text", ui.simple_message.transform);
        MakeButton("OK", ui.simple_message.transform, ui.simple_message.OkClicked);
        Hidden(ui.simple_message.gameObject);
        ChoosePlayerWindow choose = ui.choosePlayer_window = Add<ChoosePlayerWindow>("ChoosePlayer", ui.transform);
        choose.player_buttons = characterNames.Select((n, i) => MakeButton(n, choose.transform, () => choose.ChoosePlayer(i))).ToArray();
        Hidden(choose.gameObject);
        PauseMenu pause = Add<PauseMenu>("PauseMenu", ui.transform);
        Label("Title", pause.transform).gameObject.AddComponent<GetLocalizedText>().key = "pause_title";
        MakeButton("Resume", pause.transform, pause.ClosePauseMenu);
        Hidden(pause.gameObject);
        Add<InputManager>("InputManager", null).pauseMenu = pause;

        PawnManager pawns = Add<PawnManager>("PawnManager", null);
        pawns.characters = new[] { Character<Kelly>("Kelly"), Character<Scott>("Scott"), Character<SilverHorse>("SilverHorse"), Character<Spooky>("Spooky") };

        MoveObject mover = Add<MoveObject>("Fish", null);
        mover.pointA = Make("FishStart", null, -2, 9);
        mover.pointB = Make("FishEnd", null, 12, 9);
        mover.duration = 2;
        mover.repeatRate = 3;
        Add<MoveThenDie>("Bubble", null).transform.localPosition = new Vector3(4, -2, 0);
    }

    /// <summary>A character: its script before its Pawn, its sprite and its highlight.</summary>
    static CharacterBehaviour Character<T>(string name) where T : CharacterBehaviour, new()
    {
        T character = Add<T>(name, null);
        character.sprite_renderer = Make("Sprite", character.transform).AddComponent<SpriteRenderer>();
        character.sprite_renderer.sprite = new Sprite { name = name };
        character.rat_sprite = new Sprite { name = name + "Rat" };
        GameObject highlight = Make("PawnHighlight", character.transform);
        highlight.AddComponent<Renderer>();
        character.highlightCharacter = highlight.AddComponent<ParticleSystem>();
        character.gameObject.AddComponent<Pawn>();
        return character;
    }

    static void BuildQuestionTester()
    {
        TestQuestions tester = Add<TestQuestions>("QuestionTester", null);
        tester.question = Label("Question", tester.transform);
        tester.correct_answer = Label("Info", tester.transform);
        tester.questionImage = Make("QuestionImage", tester.transform).AddComponent<RawImage>();
        tester.questionImage.rectTransform.rect = new Rect(0, 0, 400, 300);
        tester.buttons = Enumerable.Range(0, 4).Select(i =>
        {
            TestAnswerButton answer = Add<TestAnswerButton>("Answer" + i, tester.transform);
            answer.questionTester = tester;
            answer.button = MakeButton(null, answer.transform, answer.ButtonClicked);
            answer.answer_text = Label("Text", answer.transform);
            return (AnswerButton)answer;
        }).ToArray();
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    static TextMeshProUGUI Label(string name, Transform parent) => Add<TextMeshProUGUI>(name, parent);

    /// <summary>A button with its image; a null name puts it on the parent itself.</summary>
    static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject gameObject = name == null ? parent.gameObject : Make(name, parent);
        Button button = gameObject.AddComponent<Button>();
        gameObject.AddComponent<Image>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }
}
