/*
 * Exposes a configurable distance, 7.75 by default, that other scripts measure back from the door.
 */
using UnityEngine;

public class DoorDist : MonoBehaviour
{
    public float distance = 7.75f;

    public float GetDist()
    {
        return distance;
    }

}
