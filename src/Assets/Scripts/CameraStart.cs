/*
 * Moves the camera toward a point ten units ahead of the dog, then switches on FollowDogCamera and
 * turns itself off.
 */
using UnityEngine;

public class CameraStart : MonoBehaviour
{
    public Transform dog;


    public FollowDogCamera script;
    
    public float smoothSpeed = 1.0f;

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < dog.position.x + 4)
        {
            Vector3 newPosition = new Vector3(dog.position.x + 10, transform.position.y, transform.position.z);
            // With the default smoothSpeed of 1, the lerp lands on the target in one frame.
            transform.position = Vector3.Lerp(transform.position, newPosition, smoothSpeed);
        }
        else
        {
            // The handoff happens once the camera is four or more units ahead of the dog.
            script.enabled = true;
            this.enabled = false;
        }
    }
}
