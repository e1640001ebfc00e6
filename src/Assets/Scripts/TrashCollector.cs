/*
 * Destroys any object that enters its trigger, regardless of tag.
 */
using UnityEngine;

public class TrashCollector : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D hit)
    {
        Destroy(hit.gameObject);
    }
}
