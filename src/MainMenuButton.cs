/*
 * A click only sets a flag, and Update then loads the "Main Menu" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuButton : MonoBehaviour
{
    bool bMainMenu;
    public Button MainMenuBut;

    void Start()
    {
        bMainMenu = false;
        MainMenuBut.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(TaskOnClick);
    }

    public void TaskOnClick()
    {
        bMainMenu = true;
    }

    void Update()
    {
        //Checks for input
        if (bMainMenu == true)
        {
            // The flag is never cleared, so the load is requested on every frame until this object
            // is unloaded.
            SceneManager.LoadScene("Main Menu");
        }
    }
}
