using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the cards of the CardCode on the same object in its Text: face up as their codes, face
/// down as card backs.
/// </summary>
public class DrawDeck : MonoBehaviour {
    public bool faceUp=false;

    void Update(){
        CardCode stack=GetComponent<CardCode>();
        GetComponent<Text>().text=string.Join(" ", stack.cards.Select(card => faceUp ? stack.HandValue(card) : "##"));
    }

    /// <summary>
    /// Empties the stack and its drawing.
    /// </summary>
    public void Clear(){
        GetComponent<CardCode>().cards.Clear();
        Update();
    }
}
