/*
 * Plays heads-up poker hands between the player and an opponent, each holding two private cards
 * and sharing up to five more. StartGame deals the private cards, and the public CheckOrCall,
 * Raise and Fold carry the player's actions, handing the turn to opponentAgent through
 * RequestDecision; OpponentAITurn applies a move the opponent has chosen. The flags bPlayerBetTurn
 * and bOpponentBetTurn are shared by both sides: once both are true a betting round closes, and
 * the flop, turn, river or showdown follows. After every deal HandEvaluation turns each card list
 * into a six-int score, which WhoWins compares and updateCurrentHand names on screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    private int dealersFirstCard = -1;
    public CardCode player;
    public CardCode dealer;
    /// <summary>
    /// Source of every dealt card: each Pop result is pushed onto player, dealer or communityCards,
    /// and that holder's HandValue turns the returned value into the card code HandEvaluation
    /// parses.
    /// </summary>
    public CardCode deck;
    public CardCode communityCards;
    public GameObject ScoreKeeping;
    /// <summary>
    /// Read only for the opponent's money pile when sizing a raise in OpponentAITurn; every other
    /// ScoreKeeping1 access here looks the component up under the name ScoreKeeping instead.
    /// </summary>
    public ScoreKeeping1 ScoreKeeper;
    public OpponentAgent opponentAgent; //ML Agent change
    public Button hitButton;
    public Button foldButton;
    public Button playAgainButton;
    public Button CheckOrCallButton;
    public Button raiseButton;
    public Button helpButton;
    public Button tutorialButton;
    public Text winnerText;
    public Text actionText;
    public Text currentHandText;
    public Text opponentHandText;
    public Text CheckOrCallText;
    public Text instructionsText;
    public Text instructionsTextTitle;
    public Text tipsText;
    /// <summary>
    /// Card codes for the player's hand: the two private cards, then each shared card as it is
    /// dealt, so the count is 2, 5, 6 or 7 and shows how far the hand has got.
    /// </summary>
    public List<string> cardContent=new List<string>();
    /// <summary>
    /// The values returned by player.Push for the player's two private cards, kept beside their
    /// codes and cleared for each new hand.
    /// </summary>
    public List<int> cardContentToggle=new List<int>();
    /// <summary>
    /// Same as cardContent for the opponent; shared cards are appended to both lists together, so
    /// the two counts stay equal and either one can mark the stage.
    /// </summary>
    private List<string> opponentCardContent=new List<string>();
    /// <summary>
    /// Latest HandEvaluation score: index 0 is the rank from 1 to 10, indexes 1 to 5 are
    /// tie-breakers, rebuilt after every deal.
    /// </summary>
    private List<int> playerHandValue=new List<int>();
    public List<int> opponentHandValue=new List<int>();
    public GameObject OutcomeTextBorder;
    public GameObject OpponentOutcomeTextBorder;
    public GameObject ActionTextBorder;
    public GameObject StageTextBorder;
    public GameObject InstructionsPopUp;
    /// <summary>
    /// Set true on a player win, a split pot or an opponent fold, and reset to false by PlayAgain
    /// and Fold.
    /// </summary>
    public bool win=false;
    public int iHighestBet=0;
    /// <summary>
    /// Running pot for this controller: Blinds adds 150, and player and opponent bets add their
    /// amounts. CheckOrCall first overwrites it with ScoreKeeping1's own total, and feedback reads
    /// it to choose a tip.
    /// </summary>
    public int iBetTotal=0;
    /// <summary>
    /// Amount the player has put in during the current exchange; the opponent must match it to
    /// call, and CheckOrCall and PlayAgain zero it.
    /// </summary>
    private int iPlayerBet = 0;
    /// <summary>
    /// Amount the player must match after an opponent raise: the call plus the raise.
    /// </summary>
    public int iOpponentBet = 0;
    /// <summary>
    /// True once the player has acted in the current betting round; when bOpponentBetTurn is also
    /// true, the round is closed. dealFlop and dealRiver clear both flags, and an opponent raise
    /// clears this one so the player must answer.
    /// </summary>
    public bool bPlayerBetTurn=false;
    public bool bOpponentBetTurn=false;
    /// <summary>
    /// True until the first Blinds call, which then picks the first small blind at random.
    /// </summary>
    public bool firstTime=false;
    /// <summary>
    /// Which side posts the small blind: true names Player in blindBets, and each later Blinds call
    /// flips it.
    /// </summary>
    public bool turn=false;
    /// <summary>
    /// 0 after a reset, 1 check or call, 2 raise, 3 fold.
    /// </summary>
    public int iPlayerChoice=0;
    public int gamesPlayed=0;
    /// <summary>
    /// 0 tie, 1 player, 2 opponent, as written by WhoWins.
    /// </summary>
    public int winner;
    /// <summary>
    /// The random move in OpponentTurn: 0 raise, 1 check or call, 2 fold.
    /// </summary>
    public int decisionNo=0;
    /// <summary>
    /// True after a tie at showdown, until PlayAgain clears it.
    /// </summary>
    public bool splitPot=false;

    /// <summary>
    /// Ends the player's part of a betting round. The pot is refreshed from ScoreKeeping1, the
    /// opponent's outstanding bet is added, and both exchange bets are zeroed. If the opponent has
    /// already acted, the round closes here and the game deals more cards or scores the showdown;
    /// otherwise the agent is asked to move.
    /// </summary>
    public void CheckOrCall() {
        iBetTotal = GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().iBetTotal;
        iPlayerChoice = 1;
        raiseButton.GetComponentInChildren<Text>().text = "Raise";
        iBetTotal += iOpponentBet;
        iOpponentBet = 0;
        iPlayerBet = 0;
        bPlayerBetTurn = true;
        if (bPlayerBetTurn && bOpponentBetTurn) { // revealing of more cards stuff
            // With a player all in, no more betting can happen, so every remaining shared card is
            // dealt now and the count check just below goes straight to the showdown.
            if (GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().allIn){
                allInShowdown();
            }
            // Seven cards means both private cards and all five shared ones, so the hand is
            // scored. Example: at 5 cards the last branch deals the turn (6), and the next closed
            // round deals the river (7).
            if (cardContent.Count >= 7) {
                winner = WhoWins();
                OutcomeTextBorder.SetActive(true);
                OpponentOutcomeTextBorder.SetActive(true);
                switch (winner) {
                    case 0:
                        winnerText.text = "TIE - The Pot Has Been Split";
                        win = true;
                        splitPot = true;
                        break;
                    case 1:
                        winnerText.text = "YOU WIN THIS HAND";
                        win = true;
                        break;
                    case 2:
                        winnerText.text = "Sorry-- you lose";
                        break;
                }

                // The winner code doubles as the feedback outcome, so a tie, win or loss gets its
                // own tip.
                feedback(winner);
                playAgainButton.interactable = true;
                CheckOrCallButton.interactable = false;
                foldButton.interactable = false;
                raiseButton.interactable = false;
            }
            else if (opponentCardContent.Count <= 2) { // 3+0 = 3-cardContent flop
                dealFlop();
                // Both scores are rebuilt from the full lists after each deal, so
                // updateCurrentHand and a later WhoWins see the new cards.
                playerHandValue = HandEvaluation(cardContent);
                opponentHandValue = HandEvaluation(opponentCardContent);
                updateCurrentHand();
            }
            else { // 5+2 dron
                dealRiver();
                playerHandValue = HandEvaluation(cardContent);
                opponentHandValue = HandEvaluation(opponentCardContent);
                updateCurrentHand();
                // The count after dealRiver tells which card it was, 6 for the turn and 7 for the
                // river, so the matching tutorial stage is shown.
                if (opponentCardContent.Count == 6) {StartCoroutine(tutorialStateChange(2));} //tutorial stuff
                if (opponentCardContent.Count == 7) {StartCoroutine(tutorialStateChange(3));}
            }
            CheckOrCallText.text = "Check"; //reset bet button (if turn advanced)
        }
        else {
            // The opponent has not acted this round yet, so the round stays open until the agent
            // answers.
            opponentAgent.RequestDecision();
        }

    }
 
    /// <summary>
    /// Takes the bet size from BetSlider, resets the slider to 1, and adds the bet to the pot.
    /// Clearing bOpponentBetTurn reopens the round, so the opponent must answer even if it had
    /// already checked; then the agent is asked to decide.
    /// </summary>
    public void Raise(){ //also gets bet value here
        iPlayerBet = (int)GameObject.Find("BetSlider").GetComponentInChildren<Slider>().value;
        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().value = 1;
        iPlayerChoice = 2;
        bPlayerBetTurn = true;
        bOpponentBetTurn = false;
        iBetTotal += iPlayerBet;
        CheckOrCallText.text = "Check"; //reset bet button (if turn advanced)
        raiseButton.GetComponentInChildren<Text>().text = "Raise"; //reset raise button (if turn advanced)
        opponentAgent.RequestDecision();
    } //like CheckOrCall - ESSENTIALLY! Set the opponents agent to do action here

    /// <summary>
    /// Ends the hand for the player at once: the hit, check/call, fold and raise buttons are
    /// disabled and Play Again is enabled. No opponent decision is requested.
    /// </summary>
    public void Fold(){
        hitButton.interactable = false;
        CheckOrCallButton.interactable = false;
        foldButton.interactable = false;
        raiseButton.interactable = false;
        playAgainButton.interactable = true;
        bPlayerBetTurn = true; 
        iPlayerChoice = 3;
        OutcomeTextBorder.SetActive(true);
        GameObject.Find("VictoryText").GetComponentInChildren<Text>().text = "You folded.";
        CheckOrCallText.text = "Check"; //reset bet button (if turn advanced)
        iPlayerBet = 0;
        win = false;
        // Outcome 3 is a player fold; its tip depends on playerHandValue[0], the score from the
        // latest deal.
        feedback(3);
        
    }
    
    /// <summary>
    /// Returns every card holder, list, flag and bet to its start-of-hand value, reshuffles the
    /// deck, and deals a new hand. The clears have to come before StartGame, because StartGame
    /// appends to the same lists and the stage checks elsewhere read their counts.
    /// </summary>
    public void PlayAgain(){
        playAgainButton.interactable = false;
        CheckOrCallButton.interactable = true;
        foldButton.interactable = true;
        raiseButton.interactable = true;
        opponentCardContent.Clear();
        cardContent.Clear();
        cardContentToggle.Clear();
        playerHandValue.Clear();
        opponentHandValue.Clear();
        communityCards.GetComponent<DrawDeck>().Clear();
        player.GetComponent<DrawDeck>().Clear();
        dealer.GetComponent<DrawDeck>().Clear();
        deck.GetComponent<DrawDeck>().Clear();
        deck.Shuffle();
        OutcomeTextBorder.SetActive(false);
        OpponentOutcomeTextBorder.SetActive(false);
        winnerText.text = ""; 
        win = false;
        splitPot = false;
        bPlayerBetTurn=false; //Set to false until after blind bets
        bOpponentBetTurn=false;
        CheckOrCallText.text = "Check"; //resets the check or call text in case someone bets turn 1
        iPlayerChoice = 0;
        iPlayerBet = 0;
        iOpponentBet = 0;
        GameObject.Find("BetSlider").GetComponentInChildren<Slider>().value = 1;
        hitButton.interactable = true;
        foldButton.interactable = true;
        raiseButton.interactable = true;
        dealersFirstCard = -1;
        StartGame();
    }
 
    /// <summary>
    /// Sets up the first hand. firstTime is set so that the first Blinds call picks the small blind
    /// at random.
    /// </summary>
    void Start(){
        playAgainButton.interactable = false;
        iOpponentBet = 0; //Just in case
        GameObject.Find("VictoryText").GetComponentInChildren<Text>().text = "";
        OutcomeTextBorder.SetActive(false);
        OpponentOutcomeTextBorder.SetActive(false);
        ActionTextBorder.SetActive(false);
        CheckOrCallText.text = "Check"; //resets the check or call text when game starts
        firstTime = true; //for tracking where first dealer decision was made
        StartGame();
    }
 
    void Update(){
        
    }
    /// <summary>
    /// Deals two cards to each side, alternating player then opponent, and scores both hands.
    /// Blinds are skipped on the very first hand because gamesPlayed is still 0 when checked.
    /// Example: Start deals with gamesPlayed 0, so no blinds, and it becomes 1; the next PlayAgain
    /// posts blinds and makes it 2.
    /// </summary>
    private void StartGame(){
        iBetTotal = 0;
        for (int i = 0; i < 2; i++){
            // The value Push returns is both what HandValue turns into a code and what
            // cardContentToggle keeps.
            var temp = player.Push(deck.Pop());
            cardContent.Add(player.HandValue(temp));
            cardContentToggle.Add(temp);

            // Dealing the opponent inside the same loop alternates the cards: player, opponent,
            // player, opponent.
            HitOpponent();
        }
        StartCoroutine(tutorialStateChange(0)); // tutorial stuff
        if (gamesPlayed > 0){
            Blinds(); //Gives a period of time for the player to assimilate their cards before blinds
        }
        gamesPlayed += 1;

        playerHandValue = HandEvaluation(cardContent);
        opponentHandValue = HandEvaluation(opponentCardContent);
        updateCurrentHand();
    }
    /// <summary>
    /// Deals one card from deck to dealer and records its code for the opponent; unlike the
    /// player's cards, the pushed value itself is not kept.
    /// </summary>
    private void HitOpponent(){
        var cardIndex = deck.Pop();
        var temp = dealer.Push(cardIndex);
        opponentCardContent.Add(dealer.HandValue(temp));
    }
 
    /// <summary>
    /// Deals three shared cards, appends each code to both hands, and reopens betting.
    /// </summary>
    private void dealFlop(){
        for (int i = 0; i < 3; i++){
            var temp = communityCards.Push(deck.Pop());
            cardContent.Add(communityCards.HandValue(temp));
            opponentCardContent.Add(communityCards.HandValue(temp));
        }
        // Clearing both flags starts a fresh round; if the opponent's flag stayed true, the
        // player's next check would close the round and deal again at once.
        bPlayerBetTurn = false;
        bOpponentBetTurn = false; //resets the betting turns
        StartCoroutine(tutorialStateChange(1)); // tutorial stuff
    }
 
    /// <summary>
    /// Deals one shared card to both hands, used for both the turn and the river, and reopens
    /// betting the same way dealFlop does.
    /// </summary>
    private void dealRiver(){
        var temp = communityCards.Push(deck.Pop());

        cardContent.Add(communityCards.HandValue(temp));
        opponentCardContent.Add(communityCards.HandValue(temp));
        bPlayerBetTurn = false;
        bOpponentBetTurn = false;


    }

    /// <summary>
    /// Picks the opponent's move at random after a two-second pause with the player's buttons off.
    /// A raise is the player's bet plus 100. After the choice, the handling follows the shape of
    /// OpponentAITurn, but the showdown closes the agent's episode with EndEpisode instead of
    /// showing a tip.
    /// </summary>
    private IEnumerator OpponentTurn(){
        CheckOrCallButton.interactable = false;
        foldButton.interactable = false;
        raiseButton.interactable = false;
        yield return new WaitForSeconds(2);
        string decisionString="";

            // Random.Range with int bounds excludes the upper one, so decisionNo is 0, 1 or 2.
            decisionNo = UnityEngine.Random.Range(0, 3);
            switch (decisionNo){
                case 0: //ML Agent change - moved two following lines from raise case to within Opponent AI Turn
                    // Example: with the player's bet at 200, 300 goes into the pot and
                    // iOpponentBet grows by 300, covering the call plus 100.
                    iBetTotal = iBetTotal + iPlayerBet + 100;
                    iOpponentBet = iOpponentBet + iPlayerBet + 100;
                    raiseButton.GetComponentInChildren<Text>().text = "Call & Raise";
                    GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().opponentBetConfirmed(iOpponentBet);
                    decisionString = "Raise";
                break;
                case 1:
                    iBetTotal += iPlayerBet;
                    if (iPlayerBet > 0){
                        decisionString = "Call";
                    }
                    else {
                        decisionString = "Check";
                    }
                    GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().opponentBetConfirmed(iPlayerBet);
                    iOpponentBet = 0;
                break;
                case 2:
                    decisionString = "Fold";
                break;
            }
        // The notification coroutine writes its text before its first wait, so a raise shows
        // iOpponentBet as set just above.
        StartCoroutine(actionNotification(decisionString));
        // Raise hands the round back to the player, Call or Check closes it if the player has
        // acted, and Fold gives the hand to the player.
        switch (decisionString){
            case "Raise":
                CheckOrCallButton.interactable = true;
                foldButton.interactable = true;
                raiseButton.interactable = true;
                bPlayerBetTurn = false;
                bOpponentBetTurn = true;
                CheckOrCallText.text = "Call";
            break;
            case "Call":
            case "Check":
                CheckOrCallButton.interactable = true;
                foldButton.interactable = true;
                raiseButton.interactable = true;
                bOpponentBetTurn = true;
                if (bPlayerBetTurn && bOpponentBetTurn) { // revealing of more cards stuff
                    if (GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().allIn) {
                        allInShowdown();
                    }
                    if (opponentCardContent.Count >= 7) {
                        winner = WhoWins();
                        OutcomeTextBorder.SetActive(true);
                        OpponentOutcomeTextBorder.SetActive(true);
                        switch (winner) {
                            case 0:
                                winnerText.text = "TIE - The Pot Has Been Split";
                                win = true;
                                splitPot = true;
                                break;
                            case 1:
                                winnerText.text = "YOU WIN THIS HAND";
                                win = true;
                                break;
                            case 2:
                                winnerText.text = "Sorry-- you lose";
                                break;
                        }
                        opponentAgent.EndEpisode();  //ML Agent change
                        playAgainButton.interactable = true;
                                           }
                    else if (opponentCardContent.Count <= 2) { // 3+0 = 3-cardContent flop
                        dealFlop();
                        playerHandValue = HandEvaluation(cardContent);
                        opponentHandValue = HandEvaluation(opponentCardContent);
                        updateCurrentHand();
                    }
                    else { // 5+2 dron
                        dealRiver();
                        playerHandValue = HandEvaluation(cardContent);
                        opponentHandValue = HandEvaluation(opponentCardContent);
                        updateCurrentHand();
                    }
                }
            break;
            case "Fold":
                win = true;
                OutcomeTextBorder.SetActive(true);
                GameObject.Find("VictoryText").GetComponentInChildren<Text>().text = "Hiram folded. You win this hand.";
                playAgainButton.interactable = true;
                bOpponentBetTurn = true;
            break;
        }
    }

    /// <summary>
    /// Applies a move chosen by the opponent agent: aiDecisionNo 0 raises, 1 checks or calls, 2
    /// folds, and raiseValue sets the raise size in tenths of the opponent's money pile. The
    /// player's buttons stay off during the two-second pause. Being an IEnumerator, it does nothing
    /// until started as a coroutine.
    /// </summary>
    public IEnumerator OpponentAITurn(int aiDecisionNo, int raiseValue){
        CheckOrCallButton.interactable = false;
        foldButton.interactable = false;
        raiseButton.interactable = false;
        yield return new WaitForSeconds(2);
        string decisionString = "";
        int iRaiseValue;

        switch (aiDecisionNo){
            case 0: //ML Agent change - Adding in the AI-selected RaiseValue
                // The division runs first, so the pile is cut to whole hundreds before scaling.
                // Example: a pile of 1250 with raiseValue 3 gives 1250/100 = 12, times 30 = 360,
                // about 30 percent; raiseValue 10 bets 1200.
                iRaiseValue = ScoreKeeper.iOpponentMoneyPile / 100 * (raiseValue*10);
                iBetTotal = iBetTotal + iPlayerBet + iRaiseValue;
                // iOpponentBet becomes what the player must now match: the call of iPlayerBet plus
                // the raise, on top of any earlier opponent bet not yet answered.
                iOpponentBet = iOpponentBet + iPlayerBet + iRaiseValue;
                raiseButton.GetComponentInChildren<Text>().text = "Call & Raise";
                // ScoreKeeping1 is given the full amount including the call, not only the raise.
                GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().opponentBetConfirmed(iOpponentBet);
                decisionString = "Raise";
                //Assigning feedback to punish raising nothing or raising everything
                if (raiseValue == 0){
                    opponentAgent.AddReward(-20f);
                }

                if (raiseValue == 10){
                    opponentAgent.AddReward(-15f);
                }

                
                break;
            case 1:
                // A call puts the player's outstanding bet into the pot; with nothing outstanding,
                // the same step is a check and adds 0.
                iBetTotal += iPlayerBet;
                if (iPlayerBet > 0){
                    decisionString = "Call";
                }
                else {
                    decisionString = "Check";
                }
                GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().opponentBetConfirmed(iPlayerBet);
                iOpponentBet = 0;
                break;
            case 2:
                decisionString = "Fold";
                break;
        }
        StartCoroutine(actionNotification(decisionString));
        switch (decisionString){
            case "Raise":
                CheckOrCallButton.interactable = true;
                foldButton.interactable = true;
                raiseButton.interactable = true;
                // Clearing bPlayerBetTurn makes the player answer the raise before the round can
                // close, and the check button is relabelled Call for that.
                bPlayerBetTurn = false;
                bOpponentBetTurn = true;
                CheckOrCallText.text = "Call";
            break;
            case "Call":
            case "Check":
                CheckOrCallButton.interactable = true;
                foldButton.interactable = true;
                raiseButton.interactable = true;
                bOpponentBetTurn = true; // The opponent has decided

                // The round closes when the player has already acted in it, as after a player
                // check or raise that led here.
                if (bPlayerBetTurn && bOpponentBetTurn) { // revealing of more cards stuff
                    if (GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().allIn) {
                        allInShowdown();
                    }
                    if (opponentCardContent.Count >= 7) { // Final comparison stage, we wont need to update tutorial state here as next game
                        StartCoroutine(tutorialStateChange(4)); // tutorial stuff

                        winner = WhoWins();
                        OutcomeTextBorder.SetActive(true);
                        OpponentOutcomeTextBorder.SetActive(true);
                        // The same code from WhoWins picks the feedback tip below: 0 tie, 1
                        // player, 2 opponent.
                        switch (winner) {
                            case 0:
                                winnerText.text = "TIE - The Pot Has Been Split";
                                win = true;
                                splitPot = true;
                                break;
                            case 1:
                                winnerText.text = "YOU WIN THIS HAND";
                                win = true;
                                break;
                            case 2:
                                winnerText.text = "Sorry-- you lose";
                                win = false;
                                break;
                        }
                        feedback(winner);
                        playAgainButton.interactable = true;
                        CheckOrCallButton.interactable = false;
                        foldButton.interactable = false;
                        raiseButton.interactable = false;
                    }
                    else if (opponentCardContent.Count <= 2) { // 3+0 = 3-cardContent flop
                        dealFlop();
                        playerHandValue = HandEvaluation(cardContent);
                        opponentHandValue = HandEvaluation(opponentCardContent);
                        updateCurrentHand();
                    }
                    else { // 5+2 dron
                        dealRiver();
                        playerHandValue = HandEvaluation(cardContent);
                        opponentHandValue = HandEvaluation(opponentCardContent);
                        updateCurrentHand();
                        if (opponentCardContent.Count == 6) {StartCoroutine(tutorialStateChange(2));} //tutorial stuff
                        if (opponentCardContent.Count == 7) {StartCoroutine(tutorialStateChange(3));}
                    }
                }
            break;
            case "Fold":
                win = true;
                OutcomeTextBorder.SetActive(true);
                GameObject.Find("VictoryText").GetComponentInChildren<Text>().text = "Hiram folded. You win this hand.";
                // When the opponent folds, its current pile is stored as iPreTurnMoneyPile in
                // ScoreKeeping1.
                GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().iPreTurnMoneyPile = GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().iOpponentMoneyPile;// final, we wont need tutorial states here
                playAgainButton.interactable = true;
                CheckOrCallButton.interactable = false;
                foldButton.interactable = false;
                raiseButton.interactable = false;
                bOpponentBetTurn = true;
                // Outcome 4 is an opponent fold; the tip still depends on the player's rank at
                // that moment.
                feedback(4);
            break;
        }
    }

    /// <summary>
    /// Scores a hand of card codes into six ints: rank (1 high card to 10 royal flush), then
    /// tie-breakers in falling importance. Each code's first character is the card value ("0" for
    /// ten, then J, Q, K, A) and the rest is the suit letter.
    /// </summary>
    List<int> HandEvaluation(List<string> hand){ //Receives a list of card codes, each holding the value of the card and its suit
        // Works in three passes: a scan of adjacent equal values for pairs, triples, full houses
        // and quads, a scan of consecutive distinct values for straights, and per-suit lists for
        // flushes. Each later pass can overwrite the rank and tie-breakers an earlier one set, and
        // unset tie-breakers stay 0. Example: 9H 9D 4C KS 2S gives [2, 9, 13, 4, 2, 0].
        int handValue=0;
        List<int> cardsClub=new List<int>();
        List<int> cardsDiamond=new List<int>();
        List<int> cardsHeart=new List<int>();
        List<int> cardsSpade=new List<int>();
        // The fifth tie-breaker, written only for flushes and high-card hands.
        int skip=0;
        int pair=0; //increments by turn (0,1,2)
        int straight=0; //increments by streak length (...,4,5,6)
        // Counts pair-scan steps spent at a pair count of 1; it tells two pair apart from three of
        // a kind below.
        int raw=0;
        int highCard=0;
        int bestCombination=0;
        int nextBestCombination=0;
        int thirdBestCombination=0;
        List<int> finalHandValue=new List<int>();
        List<int> summedList = new List<int>();
        List<int> distinctList = new List<int>();
        List<int> straightList = new List<int>();


        foreach (var x in hand){
            // A suit other than C, D, H or S still counts for pairs and straights but joins no
            // suit list.
            string strSuit=x.Substring(1);
            string strNumber=x.Substring(0,1);
            switch (strNumber){
                case "0":
                    strNumber="10";
                break;
                case "J":
                    strNumber="11";
                break;
                case "Q":
                    strNumber="12";
                break;
                case "K":
                    strNumber="13";
                break;
                case "A":
                    strNumber="14";
                break;
            }
            
            // Digits 2 to 9 pass through unchanged; int.Parse throws on any other first character.
            int cardValue=int.Parse(strNumber);
            summedList.Add(cardValue);
        
            switch (strSuit){
                case "C":
                    cardsClub.Add(cardValue);
                break;
                case "D":
                    cardsDiamond.Add(cardValue);
                break;
                case "H":
                    cardsHeart.Add(cardValue);
                break;
                case "S":
                    cardsSpade.Add(cardValue);
                break;
            }
        }

        // An ace also counts as 1, so A-2-3-4-5 can form a straight. Only one 1 is added however
        // many aces there are, so the 1 never pairs.
        if (summedList.Contains(14)){
            summedList.Add(1);
        }

        summedList.Sort();
        // This list is ascending and distinct, and it is the input to the straight scan below.
        distinctList=summedList.Distinct().ToList();

        // Pair: works
            for (int k=0;k<summedList.Count()-1;k++){
                // The switch runs on every step, not only on a match, so raw keeps counting while
                // pair stays at 1. Example: 5,5,5 matches on two steps in a row, pair reaches 2
                // with raw 1, giving three of a kind (4); 5,5,8,8 has a non-matching step between,
                // raw reaches 2, giving two pair (3).
                if (summedList[k]==summedList[k+1]){ 
                    pair+=1;
                }
                switch (pair){
                    case 1:
                        handValue=2;
                        raw+=1;
                        // Because summedList is sorted, Last over the groups seen more than once
                        // gives the highest repeated value.
                        highCard=summedList.GroupBy(x=>x).Where(g=>g.Count()>1).Select(x=>x.Key).Last(); //value of the only pair
                    break;
                    case 2:
                        handValue=4;
                        if (raw>1){
                            handValue=3;
                        }
                        highCard=summedList.GroupBy(x=>x).Where(g=>g.Count()>1).Select(x=>x.Key).Last();//highest value for two pairs
                    break;
                    case 3: //full house
                        handValue=8;
                        // A count of 3 here means a full house when a triple stands beside a pair
                        // or a second triple, four of a kind when four cards match (hand value 8
                        // stays), and two pair when it came from three pairs.
                        Dictionary<int,int> cardPairings=summedList.GroupBy(x=>x).ToDictionary(g=>g.Key,g=>g.Count());
                        if (cardPairings.ContainsValue(3) 
                            && !cardPairings.ContainsValue(4))
                        {
                            handValue=7; //three of a kind and a pair

                            foreach (var x in cardPairings){
                                if (x.Value==3){
                                    highCard=x.Key;
                                }
                                else if (x.Value==2){
                                    bestCombination=x.Key;
                                }
                            }
                            // With two triples the lower one stands as the pair.
                            if (cardPairings.Count(x=>x.Value==3)>1){
                                bestCombination=cardPairings.First(x=>x.Value==3).Key;
                            }
                        }
                        else if (!cardPairings.ContainsValue(4)){
                            handValue=3; //three pairs: the highest two make two pair
                        }
                        else{ //If only have 4 paired, need to ignore the only available three of a kind
                            // Example: 7,7,7,7,2,9,13 takes the highest repeated value 7 out of
                            // distinctList, leaving 2, 9, 13, and highCard becomes 13. The
                            // straight scan later reads this reduced list.
                            int brokenHighCard=summedList.GroupBy(x=>x).Where(g=>g.Count()>1).Select(x=>x.Key).Last();
                            distinctList=summedList.Distinct().ToList();
                            distinctList.Remove(brokenHighCard);
                            highCard=distinctList.Last();
                        }
                        
                    break;
                } 
            }


        // Straight (>=4): works
            for (int k=0;k<distinctList.Count()-1;k++){ 
                // distinctList is ascending, so straight counts +1 steps in the current run and
                // straightList gathers the lower card of each step. Example: 1,2,3,4,5,14 gives
                // four steps, the gap to 14 stops the scan, and the straight's top is 4 + 1 = 5.
                if (distinctList[k+1]==distinctList[k]+1){
                    straight+=1;
                    straightList.Add(distinctList[k]);
                }
                else {
                    // A run shorter than five cards resets the count; straightList keeps its old
                    // entries, but only its last entry is read, and that one belongs to the run
                    // that reached four steps.
                    if (straight<4){
                    straight=0;}
                    else break; //a later run must not raise the straight's high card
                }
            }
            // Four steps means five consecutive values; rank 5 replaces whatever the pair scan
            // chose.
            if (straight>3){
                straightList.Add(straightList.Last()+1);
                handValue=5;
                highCard=straightList.Last();
            }

        // Five or more cards of one suit make a flush (6). It becomes 9 when five of the suited
        // cards run in a straight, an ace also counting as 1. The suited cards' top five values
        // fill the tie-breakers.
        if (cardsClub.Count()>4 || cardsHeart.Count()>4 || cardsDiamond.Count()>4 || cardsSpade.Count()>4){
            // First picks the suit with five or more cards; with at most seven cards dealt, no
            // second suit can also reach five.
            List<int> suited=new List<List<int>>{cardsClub,cardsHeart,cardsDiamond,cardsSpade}.First(x=>x.Count()>4);
            // Append(1) adds 1 as a possible start so the ace-low run counts, and inside the range
            // 1 is looked up as 14. Example: hearts 14,2,3,4,5 starting at 1 checks 14,2,3,4,5,
            // all present. Rank 9 also needs the straight scan to have set 5.
            if (handValue!=5 || !suited.Append(1).Any(v=>Enumerable.Range(v,5).All(x=>suited.Contains(x==1 ? 14 : x)))){
                handValue=6;
            }
            else {handValue=9;}
            
            
            
            // Each suit block takes the five highest suited values as tie-breakers, from highCard
            // down to skip; only the suit holding five or more cards passes its check.
            if (cardsClub.Count()>4){
                cardsClub.Sort();
                highCard=cardsClub.Last();
                bestCombination=cardsClub[cardsClub.Count()-2];
                nextBestCombination=cardsClub[cardsClub.Count()-3];
                thirdBestCombination=cardsClub[cardsClub.Count()-4];
                skip=cardsClub[cardsClub.Count()-5];
            }
            
            if (cardsHeart.Count()>4){
                cardsHeart.Sort();
                highCard=cardsHeart.Last();
                bestCombination=cardsHeart[cardsHeart.Count()-2];
                nextBestCombination=cardsHeart[cardsHeart.Count()-3];
                thirdBestCombination=cardsHeart[cardsHeart.Count()-4];
                skip=cardsHeart[cardsHeart.Count()-5];
            }

            

            if (cardsDiamond.Count()>4){
                cardsDiamond.Sort();
                highCard=cardsDiamond.Last();
                bestCombination=cardsDiamond[cardsDiamond.Count()-2];
                nextBestCombination=cardsDiamond[cardsDiamond.Count()-3];
                thirdBestCombination=cardsDiamond[cardsDiamond.Count()-4];
                skip=cardsDiamond[cardsDiamond.Count()-5];
            }

            if (cardsSpade.Count()>4){
                cardsSpade.Sort();
                highCard=cardsSpade.Last(); 
                bestCombination=cardsSpade[cardsSpade.Count()-2];
                nextBestCombination=cardsSpade[cardsSpade.Count()-3];
                thirdBestCombination=cardsSpade[cardsSpade.Count()-4];
                skip=cardsSpade[cardsSpade.Count()-5];
            }
            // Ranks 10 when 10 through A all stand in the flush's suit.
            if ( suited.Contains(14)
                && suited.Contains(10) 
                && suited.Contains(11) 
                && suited.Contains(12) 
                && suited.Contains(13) )
            {
                handValue=10;
            }
        }

      

        // A pair, two pair or three of a kind breaks ties on the highest other cards, as many as
        // fill five: three for a pair, the lower pair and one for two pair, two for three of a kind.
        if (handValue>1 && handValue<5){
            // Values of 1 are dropped so the low ace is not a kicker, and Reverse orders the list
            // from highest down.
            List<int> kickers=distinctList.Where(x=>x>1 && x!=highCard).Reverse().ToList();
            if (handValue==3){
                // For two pair, the second pair is the highest other value seen more than once; it
                // is removed so the kicker is the best card left. Example: 13,13,8,8,5,5,2 gives
                // highCard 13, second pair 8, kicker 5.
                bestCombination=kickers.First(x=>summedList.Count(y=>y==x)>1);
                kickers.Remove(bestCombination);
                nextBestCombination=kickers.ElementAtOrDefault(0);
            }
            else {
                // ElementAtOrDefault gives 0 for a missing kicker, as with a pair in the two
                // private cards alone.
                bestCombination=kickers.ElementAtOrDefault(0);
                nextBestCombination=kickers.ElementAtOrDefault(1);
                if (handValue==2){
                    thirdBestCombination=kickers.ElementAtOrDefault(2);
                }
            }
        }

        // Rank 0 after every pass means no combination was found, so the hand becomes high card
        // and the top values fill the tie-breakers. A two-card hand with an ace has three entries,
        // so the fourth and fifth are skipped. Example: 14 and 7 give summedList 1,7,14 and
        // [1,14,7,1,0,0].
        if (handValue==0)  
                {handValue=1; highCard=summedList.Last(); 
                bestCombination=summedList[summedList.Count()-2];
                if (summedList.Count()>2){
                nextBestCombination=summedList[summedList.Count()-3];
                    if (summedList.Count()!=3 || !summedList.Contains(1)){
                        thirdBestCombination=summedList[summedList.Count()-4];
                        skip=summedList[summedList.Count()-5];}
                }
            }

        Debug.Log("Tie Breaker value: "+highCard);
        Debug.Log("Hand value is: "+handValue);
        // The order matters: WhoWins compares entry by entry from index 0.
        finalHandValue.Add(handValue);
        finalHandValue.Add(highCard);

        finalHandValue.Add(bestCombination);
        finalHandValue.Add(nextBestCombination);
        finalHandValue.Add(thirdBestCombination);
        finalHandValue.Add(skip);

        return finalHandValue;
    }
 
    /// <summary>
    /// Compares the two scores from the rank down, and the first unequal entry decides: 1 is the
    /// player, 2 the opponent, 0 when indexes 0 to 4 all match. The sixth entry takes no part. It
    /// also stores the result in the winner field.
    /// </summary>
    private int WhoWins(){
        if (playerHandValue[0] > opponentHandValue[0]) { //if the player has a better hand, they win
            winner = 1;
        }
        else if (playerHandValue[0] < opponentHandValue[0]) { // if the opponent has a better hand, they win
            winner = 2;
        }
        else if (playerHandValue[1] > opponentHandValue[1]){
            winner = 1;
        }
        else if (playerHandValue[1] < opponentHandValue[1]){ //if they have the same hand value, and the opponent has a better tie breaker, they win
            winner = 2;
        }
        else if (playerHandValue[2] > opponentHandValue[2]){
            winner = 1;
        }
        else if (playerHandValue[2] < opponentHandValue[2]){
            winner = 2;
        }
        else if (playerHandValue[3] > opponentHandValue[3]){
            winner = 1;
        }
        else if (playerHandValue[3] < opponentHandValue[3]){
            winner = 2;
        }
         else if (playerHandValue[4] > opponentHandValue[4]){
            winner = 1;
        }
        else if (playerHandValue[4] < opponentHandValue[4]){
            winner = 2;
        }
        else { 
            winner = 0; //If all fails, everything is the same, must be a tie!
        }

        return winner;
    }

    /// <summary>
    /// Shows the opponent's move for two seconds; a raise appends iOpponentBet, the whole amount
    /// the player now has to match.
    /// </summary>
    private IEnumerator actionNotification(string notification){
        ActionTextBorder.SetActive(true);
        actionText.text = "Hiram has chosen to " + notification;
        if (notification == "Raise"){
            actionText.text += " by $" + iOpponentBet;
        }
        yield return new WaitForSeconds(2);
        ActionTextBorder.SetActive(false);
    }
    
    /// <summary>
    /// Shows for two seconds who posted which blind; the first name is the side that paid 50.
    /// </summary>
    private IEnumerator blindNotification(string person, string otherPerson){
        ActionTextBorder.SetActive(true);
        actionText.text = "Blind bets: " + person + " bet 50 and " + otherPerson + " bet 100";
        yield return new WaitForSeconds(2);
        ActionTextBorder.SetActive(false);
    }
    
    /// <summary>
    /// Picks who posts the small blind: at random on the first call, then alternating.
    /// Random.Range(0, 2) gives 0 or 1, so each side has the same chance. The 150 added to the pot
    /// is the 50 and 100 blinds together, and blindBets gets the name of the side paying 50.
    /// </summary>
    public void Blinds(){
        if (firstTime == true){
            if (Random.Range(0, 2) == 1) {turn = true;}
            else {turn = false;}
        }
        else {turn = !turn;}
        if (turn) {
            StartCoroutine(blindNotification("Player", "Opponent"));
            GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().blindBets("Player");}
        else {
            StartCoroutine(blindNotification("Opponent", "Player"));
            GameObject.Find("ScoreKeeping").GetComponentInChildren<ScoreKeeping1>().blindBets("Opponent");}
        iBetTotal += 150;
        firstTime = false;
    }

    /// <summary>
    /// Maps the rank at index 0 of each score to its name and writes both lines; a rank outside 1
    /// to 10 leaves the name empty. Both score lists must be filled first, which StartGame does on
    /// the first deal.
    /// </summary>
    private void updateCurrentHand(){ //sends to the UI the handvalue of both players, in English.
        string stringHand="";
        string opponentStringHand="";
        switch (playerHandValue[0]){
            case 1: stringHand="High Card";
            break;
            case 2: stringHand="Pair";
            break;
            case 3: stringHand="Two Pair";
            break;
            case 4: stringHand="Three of a Kind";
            break;
            case 5: stringHand="Straight";
            break;
            case 6: stringHand="Flush";
            break;
            case 7: stringHand="Full House";
            break;
            case 8: stringHand="Four of a Kind";
            break;
            case 9: stringHand="Straight Flush";
            break;
            case 10: stringHand="Royal Flush";
            break;
        
        }

        switch (opponentHandValue[0]){
            case 1: opponentStringHand="High Card";
            break;
            case 2: opponentStringHand="Pair";
            break;
            case 3: opponentStringHand="Two Pair";
            break;
            case 4: opponentStringHand="Three of a Kind";
            break;
            case 5: opponentStringHand="Straight";
            break;
            case 6: opponentStringHand="Flush";
            break;
            case 7: opponentStringHand="Full House";
            break;
            case 8: opponentStringHand="Four of a Kind";
            break;
            case 9: opponentStringHand="Straight Flush";
            break;
            case 10: opponentStringHand="Royal Flush";
            break;
        }
        
        currentHandText.text = "Current Hand is: " + stringHand;

        opponentHandText.text = "Hiram's hand was a: " +opponentStringHand;
    }

    /// <summary>
    /// Deals the rest of the shared cards in the usual steps and rescores after each. Example: from
    /// 2 cards it deals the flop (5), then one card (6), then one more (7). dealFlop and dealRiver
    /// clear both turn flags, but the callers then find 7 cards and go to the showdown.
    /// </summary>
    private void allInShowdown(){ //deals all remaining cards into the decks. Used for when a player is all-in.
        while (opponentCardContent.Count<7){
            if (opponentCardContent.Count<5) {
                dealFlop();
            }
            else {dealRiver();}
            playerHandValue = HandEvaluation(cardContent);
            opponentHandValue = HandEvaluation(opponentCardContent);
            updateCurrentHand();
        }
    }

    /// <summary>
    /// Shows the stage name, writes its explanation to the instructions panel, and makes the help
    /// button yellow for three seconds before setting it black. 0 is the pre-flop, 1 the flop, 2
    /// the turn, 3 the river, 4 the showdown; any other number shows Exception and leaves the
    /// instructions as they were.
    /// </summary>
    IEnumerator tutorialStateChange(int tutorialState){ //the help button blinks each stage when it happens, and updates the info panel
        StageTextBorder.SetActive(true);
        string tutorialText;

        switch (tutorialState){
            case 0: 
                tutorialText = "The Pre-Flop";
                instructionsText.text = "PRE-FLOP - The Pre-Flop is the initial stage of the Poker game, before the community cards are revealed. There is an initial betting round, starting with the Small Blind and Big Blind; these are forced bets, to encourage players to participate. The player which makes the Big or Small Blind rotates amongst the players between rounds. Betting here is based on the strength of your personal cards, which are called Hole Cards. That is, unless a player is bluffing!";
                break;
            case 1:
                tutorialText = "The Flop";
                instructionsText.text = "THE FLOP - The Flop is where the first three Community Cards are dealt. These Community Cards are shared by all players, so if you and an opponent both have an Ace, and there is an Ace in the Community Card pool, you are both considered to have a Pair of Aces.";
                break;
            case 2:
                tutorialText = "The Turn";
                instructionsText.text = "THE TURN - The Turn is the reveal of the fourth Community Card. This is the second-to-last community card, so if you don't have anything decent at this point, and you're not likely to gain one, it might be wise to fold here, to cut your losses. Unless, of course, you are bluffing. This is risky, but can pay off handsomely in real-life play. I would be wary of bluffing a computer though!";
                break;
            case 3:
                tutorialText = "The River";
                instructionsText.text = "THE RIVER - This is the fifth and final Community Card. There is no more new information to be gathered from the cards, and your bets should be determined by the quality of your hand versus the perceived quality of your opponent's hand.";
                break;
            case 4:
                tutorialText = "The Showdown";
                instructionsText.text = "THE SHOWDOWN - This is where the Hole Cards of the remaining players is revealed, and the winner is decided. Ties are broken by the value of your hand i.e. Three Aces is better than Three Sixes. If those are the same, your highest value card after that, called your Kicker, determines the winner i.e. If you both have Three Aces, the player who also has a King would beat the one with just a Ten. If the players are still tied, the money is split equally between them, this is known as a Split Pot.";
                break;
            default:
                tutorialText = "Exception";
                break;
        }
        StageTextBorder.GetComponentInChildren<Text>().text = tutorialText;
        // ColorBlock is a struct, so the changed copy has to be assigned back to the button to
        // take effect.
        ColorBlock cb = helpButton.GetComponent<Button>().colors;
        cb.normalColor = Color.yellow;
        helpButton.GetComponent<Button>().colors = cb;
        yield return new WaitForSeconds(3);
        cb.normalColor = Color.black;
        helpButton.GetComponent<Button>().colors = cb;
        StageTextBorder.SetActive(false);
    }

    /// <summary>
    /// Writes a tip for an outcome: 0 tie, 1 player win, 2 player loss, 3 player fold, 4 opponent
    /// fold. For 2 to 4 the text depends on the player's rank: below 3 means high card or a pair,
    /// above 4 means straight or better, and ranks 3 and 4 leave the previous tip in place.
    /// </summary>
    private void feedback(int outcome){
        switch (outcome){
            case 0:
                tipsText.text="The pot has been split! That means there was a tie, you both had the same value hand. You both get half of the pot total";
                break;
            case 1:
                tipsText.text="You win! You get the contents of the pot added to your available pot. The more you bet, the higher your opponent must bet tomatch you, which means higher winnings.";
                // A pot above 400 adds a line about using large bets.
                if (iBetTotal>400){
                    tipsText.text+="\nNow that you've made a lot of money, you can use your position as the richest player to scare other players into folding by making large bets, allowing you to drain their funds. Just beware if they call your bluffs!";
                }

                break;
            case 2:
                if (playerHandValue[0] <3 ){
                    tipsText.text="You didn't have a very high value hand when you lost just now. You should avoid making large bets unless you have the cards to back it up. Knowing when to fold in order to minimise your losses is an important skill in Poker. At a table you can bluff, not so in a digital format!";
                }
                if (playerHandValue[0] >4 ){
                    tipsText.text="You lost with a pretty high value hand. Sometimes the opponent just draws a better hand. Don't forget that at the end of the day this is a game of chance, don't bet what you can't afford to lose!";
                }
                
                break;
            case 3:
                if (playerHandValue[0] <3 ){
                    tipsText.text="You didn't have a very high value hand in that last game, so deciding to fold was definitely the right call. By folding on a low-value hand, you are minimising your losses. In face-to-face Poker, you can bluff by betting high on low-value hands to trick your opponent, but it's not as easy when you and your opponent can't see each other's face!";
                }
                if (playerHandValue[0] >4 ){
                    tipsText.text="In that last game you folded with a high value hand. Unless you have good reason to believe your opponent has an even higher hand, that was a mistake. The higher the value of your hand, the better your liklihood of winning, so you should bet higher!";
                }
                
                break;
            case 4:
                if (playerHandValue[0] <3 ){
                    tipsText.text="Your opponent folded last game. Leaving you with the winnings. Just as well, your hand wasn't very good! This usually means your opponent had bad cards not worth betting too heavily on. Be careful, though. That's doesn't necessarily mean that if the AI doesn't fold that indicates a good hand, they might be bluffing!";
                }
                if (playerHandValue[0] >4 ){
                    tipsText.text="Your opponent folded last game, leaving you with the winnings. A bit of a shame, as your hand was relatively good, you could have squeezed more winnings out of them by making larger bets. It can feel like that hand was wasted, but that's the way of it sometimes. ";
                }
                
                break;
        }
    }
    
}
