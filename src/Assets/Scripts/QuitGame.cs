/*
 * Quits the application when exitGame is called. The editor ignores this.
 */
using UnityEngine;

public class QuitGame : MonoBehaviour
{
    public void exitGame()
    {
        Application.Quit();
    }
}
