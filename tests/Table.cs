using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as a player does: clicks, frames, and what the screen shows.</summary>
static class Table
{
    /// <summary>Loads a scene as the engine does; its objects start at the next frame.</summary>
    public static void Open(string scene)
    {
        Game.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>Opens MainGame with these cards on top of the deck, dealt in order: the hole cards by turns, then the board.</summary>
    public static void StartHand(string player = null, string hiram = null, string board = "")
    {
        Open("MainGame");
        if (player != null)
        {
            string[] mine = player.Split(' '), his = hiram.Split(' ');
            CardCode deck = GameObject.Find("Deck").GetComponent<CardCode>();
            foreach (string code in new[] { mine[0], his[0], mine[1], his[1] }.Concat(board.Split(' ')).Reverse())
            {
                deck.Push("234567890JQKA".IndexOf(code[0]) + 13 * "CDHS".IndexOf(code[1]));
            }
        }
        Game.Step();
    }

    public static void Click(string button)
    {
        Assert.Null(Game.Click(button));
        Game.Step();
    }

    /// <summary>Hands Hiram his next decision: 0 raise, 1 check or call, 2 fold; and the raise in tenths of his pile.</summary>
    public static void HiramWill(int decision, int raise = 0) =>
        GameObject.Find("Hiram").GetComponent<OpponentAgent>().actionsToTake.Enqueue(new[] { decision, raise });

    /// <summary>The player checks or calls, and Hiram answers as told 2 s later.</summary>
    public static void CheckAndHiramWill(int decision, int raise = 0)
    {
        HiramWill(decision, raise);
        Click("CheckOrCall");
        Game.Wait(2);
    }

    public static string Shown(string name) => GameObject.Find(name).GetComponentInChildren<Text>().text;
    public static int Number(string name) => int.Parse(Shown(name));
    public static GameController Controller => GameObject.Find("GameController").GetComponent<GameController>();
}
