using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stack of cards numbered 0-51; the top of the stack is the end of the list. Card n is the value
/// n % 13 (2 up to the ace) of the suit n / 13 (clubs, diamonds, hearts, spades).
/// </summary>
public class CardCode : MonoBehaviour {
    public bool isGameDeck=false; //set on the deck only, so it is full and shuffled before the first deal
    public List<int> cards=new List<int>();

    void Awake(){
        if (isGameDeck){
            Shuffle();
        }
    }

    public int Push(int card){
        cards.Add(card);
        return card;
    }

    public int Pop(){
        int card=cards[cards.Count-1];
        cards.RemoveAt(cards.Count-1);
        return card;
    }

    /// <summary>
    /// The card's code as HandEvaluation parses it: value character (0 for ten) then suit letter.
    /// </summary>
    public string HandValue(int card){
        return "234567890JQKA"[card%13].ToString()+"CDHS"[card/13];
    }

    /// <summary>
    /// Puts all 52 cards back in the stack in random order.
    /// </summary>
    public void Shuffle(){
        cards.Clear();
        for (int i=0;i<52;i++){
            cards.Add(i);
        }
        for (int i=cards.Count-1;i>0;i--){
            int j=Random.Range(0, i+1);
            int temp=cards[i];
            cards[i]=cards[j];
            cards[j]=temp;
        }
    }
}
