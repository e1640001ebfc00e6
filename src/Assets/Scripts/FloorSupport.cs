using UnityEngine;

public class FloorSupport : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Logs contact with a Floor-tagged collider; this is the 3D collision callback.
    /// </summary>
    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.tag == "Floor")
        {
            Debug.Log("Ouchie!");
        }
            

    }
}
