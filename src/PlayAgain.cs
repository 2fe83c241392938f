/*
 * Loads the "MainGame" scene on the Update after its button is clicked. The click only sets a
 * flag, which is cleared once the load has been requested.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayAgain : MonoBehaviour {

    bool bPlayAgain;
    public Button PlayAgainBut;
	void Start () {
        bPlayAgain = false;
        PlayAgainBut.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickPlay);
	}

    // Update is called once per frame
    void Update()
    {
        //Checks for input
        if (bPlayAgain == true)
        {
            SceneManager.LoadScene("MainGame");
            bPlayAgain = false;
        }
    }

    public void TaskOnClickPlay()
    {
        bPlayAgain = true;
    }
}
