/*
 * Plays whole hands to showdown and checks the hand names and outcome text on screen. Each row
 * deals fixed cards through Table.StartHand, has both sides check or call four times, then reads
 * three text fields. The rows cover ranks from high card to four of a kind, plus ties and
 * equal-rank tiebreaks.
 */
using Xunit;

/// <summary>The showdown's rules, each played out as a whole hand of checks with the cards dealt in order.</summary>
public class HandRulesTests
{
    /// <summary>
    /// The exact outcome texts the VictoryText field shows after a showdown.
    /// </summary>
    const string Win = "YOU WIN THIS HAND", Lose = "Sorry-- you lose", Tie = "TIE - The Pot Has Been Split";

    /// <summary>
    /// Card codes give the rank from 234567890JQKA, where 0 is ten, and the suit from CDHS. In the
    /// last row, KH and AH each complete the board's four hearts, so Hiram's ace-high flush wins.
    /// </summary>
    [Theory]
    [InlineData("AH KD", "AS QD", "2C 7D 9H JS 4C", "High Card", "High Card", Win)]
    [InlineData("QH QD", "KH KD", "2C 7D 9H JS 4C", "Pair", "Pair", Lose)]
    [InlineData("9D 7H", "JD JH", "2C 7D 9H JS 4C", "Two Pair", "Three of a Kind", Lose)]
    [InlineData("8D 9H", "JD JH", "5C 6D 7H JS 2C", "Straight", "Three of a Kind", Win)]
    [InlineData("AH 5D", "QD 8H", "2C 3D 4H QS 9C", "Straight", "Pair", Win)]
    [InlineData("AH 4H", "9S 5D", "2H 6H 7D 8C KH", "Flush", "Straight", Win)]
    [InlineData("AH 7H", "9S 4D", "9H 9D 4H 2H JC", "Flush", "Full House", Lose)]
    [InlineData("8S 2D", "KD KH", "8C 8D 8H 3S 3C", "Four of a Kind", "Full House", Win)]
    [InlineData("2D 3H", "2S 3C", "5C 6D 7H 8S 9C", "Straight", "Straight", Tie)]
    [InlineData("AH 3D", "KH 6D", "QC QD 7H 4S 2C", "Pair", "Pair", Win)]
    [InlineData("2D KH", "AD 7H", "5C 5D 9H 9S 2C", "Two Pair", "Two Pair", Lose)]
    [InlineData("9D 5H", "9S 4C", "9C 9H 5C 5D 4S", "Full House", "Full House", Tie)]
    [InlineData("5H 9C", "AH 3C", "6H 7H 8D 2H KH", "Flush", "Flush", Lose)]
    [InlineData("AD KH", "AH 3C", "QH JH 0C 2H 5H", "Flush", "Flush", Lose)]
    public void ShowdownRanksTheHands(string player, string hiram, string board, string playerHand, string hiramHand, string outcome)
    {
        Table.StartHand(player, hiram, board);
        // Hiram is told 1, to check or call, on each of four rounds, and each round waits 2 s for
        // his reply.
        for (int street = 0; street < 4; street++) Table.CheckAndHiramWill(1);
        Assert.Equal("Current Hand is: " + playerHand, Table.Shown("CurrentHand"));
        Assert.Equal("Hiram's hand was a: " + hiramHand, Table.Shown("OpponentHandText"));
        Assert.Equal(outcome, Table.Shown("VictoryText"));
    }
}
