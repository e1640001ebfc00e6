/*
 * Destroys the object found under the name "GameTheme" when DestroyMusic runs.
 */
using UnityEngine;

public class seekAndDestroy : MonoBehaviour
{
    void DestroyMusic()
    {
        Destroy(GameObject.Find("GameTheme"));
    }
}
