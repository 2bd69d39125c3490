/*
 * Tests the start-up screen and the main menu through the host: the logo fade, account profiles
 * saved as JSON files, creating, selecting and deleting profiles, lesson progress shown by button
 * colour and opening the board from a lesson. Create types a name into the input field and clicks
 * Create; Rows counts the list rows, one per saved account. StartMenu is run again within a test
 * to check what a later start reads from the files the first one wrote.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    LessonsLoader Loader => Get<LessonsLoader>("LessonsLoader");
    int Rows => Host.Find("Canvas/AccountsList/Rows").transform.childCount;
    /// <summary>
    /// Lesson buttons are white with no progress, yellow when completed and green for a big win.
    /// </summary>
    Color LessonColor(int lesson) => Get<Image>("Canvas/Lessons/Lesson" + lesson).color;

    void Create(string name) => Run("type Canvas/NameInput " + name, "click Canvas/Create");

    [Fact]
    public void StartFadesInTheLogoThenLoadsTheMenuKeepingGame()
    {
        // Starts at the logo, not at the menu, so the fade can be watched.
        Host.Start(save);
        Run("wait 0.5");
        // Half a second in, the logo's alpha is midway through its fade.
        Assert.InRange(Get<Image>("Logo").color.a, 0.3f, 0.7f);
        Assert.False(Shown("Canvas"));
        Game game = Game.Manager;
        Run("wait 1.5");
        Assert.False(Shown("Logo"));
        Assert.True(Shown("Canvas/Lessons"));
        // The same Game manager survives the scene load.
        Assert.Same(game, Game.Manager);
        Assert.NotNull(game.text_data_controller);
        Assert.NotNull(game.audioManager);
        Assert.True(Shown("Game"));
    }

    [Fact]
    public void FirstStartMakesDeepSeaUserAndALaterStartLoadsTheSavedProfiles()
    {
        StartMenu();
        Assert.Contains("\"DeepSeaUser\"", File("savedAccounts.json"));
        Assert.Equal("{\"completed_lessons\":[],\"big_win_lessons\":[]}", File("DeepSeaUser.json"));
        Assert.Equal("DeepSeaUser", Text("Canvas/ActiveAccount"));
        Assert.Equal("DeepSeaUser", Text("Canvas/AccountsList/Rows/0/Label"));
        // Lesson 2 is completed for DeepSeaUser before Alice is created and becomes active.
        Run("call LessonsLoader LessonsLoader.SaveLessonState 2 false");
        Create("Alice");

        StartMenu();
        Assert.Equal(new[] { "DeepSeaUser", "Alice" }, Loader.accountsHolder.accountsData.Select(a => a.accountName));
        // Although Alice was active when saved, a later start activates DeepSeaUser, the first
        // saved profile, with its lesson 2 progress.
        Assert.Equal("DeepSeaUser", Text("Canvas/AccountsButton/Label"));
        Assert.Equal(new[] { 2 }, Loader.completed_lessons);
        Assert.Equal(Color.yellow, LessonColor(2));
    }

    [Fact]
    public void CreateAddsAnActiveSavedProfileAndRefreshesTheLessons()
    {
        StartMenu();
        // Lesson 1 shows yellow for DeepSeaUser; after Alice is created it shows white, so
        // creating a profile recolours the buttons for the new profile's empty progress.
        Run("call LessonsLoader LessonsLoader.SaveLessonState 1 false", "call Canvas/Lessons LessonsScreen.InitializeLessonBtns");
        Create("Alice");
        Assert.Equal("Alice", Text("Canvas/ActiveAccount"));
        Assert.Equal("Alice", Text("Canvas/AccountsButton/Label"));
        Assert.Equal(2, Rows);
        Assert.Contains("\"Alice\"", File("savedAccounts.json"));
        Assert.Equal("{\"completed_lessons\":[],\"big_win_lessons\":[]}", File("Alice.json"));
        Assert.Equal(Color.white, LessonColor(1));

        // Empty and whitespace-only names add no profile.
        Create("");
        Create("   ");
        Assert.Equal(2, Loader.accountsHolder.accountsData.Count);
    }

    [Fact]
    public void CreateWithAnExistingNameChangesNothing()
    {
        StartMenu();
        Create("Alice");
        // Lesson 3 is saved for Alice, the active profile, before row 0 makes DeepSeaUser active.
        Run("call LessonsLoader LessonsLoader.SaveLessonState 3 false", "click Canvas/AccountsList/Rows/0");
        string accounts = File("savedAccounts.json");
        Create("Alice");
        Assert.Equal("DeepSeaUser", Loader.activeAccount.accountName);
        Assert.Equal(2, Loader.accountsHolder.accountsData.Count);
        Assert.Equal(accounts, File("savedAccounts.json"));
        // The repeated create leaves Alice's file holding lesson 3 rather than resetting it.
        Assert.Equal("{\"completed_lessons\":[3],\"big_win_lessons\":[]}", File("Alice.json"));
    }

    [Fact]
    public void SelectingARowActivatesItsProfileAndTogglesTheList()
    {
        StartMenu();
        Run("call LessonsLoader LessonsLoader.SaveLessonState 5 true");
        Create("Alice");
        Run("click Canvas/AccountsList/Rows/0");
        Assert.Equal("DeepSeaUser", Text("Canvas/ActiveAccount"));
        // Lesson 5 was saved as a big win for DeepSeaUser before Alice existed, and it returns
        // when DeepSeaUser is selected again.
        Assert.Equal(new[] { 5 }, Loader.bigWin_lessons);
        Assert.Equal(Color.green, LessonColor(5));
        Assert.Equal(2, Rows);
        Assert.False(Shown("Canvas/AccountsList"));
    }

    [Fact]
    public void DeletingTheActiveProfileActivatesTheFirstLeftAndALaterStartSeedsAnEmptyList()
    {
        StartMenu();
        Create("Alice");
        // Row 1 is Alice, the active profile; deleting it makes DeepSeaUser active.
        Run("click Canvas/AccountsList/Rows/1/Delete");
        Assert.Equal("DeepSeaUser", Loader.activeAccount.accountName);
        Assert.DoesNotContain("Alice", File("savedAccounts.json"));
        Assert.Equal(1, Rows);

        Run("click Canvas/AccountsList/Rows/0/Delete");
        // Deleting the last profile saves an empty list, and the next start seeds DeepSeaUser
        // again.
        Assert.Equal("{\"accountsData\":[]}", File("savedAccounts.json"));
        StartMenu();
        Assert.Equal("DeepSeaUser", Text("Canvas/ActiveAccount"));
        Assert.Contains("\"DeepSeaUser\"", File("savedAccounts.json"));
        Assert.Equal(1, Rows);
    }

    [Fact]
    public void TheAccountsButtonTogglesTheList()
    {
        StartMenu();
        // The list is shown after start, so the first click hides it and the second shows it.
        Run("click Canvas/AccountsButton");
        Assert.False(Shown("Canvas/AccountsList"));
        Run("click Canvas/AccountsButton");
        Assert.True(Shown("Canvas/AccountsList"));
    }

    [Fact]
    public void QuitEndsTheHost()
    {
        StartMenu();
        Run("click Canvas/Quit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void LessonProgressUpgradesButNeverDowngradesOrRepeats()
    {
        StartMenu();
        // Repeating lesson 3 adds it once, and a later plain completion of lesson 4 leaves its big
        // win in place.
        Run("call LessonsLoader LessonsLoader.SaveLessonState 3 false", "call LessonsLoader LessonsLoader.SaveLessonState 3 false",
            "call LessonsLoader LessonsLoader.SaveLessonState 4 true", "call LessonsLoader LessonsLoader.SaveLessonState 4 false");
        Assert.Equal("{\"completed_lessons\":[3],\"big_win_lessons\":[4]}", File("DeepSeaUser.json"));
        // A big win on lesson 3 moves it from completed to big wins, added after 4.
        Run("call LessonsLoader LessonsLoader.SaveLessonState 3 true", "call LessonsLoader LessonsLoader.SaveLessonState 3 true");
        Assert.Equal("{\"completed_lessons\":[],\"big_win_lessons\":[4,3]}", File("DeepSeaUser.json"));

        // Big wins on lessons 1 to 13 are not enough; lesson 14 is needed too.
        for (int lesson = 1; lesson <= 13; lesson++)
            Loader.SaveLessonState(lesson, true);
        Assert.False(Loader.AllLessonsCompletedBigWins());
        Loader.SaveLessonState(14, true);
        Assert.True(Loader.AllLessonsCompletedBigWins());
    }

    [Fact]
    public void LessonButtonsShowProgressAndOpenTheBoard()
    {
        StartMenu();
        Loader.SaveLessonState(1, false);
        Loader.SaveLessonState(2, true);
        Run("call Canvas/Lessons LessonsScreen.InitializeLessonBtns");
        Assert.Equal(new[] { Color.yellow, Color.green, Color.white }, new[] { LessonColor(1), LessonColor(2), LessonColor(3) });
        // Clicking the sixth lesson selects lesson 6, shows the board and hides the menu canvas.
        Run("click Canvas/Lessons/Lesson6");
        Assert.Equal(6, Game.Manager.GetSelectedLesson());
        Assert.True(Shown("Board"));
        Assert.False(Shown("Canvas"));
    }
}
