/*
 * Scene switching for menu buttons: starts the game scene or quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public void StartGame()
    {
        SceneManager.LoadScene("Game_Scene");
    }

    public void Quit()
    {
        Application.Quit();
    }
}
