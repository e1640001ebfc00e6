/*
 * Forwards its private callLoseCut to WinCondition.GameLoseCut, which loads the game-over scene.
 */
using UnityEngine;

public class callLose : MonoBehaviour
{
    public WinCondition wc;

    private void callLoseCut()
    {
        wc.GameLoseCut();
    }
}
