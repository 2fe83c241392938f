/*
 * Keeps both players' chip piles, starting at 1000 each, along with the UI that shows them.
 * betConfirmed, opponentBetConfirmed and blindBets subtract bets from the piles, and winOrLoss
 * pays out the pot using GameController's win and splitPot flags. Each frame, Update syncs the
 * opponent bet and the pot from GameController, clamps the piles at zero and refreshes the labels
 * and the slider. It loads "Loss Menu" when a pile reaches zero while betMade is false, and
 * betMade is cleared only by winOrLoss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreKeeping1 : MonoBehaviour {

    public GameObject GameController;
    public OpponentAgent opponentAgent;

    public int iPlayerMoneyPile, iOpponentMoneyPile;

    int iOpponentBet;

    public Text tPlayerMoneyPile, tOpponentMoneyPile, tBetTotal, tPlayerBet;
    public Text CheckOrCallText;

    public int iBetTotal, iPlayerBet, iPreTurnMoneyPile, iPostTurnMoneyPile;
    public bool bOpponentProfit;

    public Button betConfirm;
    public Text betButtonText;
    public Slider betSlider;

    private bool betMade;

    private bool splitPot;
    public bool win;
    public bool allIn;
    void Start()
    {
        //Initial parameters
        betMade = false;
        iPlayerMoneyPile = 1000;
        iOpponentMoneyPile = 1000;
        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().minValue = 1;
        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().maxValue = iPlayerMoneyPile;
        GameObject.Find("GameController").GetComponentInChildren<GameController>().Blinds();
        win = false;
        splitPot = false;
        allIn = false;
    }

    // Update is called once per frame
    void Update()
    {
        // This is copied from GameController every frame, so the amount that betConfirmed uses for
        // a call is GameController's current opponent bet.
        iOpponentBet = GameObject.Find("GameController").GetComponentInChildren<GameController>().iOpponentBet;
        tOpponentMoneyPile.text = iOpponentMoneyPile.ToString();
        //Check for negatives
        if (iOpponentMoneyPile < 0)
        {
            iOpponentMoneyPile = 0;
        }
        if (iPlayerMoneyPile < 0)
        {
            iPlayerMoneyPile = 0;
        }
        //Update money piles

        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().maxValue = iPlayerMoneyPile;
        tPlayerMoneyPile.text = iPlayerMoneyPile.ToString();
        tOpponentMoneyPile.text = iOpponentMoneyPile.ToString();

        tPlayerBet.text = GameObject.Find("BetSlider").GetComponentInChildren<Slider>().value.ToString();

        //End Game
        if (iPlayerMoneyPile <= 0 && !betMade)
        {
            // Only the branch where the player is out of chips ends the agent's episode before the
            // scene change.
            opponentAgent.EndEpisode();
            SceneManager.LoadScene("Loss Menu");
        }
        if ((iOpponentMoneyPile <= 0) && !betMade)
        {
            SceneManager.LoadScene("Loss Menu");
        }

        iBetTotal = GameObject.Find("GameController").GetComponentInChildren<GameController>().iBetTotal;
        GameObject.Find("CurrentTotalBet").GetComponentInChildren<Text>().text = iBetTotal.ToString();

        // The label reads "All In" when calling would take the whole pile or the slider is at its
        // maximum, and "Raise" otherwise.
        if (iOpponentBet >= iPlayerMoneyPile || iPlayerMoneyPile == GameObject.Find("BetSlider").GetComponentInChildren<Slider>().value)
        {
            GameObject.Find("BetButton").GetComponentInChildren<Text>().text = "All In";
        }
        else
        {
            GameObject.Find("BetButton").GetComponentInChildren<Text>().text = "Raise";
        }

        // A pot larger than either pile sets allIn. For example, a pot of 600 against an opponent
        // pile of 500 gives true.
        if (iBetTotal > iPlayerMoneyPile || iBetTotal > iOpponentMoneyPile)
        {
            allIn = true;
        }
        else
        {
            allIn = false;
        }
    }

    public void betConfirmed(bool raise)
    {
        // A raise takes the slider value, and a call matches the opponent bet capped at the
        // player's pile. For example, a bet of 300 against a pile of 200 takes 200.
        if (raise)
        {
            iPlayerBet = (int) betSlider.value;
        } else
        {
            if (iPlayerMoneyPile >= iOpponentBet)
            {
                iPlayerBet = iOpponentBet;
            } else
            {
                iPlayerBet = iPlayerMoneyPile;
            }
            
        }
        iPlayerMoneyPile -= iPlayerBet;
        // Only the pile changes here. iPlayerBet is zeroed straight away, and betMade holds off
        // the end-of-game check until winOrLoss runs.
        iPlayerBet = 0;
        betMade = true;
    }

    public void opponentBetConfirmed(int opponentBetGCValue)
    {
        iOpponentBet = opponentBetGCValue;
        iPreTurnMoneyPile = iOpponentMoneyPile;
        // Caps the opponent's bet at its pile so the pile cannot go below zero. For example, a bet
        // of 700 with 400 left deducts 400.
        if(iOpponentMoneyPile<iOpponentBet)
        {
            iOpponentBet = iOpponentMoneyPile;
        }
        iOpponentMoneyPile -= iOpponentBet;
        iOpponentBet = 0;
        betMade = true;
    }

    public void blindBets(string person)
    {
        // "Player" posts 50 for the player and 100 for the opponent, and any other string reverses
        // them. Starting from zero bets, "Player" leaves piles of 950 and 900.
        if(person=="Player")
        {
            iPlayerBet+=50;
            iOpponentBet+=100;
        } else
        {
            iOpponentBet += 50;
            iPlayerBet += 100;
        }
        iBetTotal += 150;
        iOpponentMoneyPile -= iOpponentBet;
        iPlayerMoneyPile -= iPlayerBet;
    }

    public void winOrLoss()
    {
        //Check win
        win = GameObject.Find("GameController").GetComponentInChildren<GameController>().win;
        splitPot = GameObject.Find("GameController").GetComponentInChildren<GameController>().splitPot;
        if (win)
        {
            if (splitPot)
            {
                // Split pots use integer division, so an odd total such as 151 gives 75 to each
                // side.
                iPlayerMoneyPile += (iBetTotal / 2);
                iOpponentMoneyPile += (iBetTotal / 2);
            } else
            {
                iPlayerMoneyPile += iBetTotal;
            }
            
        }
        else {
            iOpponentMoneyPile += iBetTotal;
        }
        iPostTurnMoneyPile = iOpponentMoneyPile;
        //reset variables
        bOpponentProfit = false;
        iPlayerBet = 0;
        iBetTotal = 0;
        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().minValue = 1;
        betMade = false;
        allIn = false;

}
}
