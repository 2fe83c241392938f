/*
 * Shows and hides the instructions and rankings panels through four buttons. The click handlers
 * only set flags, and Update applies and clears them on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialButton : MonoBehaviour {

    bool bInstructions, bRankings, bClose, bClose2;
    public Button InstructionsButton, RankingsButton, CloseBut, CloseBut2;
    public GameObject InstructionsPanel, RankingsPanel;
	void Start () {
        bInstructions = false;
        bRankings = false;
        bClose = false;
        bClose2 = false;

        // Listeners are added in Start, so all four Button fields must be assigned before then.
        InstructionsButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickInstructions);
        RankingsButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickRankings);
        CloseBut.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickClose);
        CloseBut2.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClickCloseRank);
    }

	// Update is called once per frame
	void Update () {
        // Order matters when an open and a close arrive in the same frame. The instructions panel
        // opens and then closes, so it ends hidden, while the rankings panel closes and then
        // opens, so it ends shown.
        if (bInstructions == true)
        {
            InstructionsPanel.SetActive(true);
            bInstructions = false;
        }
        if (bClose == true)
        {
            InstructionsPanel.SetActive(false);
            bClose = false;
        }
        if (bClose2 == true)
        {
            RankingsPanel.SetActive(false);
            bClose2 = false;
        }
        if (bRankings == true)
        {
            RankingsPanel.SetActive(true);
            bRankings = false;
        }
	}

    public void TaskOnClickInstructions()
    {
        bInstructions = true;
    }

    public void TaskOnClickClose()
    {
        bClose = true;
    }

    public void TaskOnClickCloseRank()
    {
        bClose2 = true;
    }

    public void TaskOnClickRankings()
    {
        bRankings = true;
    }
}
