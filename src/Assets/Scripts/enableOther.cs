/*
 * Activates the assigned GameObject when EnableObject is called.
 */
using UnityEngine;

public class enableOther : MonoBehaviour
{
    public GameObject go;

    public void EnableObject()
    {
        go.SetActive(true);
    }
}
