/*
 * Forwards callWinCut to WinCondition.LevelWinCut, which raises difficulty and loads the next
 * scene.
 */
using UnityEngine;

public class callWin : MonoBehaviour
{
    public WinCondition wc;

    public void callWinCut()
    {
        
        wc.LevelWinCut();
    }
}
