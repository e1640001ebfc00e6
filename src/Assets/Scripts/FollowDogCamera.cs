/*
 * Keeps the camera at least four units ahead of the dog horizontally until the level is won. It
 * never moves the camera back.
 */
using UnityEngine;

public class FollowDogCamera : MonoBehaviour
{
    public Transform dog;

    public WinCondition wc;

    public float smoothSpeed = 1.0f;

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < dog.position.x + 4 && wc.IsWon() == false)
        {
            transform.position = new Vector3(dog.position.x + 4, transform.position.y, transform.position.z);
        }

    }
}
