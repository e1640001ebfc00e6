/*
 * Deactivates this component's GameObject when setInactive runs.
 */
using UnityEngine;

public class DisableSelf : MonoBehaviour
{
    private void setInactive()
    {
        gameObject.SetActive(false);
    }
}
