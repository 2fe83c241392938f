/*
 * Quits the application or loads "MainGame", depending on which of two buttons was clicked. The
 * click handlers only set flags, and Update carries out the action on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuButtons : MonoBehaviour {

    bool bExitGame;
    bool bPlayAgain;
    public Button ExitGameBut;
    public Button PlayAgainBut;
	void Start () {
        bExitGame = false;
        bPlayAgain = false;
        PlayAgainBut.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickPlay);
        ExitGameBut.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickExit);
	}

    public void TaskOnClickExit()
    {
        bExitGame = true;
    }

    public void TaskOnClickPlay()
    {
        bPlayAgain = true;
    }

	// Update is called once per frame
	void Update () {
	    //Checks for input
        if (bExitGame == true)
            //Quit Game
        {
            // Application.Quit is ignored in the Unity Editor, and the play-again check below
            // still runs in the same frame.
            Application.Quit();
            bExitGame = false;
        }
        if (bPlayAgain == true)
            //Loads the main game scene
        {
            SceneManager.LoadScene("MainGame");
            bPlayAgain = false;
        }
	}
}
