/*
 * Builds each of four scenes in code, drives the frame loop and prints every object that is active
 * in the hierarchy. Register fills the scene manager's table of builders. A LoadScene only takes
 * effect at the end of a frame, when the builder runs. Step and Wait run the frames, Click invokes
 * a button's listeners at once, and Screen asks Describe for one line per active object in
 * creation order. Each builder relies on its order of construction: behaviours wake as they are
 * added and start, in the order added, on the next frame.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game: builds each scene's objects and sets the fields and click lists
/// that its Inspector would, runs frames, clicks buttons and prints the screen.
/// </summary>
public static class Game
{
    /// <summary>
    /// The keys must match the names given to LoadScene exactly, since the swap indexes the table
    /// and an unregistered name throws KeyNotFoundException. Registering again overwrites, and
    /// Register must run before the first frame that follows a LoadScene.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Main Menu"] = MainMenu;
        SceneManager.scenes["MainGame"] = MainGame;
        SceneManager.scenes["Loss Menu"] = LossMenu;
        SceneManager.scenes["TMP Examples"] = TmpExamples;
    }

    /// <summary>Runs frames; a frame that swaps scenes is followed by one more, so the new scene has started.</summary>
    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            // The scene name is taken before the frame because SwapIfLoaded runs the new builder
            // at the end of that frame. Only the extra frame runs Start on the new objects. A
            // scene loaded during the extra frame gets no further frame in this iteration; Step(2)
            // with one swap in its first frame runs three frames.
            string scene = SceneManager.activeScene;
            Engine.Frame();
            if (scene != SceneManager.activeScene) Engine.Frame();
        }
    }

    /// <summary>
    /// At 1/32 s a frame, wait 2 gives 64 frames and wait 0.1 rounds 3.2 to 3. Zero, negative or
    /// tiny waits still run one frame, so every command advances the game.
    /// </summary>
    public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)));

    /// <summary>Clicks an active, interactable button; else says why not.</summary>
    public static string Click(string name)
    {
        // Find returns the first active object of that name in creation order, so a button inside
        // a hidden panel reads as not on screen. The null-conditional covers a name with no object
        // or an object with no Button.
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null) return "No button " + name + " on screen.";
        // A disabled button returns its message without running any listener.
        if (!button.interactable) return name + " is disabled.";
        // Listeners run now, in the order they were added and before any frame, so effects of
        // Update or Start show only after the caller steps. Null means nothing to report.
        button.onClick.Invoke();
        return null;
    }

    public static string Screen()
    {
        // Objects with an inactive ancestor are skipped, as are those that Describe returns null
        // for.
        var shown = GameObject.all.Where(o => o.activeInHierarchy).Select(Describe).Where(line => line != null);
        // An empty scene prints only its header line, for example "== Loss Menu ==".
        return "== " + SceneManager.activeScene + " ==\n" + string.Concat(shown.Select(line => line + "\n"));
    }

    /// <summary>
    /// The first matching check wins, so an object with a Button always prints in brackets whatever
    /// else it holds.
    /// </summary>
    static string Describe(GameObject shown)
    {
        string name = shown.name + ": ";
        if (shown.GetComponent<Button>() is Button button)
        {
            // The label is found through the button's child Text that MakeButton makes, giving
            // "[Fold: Fold]". With no label the null concatenates as empty. Highlighted needs
            // normalColor equal to yellow in all four channels.
            return "[" + shown.name + ": " + button.GetComponentInChildren<Text>()?.text + "]" + (button.interactable ? "" : " (disabled)")
                + (button.colors.normalColor == Color.yellow ? " (highlighted)" : "");
        }
        // Button labels are skipped because the bracket line already shows them, and empty texts
        // are skipped too. The card stacks carry a Text, so they print as, for example,
        // "PlayerCards: 2C 3D" once DrawDeck has updated.
        if (shown.GetComponent<Text>() is Text text && text.text != "" && shown.transform.parent?.GetComponent<Button>() == null) return name + text.text;
        if (shown.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI tmpText) return name + tmpText.text;
        if (shown.GetComponent<InputField>() is InputField field) return name + field.text;
        // A fresh slider prints "BetSlider: 0 (0 to 1)".
        if (shown.GetComponent<Slider>() is Slider slider) return name + slider.value + " (" + slider.minValue + " to " + slider.maxValue + ")";
        if (shown.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) return name + "option " + dropdown.value;
        if (shown.GetComponent<AudioSource>() is AudioSource music) return name + (music.mute ? "muted" : "playing");
        // Vector3 is a record struct, so its ToString gives "Vector3 { x = 0, y = 90, z = 0 }".
        if (shown.GetComponent<SimpleRotate>() != null) return name + "turned to " + shown.transform.eulerAngles;
        // Bare containers such as OutcomeTextBorder print nothing; only their child labels do.
        return null;
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var made = new GameObject(name);
        // The Transform parent setter adds the child to the parent's list, which activeInHierarchy
        // and GetComponentInChildren follow.
        if (parent != null) made.transform.parent = parent.transform;
        return made;
    }

    static Text Label(string name, string text = "", GameObject parent = null)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>A button with its label as a child Text, and its click list in order.</summary>
    static Button MakeButton(string name, string label, GameObject parent = null, params Action[] clicks)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        // The label is the button's child, named after it plus "Text", so a "Fold" button gets
        // "FoldText".
        Label(name + "Text", label, button.gameObject);
        // Listeners are appended in argument order, so CheckOrCall runs betConfirmed(false) before
        // controller.CheckOrCall.
        foreach (Action click in clicks) button.onClick.AddListener(click);
        return button;
    }

    /// <summary>Made inactive, so that its fields are set before Awake, as Unity's serializer does.</summary>
    static CardCode Cards(string name, bool faceUp, bool isGameDeck = false)
    {
        GameObject stack = Make(name);
        // AddComponent on an active object calls Awake at once, so the stack stays inactive until
        // isGameDeck is set. SetActive(true) then wakes CardCode, which shuffles only the deck.
        stack.SetActive(false);
        // The Text comes first because DrawDeck's Update writes the stack's cards into it.
        stack.AddComponent<Text>();
        CardCode cards = stack.AddComponent<CardCode>();
        cards.isGameDeck = isGameDeck;
        stack.AddComponent<DrawDeck>().faceUp = faceUp;
        stack.SetActive(true);
        return cards;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's serializer does.</summary>
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void MainMenu()
    {
        // Any Awake on MainMenuButtons has already run before these fields are set; Start, on the
        // first frame, sees them.
        MainMenuButtons menu = Make("MainMenuButtons").AddComponent<MainMenuButtons>();
        menu.PlayAgainBut = MakeButton("Play", "Play");
        menu.ExitGameBut = MakeButton("Exit", "Exit");
    }

    static void LossMenu()
    {
        Make("PlayAgain").AddComponent<PlayAgain>().PlayAgainBut = MakeButton("Play Again", "Play Again");
        Make("MainMenuButton").AddComponent<MainMenuButton>().MainMenuBut = MakeButton("Main Menu", "Main Menu");
    }

    // Made in this order: ScoreKeeping1.Start posts the blinds after GameController.Start has dealt.
    static void MainGame()
    {
        GameController controller = Make("GameController").AddComponent<GameController>();
        ScoreKeeping1 scoreKeeper = Make("ScoreKeeping").AddComponent<ScoreKeeping1>();
        OpponentAgent hiram = Make("Hiram").AddComponent<OpponentAgent>();
        hiram.GameController = controller.gameObject;
        hiram.ScoreKeeping = scoreKeeper.gameObject;
        // Random picks fall in 0..2 for the first branch and 0..10 for the second.
        hiram.branchSizes = new[] { 3, 11 };
        controller.player = Cards("PlayerCards", true);
        controller.dealer = Cards("HiramCards", false);
        controller.communityCards = Cards("CommunityCards", true);
        controller.deck = Cards("Deck", false, true);
        // Until game code sets them, the slider's bounds are 0 and 1, so a larger value is clamped
        // to 1.
        Slider betSlider = Make("BetSlider").AddComponent<Slider>();
        Text pot = Label("CurrentTotalBet");

        Button checkOrCall = MakeButton("CheckOrCall", "Check", null, () => scoreKeeper.betConfirmed(false), controller.CheckOrCall);
        Button raise = MakeButton("BetButton", "Raise", null, () => scoreKeeper.betConfirmed(true), controller.Raise);
        Button fold = MakeButton("Fold", "Fold", null, controller.Fold);
        // Play Again settles the scores through winOrLoss before the controller's PlayAgain runs.
        Button playAgain = MakeButton("PlayAgain", "Play Again", null, scoreKeeper.winOrLoss, controller.PlayAgain);
        Button help = MakeButton("Help", "Help");
        Button rankings = MakeButton("Rankings", "Rankings");
        Button mainMenu = MakeButton("MainMenu", "Main Menu");
        Button mute = MakeButton("Mute", "Mute");

        Text playerPile = Label("PlayerPile"), hiramPile = Label("HiramPile"), playerBet = Label("PlayerBet");
        Text currentHand = Label("CurrentHand");
        GameObject outcome = Make("OutcomeTextBorder"), opponentOutcome = Make("OpponentOutcomeTextBorder");
        GameObject action = Make("ActionTextBorder"), stage = Make("StageTextBorder");
        // Each label is a child of its border object, so hiding the border hides the label.
        Text victory = Label("VictoryText", "", outcome), opponentHand = Label("OpponentHandText", "", opponentOutcome);
        Text actionText = Label("ActionText", "", action);
        Label("StageText", "", stage);

        GameObject instructions = Make("InstructionsPopUp");
        Text instructionsTitle = Label("InstructionsTitle", "Instructions", instructions);
        Text instructionsText = Label("InstructionsText", "", instructions), tips = Label("TipsText", "", instructions);
        Button closeInstructions = MakeButton("CloseInstructions", "Close", instructions);
        // The panels are hidden after their children are made, so Find and Screen skip them until
        // something activates them.
        instructions.SetActive(false);
        GameObject rankingsPanel = Make("RankingsPanel");
        Button closeRankings = MakeButton("CloseRankings", "Close", rankingsPanel);
        rankingsPanel.SetActive(false);

        GameObject musicPlayer = Make("Music");
        // The AudioSource is added before MusicControl so that it already exists when MusicControl
        // wakes.
        musicPlayer.AddComponent<AudioSource>();
        MusicControl music = musicPlayer.AddComponent<MusicControl>();
        music.muteOrNot = mute;
        music.playlist = new AudioClip[0];
        mute.onClick.AddListener(music.muteToggle);

        TutorialButton tutorial = Make("TutorialButton").AddComponent<TutorialButton>();
        tutorial.InstructionsButton = help;
        tutorial.RankingsButton = rankings;
        tutorial.CloseBut = closeInstructions;
        tutorial.CloseBut2 = closeRankings;
        tutorial.InstructionsPanel = instructions;
        tutorial.RankingsPanel = rankingsPanel;
        Make("MainMenuButton").AddComponent<MainMenuButton>().MainMenuBut = mainMenu;

        controller.ScoreKeeping = scoreKeeper.gameObject;
        controller.ScoreKeeper = scoreKeeper;
        controller.opponentAgent = hiram;
        // Both fields hold the same button.
        controller.hitButton = controller.CheckOrCallButton = checkOrCall;
        controller.foldButton = fold;
        controller.playAgainButton = playAgain;
        controller.raiseButton = raise;
        controller.helpButton = help;
        controller.winnerText = victory;
        controller.actionText = actionText;
        controller.currentHandText = currentHand;
        controller.opponentHandText = opponentHand;
        // The controller and the score keeper share one caption Text, the CheckOrCall button's
        // label.
        controller.CheckOrCallText = scoreKeeper.CheckOrCallText = checkOrCall.GetComponentInChildren<Text>();
        controller.instructionsText = instructionsText;
        controller.instructionsTextTitle = instructionsTitle;
        controller.tipsText = tips;
        controller.OutcomeTextBorder = outcome;
        controller.OpponentOutcomeTextBorder = opponentOutcome;
        controller.ActionTextBorder = action;
        controller.StageTextBorder = stage;
        controller.InstructionsPopUp = instructions;

        scoreKeeper.GameController = controller.gameObject;
        scoreKeeper.opponentAgent = hiram;
        scoreKeeper.tPlayerMoneyPile = playerPile;
        scoreKeeper.tOpponentMoneyPile = hiramPile;
        scoreKeeper.tBetTotal = pot;
        scoreKeeper.tPlayerBet = playerBet;
        scoreKeeper.betConfirm = raise;
        scoreKeeper.betButtonText = raise.GetComponentInChildren<Text>();
        scoreKeeper.betSlider = betSlider;
    }

    static void TmpExamples()
    {
        DropdownSample sample = Make("DropdownSample").AddComponent<DropdownSample>();
        // Serialize writes private fields by reflection, so a misspelled field name makes GetField
        // return null and SetValue throw.
        Serialize(sample, "text", Make("Selection").AddComponent<TextMeshProUGUI>());
        Serialize(sample, "dropdownWithoutPlaceholder", Make("Dropdown").AddComponent<TMP_Dropdown>());
        TMP_Dropdown withPlaceholder = Make("DropdownWithPlaceholder").AddComponent<TMP_Dropdown>();
        withPlaceholder.value = -1;
        Serialize(sample, "dropdownWithPlaceholder", withPlaceholder);
        MakeButton("Submit", "Submit", null, sample.OnButtonClick);
        Make("Rotator").AddComponent<SimpleRotate>().speed = new Vector3(0, 90, 0);
        // Each field's typed text goes through its validator one character at a time.
        Make("Digits").AddComponent<InputField>().validator = new TMP_DigitValidator();
        Make("Phone").AddComponent<InputField>().validator = new TMP_PhoneNumberValidator();
    }
}

/// <summary>
/// What the example keeps of a TextMeshPro input field: its text and caret, and the validator that
/// each typed character is passed to, as the input field does.
/// </summary>
public class InputField : Component
{
    public TMP_InputValidator validator;
    public string text = "";
    int caret;

    public void Type(string typed)
    {
        // Each character goes to the validator, which edits the text and the caret in place. The
        // caret starts at 0, and a field with no validator throws.
        foreach (char ch in typed) validator.Validate(ref text, ref caret, ch);
    }
}
