/*
 * Loads the "Menu" scene, logging before and after the load call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class goMenu : MonoBehaviour
{
    public void LoadMenu()
    {
        Debug.Log("1");
        SceneManager.LoadScene("Menu");
        Debug.Log("2");
    }
}
