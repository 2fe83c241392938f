/*
 * Checks the MainGame scene hand by hand through the Table helpers and the on-screen text. Each
 * test starts a hand, queues Hiram's actions and clicks buttons, then reads piles, pot and labels
 * as numbers or strings. Blinds of 50 and 100 come out of 1000 on each side. Because the engine's
 * state is static, these tests depend on xUnit running the tests of one class one at a time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    [Fact]
    public void DealGivesTwoCardsEachAndPostsTheBlinds()
    {
        Table.StartHand();
        // Each card is a value character (0 for ten) followed by a suit letter.
        Assert.Matches("^[2-90JQKA][CDHS] [2-90JQKA][CDHS]$", Table.Shown("PlayerCards"));
        Assert.Equal("## ##", Table.Shown("HiramCards"));
        // small is 950 and big is 900. The test reads turn as true when the player posted the
        // small blind.
        int small = 1000 - 50, big = 1000 - 100;
        Assert.Equal(Table.Controller.turn ? small : big, Table.Number("PlayerPile"));
        Assert.Equal(Table.Controller.turn ? big : small, Table.Number("HiramPile"));
        // The pot is 50 plus 100.
        Assert.Equal(150, Table.Number("CurrentTotalBet"));
        Assert.StartsWith("Current Hand is: ", Table.Shown("CurrentHand"));
        Assert.NotEqual("Current Hand is: ", Table.Shown("CurrentHand"));
        Assert.Equal("The Pre-Flop", Table.Shown("StageText"));
    }

    [Fact]
    public void ChecksDealFlopTurnAndRiverThenTheShowdown()
    {
        Table.StartHand();
        string[] stages = { "The Flop", "The Turn", "The River" };
        for (int street = 0; street < 3; street++)
        {
            Table.CheckAndHiramWill(1);
            Assert.Equal("Hiram has chosen to Check", Table.Shown("ActionText"));
            // Street 0 expects 3 cards on the flop, and streets 1 and 2 expect 4 and 5.
            Assert.Equal(street + 3, Table.Shown("CommunityCards").Split(' ').Length);
            Assert.Equal(stages[street], Table.Shown("StageText"));
        }
        // A fourth round of checks after the river reaches the showdown.
        Table.CheckAndHiramWill(1);
        Assert.Contains(Table.Shown("VictoryText"), new[] { "YOU WIN THIS HAND", "Sorry-- you lose", "TIE - The Pot Has Been Split" });
        Assert.StartsWith("Hiram's hand was a: ", Table.Shown("OpponentHandText"));
        Assert.Equal("The Showdown", Table.Shown("StageText"));
        Assert.Contains("[PlayAgain: Play Again]\n", Game.Screen());
    }

    [Fact]
    public void RaiseMovesTheSliderAmountFromThePileIntoThePot()
    {
        Table.StartHand();
        int pile = Table.Number("PlayerPile");
        GameObject.Find("BetSlider").GetComponent<Slider>().value = pile;
        // The step lets the button caption follow the slider value in a frame.
        Game.Step();
        Assert.Equal("All In", Table.Shown("BetButton"));
        GameObject.Find("BetSlider").GetComponent<Slider>().value = 300;
        Game.Step();
        Assert.Equal("Raise", Table.Shown("BetButton"));
        Table.Click("BetButton");
        Assert.Equal(pile - 300, Table.Number("PlayerPile"));
        // The pot is 150 plus the 300 raise.
        Assert.Equal(450, Table.Number("CurrentTotalBet"));
    }

    [Fact]
    public void FoldLosesThePotToHiram()
    {
        Table.StartHand();
        int hiramPile = Table.Number("HiramPile");
        bool playerWasSmallBlind = Table.Controller.turn;
        Table.Click("Fold");
        Assert.Equal("You folded.", Table.Shown("VictoryText"));
        Table.Click("PlayAgain");
        // Hiram takes the pot of 150, then posts the blind that the player posted last hand.
        Assert.Equal(hiramPile + 150 - (playerWasSmallBlind ? 50 : 100), Table.Number("HiramPile"));
    }

    [Fact]
    public void HiramRaisesByTenthsOfHisPileAndThePlayerCallsToTheTurn()
    {
        Table.StartHand();
        Table.CheckAndHiramWill(1);
        int hiramPile = Table.Number("HiramPile"), playerPile = Table.Number("PlayerPile");
        // The first branch is 0 and the second is 3.
        Table.CheckAndHiramWill(0, 3);
        // Integer division drops the remainder, so a pile of 950 or 900 both give a raise of 270.
        int raise = hiramPile / 100 * 30;
        Assert.Equal("Hiram has chosen to Raise by $" + raise, Table.Shown("ActionText"));
        Assert.Equal("Call", Table.Shown("CheckOrCall"));
        Assert.Equal(hiramPile - raise, Table.Number("HiramPile"));
        Table.Click("CheckOrCall");
        Assert.Equal(playerPile - raise, Table.Number("PlayerPile"));
        // With a raise of 270 the pot is 150 plus 540, or 690.
        Assert.Equal(150 + 2 * raise, Table.Number("CurrentTotalBet"));
        Assert.Equal(4, Table.Shown("CommunityCards").Split(' ').Length);
        Assert.Equal("The Turn", Table.Shown("StageText"));
    }

    [Fact]
    public void HiramCallsTheRaise()
    {
        Table.StartHand();
        int hiramPile = Table.Number("HiramPile");
        Table.HiramWill(1);
        GameObject.Find("BetSlider").GetComponent<Slider>().value = 200;
        Table.Click("BetButton");
        // The wait runs 64 frames, enough for Hiram's queued decision to be answered.
        Game.Wait(2);
        Assert.Equal("Hiram has chosen to Call", Table.Shown("ActionText"));
        Assert.Equal(hiramPile - 200, Table.Number("HiramPile"));
        // The pot is 150 plus the player's 200 and Hiram's 200.
        Assert.Equal(550, Table.Number("CurrentTotalBet"));
        Assert.Equal(3, Table.Shown("CommunityCards").Split(' ').Length);
    }

    [Fact]
    public void HiramFoldsAndThePlayerTakesThePot()
    {
        Table.StartHand();
        int playerPile = Table.Number("PlayerPile");
        bool playerWasSmallBlind = Table.Controller.turn;
        Table.CheckAndHiramWill(2);
        Assert.Equal("Hiram folded. You win this hand.", Table.Shown("VictoryText"));
        Assert.Contains("[CheckOrCall: Check] (disabled)", Game.Screen());
        Table.Click("PlayAgain");
        // For example, a player on the small blind at 950 gains 150 and posts 100, ending at 1000.
        Assert.Equal(playerPile + 150 - (playerWasSmallBlind ? 100 : 50), Table.Number("PlayerPile"));
    }

    [Fact]
    public void PlayAgainSplitsATiedPotAndSwapsTheBlinds()
    {
        // The cards go to the player, then Hiram, then the board. Both sides play the 5-to-9
        // straight on the board, so the pot is split.
        Table.StartHand("2D 3H", "2S 3C", "5C 6D 7H 8S 9C");
        for (int street = 0; street < 4; street++) Table.CheckAndHiramWill(1);
        Assert.Equal("TIE - The Pot Has Been Split", Table.Shown("VictoryText"));
        Table.Click("PlayAgain");
        // Each side had posted 50 or 100 and gets 75 back; now it posts the other blind.
        Assert.Equal(925, Table.Number("PlayerPile"));
        Assert.Equal(925, Table.Number("HiramPile"));
        Assert.Equal(150, Table.Number("CurrentTotalBet"));
        Assert.Equal("## ##", Table.Shown("HiramCards"));
        Assert.Equal("", Table.Shown("CommunityCards"));
    }

    [Fact]
    public void AllInDealsTheRestOfTheBoardAtOnceAndABrokeSideEndsTheGame()
    {
        Table.StartHand("AH AD", "7C 2D", "KS 9H 4C JD 3S");
        Table.HiramWill(1);
        GameObject.Find("BetSlider").GetComponent<Slider>().value = Table.Number("PlayerPile");
        Table.Click("BetButton");
        Game.Wait(2);
        Assert.Equal("KS 9H 4C JD 3S", Table.Shown("CommunityCards"));
        Assert.Equal("YOU WIN THIS HAND", Table.Shown("VictoryText"));
        Table.Click("PlayAgain");
        // The Loss Menu loads after the player's win, once Hiram's pile is gone.
        Assert.Equal("Loss Menu", SceneManager.activeScene);
    }

    [Fact]
    public void HelpAndRankingsPanelsOpenAndCloseAndTheInstructionsFollowTheStage()
    {
        Table.StartHand();
        Table.Click("Help");
        Assert.StartsWith("PRE-FLOP", Table.Shown("InstructionsText"));
        Table.Click("CloseInstructions");
        // Find skips inactive objects, so null shows that the panel was hidden.
        Assert.Null(GameObject.Find("InstructionsText"));
        Table.Click("Rankings");
        Table.Click("CloseRankings");
        Assert.Null(GameObject.Find("CloseRankings"));
        Table.CheckAndHiramWill(1);
        Table.Click("Help");
        Assert.StartsWith("THE FLOP", Table.Shown("InstructionsText"));
    }

    [Fact]
    public void MuteButtonAndKey3ToggleTheMusic()
    {
        Table.StartHand();
        AudioSource music = GameObject.Find("Music").GetComponent<AudioSource>();
        Table.Click("Mute");
        Assert.True(music.mute);
        Input.PressKey(KeyCode.Alpha3);
        // The pressed key is down for this frame only and is cleared at its end.
        Game.Step();
        Assert.False(music.mute);
    }
}
