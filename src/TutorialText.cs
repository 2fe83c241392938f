using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialText : MonoBehaviour {

    public Text instructionsText;
    /// <summary>
    /// Not serialized, so it starts at zero on every load.
    /// </summary>
    int tutorialStage;
	void Start () {

	}

	// Update is called once per frame
	void Update () {
    }
}
