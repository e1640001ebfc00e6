/*
 * Drives the dog right at scrollForce times the current difficulty, jumps on Space while grounded,
 * and reports reaching the door to WinCondition. The capsule collider is active on the ground and
 * the box collider in the air. Grounding is tested with a ray from each. Landing and jumping swap
 * the colliders and call LazyHeightFix, which also reapplies the scroll velocity.
 */
using UnityEngine;
using UnityEngine.UI;

public class DogMovement : MonoBehaviour
{
    public Rigidbody2D rb;
    public BoxCollider2D bc;
    public CapsuleCollider2D cc;
    public SpriteRenderer sr;
    public WinCondition wc;

    public GameObject door;
    private bool inAir;

    public float jumpForce = 1f;
    public float scrollForce = 1f;
    public float wiggleroom = .02f;

    private float doorDist;

    public Difficulty diff;

    public AudioManagerScript ams;

    public Animator anim;


    void MoveRight()
    {
        // This replaces the whole velocity and zeroes the vertical part. Example: scrollForce 1 at
        // difficulty 3 gives 3 units per second to the right.
        rb.velocity = Vector3.right * (scrollForce * diff.GetDiff());
    }

    void Start()
    {
        doorDist = door.GetComponent<DoorDist>().GetDist();
        MoveRight();
    }

    void LazyHeightFix(int check)
    {
        
        //heightFix
        if (check == 1)
        {
            // With check 1, the dog is lifted by twice wiggleroom, 0.04 at the default, before the
            // velocity is reset.
            transform.position = transform.position + Vector3.up * (wiggleroom * 2);
        }
        MoveRight();
    }

    private void FixedUpdate()
    {
        // Difficulty above 4 means at least two LevelWinCut calls past the starting 3. GameWin
        // locks the game, so the check below skips LevelWin in that same step.
        if (transform.position.x > door.transform.position.x - doorDist && wc.IsLocked() == false && diff.GetDiff() > 4)
        {
            SlowDown();
            wc.GameWin();
        }
        if (transform.position.x > door.transform.position.x - doorDist && wc.IsLocked() == false)
        {
            wc.LevelWin();

        }
        if (IsGrounded())
        {
            if (inAir)
            {
                bc.enabled = false;
                LazyHeightFix(0);
                cc.enabled = true;
                anim.SetBool("inAir", inAir = false);
            }
            if (Input.GetKey(KeyCode.Space) && wc.IsLocked() == false)
            {
                cc.enabled = false;
                LazyHeightFix(1);
                bc.enabled = true;
                anim.SetBool("inAir", inAir = true);
                ams.PlaySound("Jump");
                rb.AddForce(transform.up * jumpForce);
            }

        }
    }

    private bool IsGrounded()
    {
        RaycastHit2D boxRaycast = Physics2D.Raycast(bc.bounds.center, Vector2.down, bc.bounds.extents.y + wiggleroom, LayerMask.GetMask("FloorLayerMask"));
        RaycastHit2D capsuleRaycast = Physics2D.Raycast(cc.bounds.center, Vector2.down, cc.bounds.extents.y + wiggleroom, LayerMask.GetMask("FloorLayerMask"));

        // The dog counts as grounded only when exactly one ray hits. Both hitting or neither
        // hitting counts as not grounded.
        return boxRaycast.collider != null ^ capsuleRaycast.collider != null;
    }

    private void SlowDown()
    {
        // This is a fixed speed of three times scrollForce, independent of difficulty.
        rb.velocity = Vector3.right * (scrollForce * 3);
    }

	void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.tag == "BunnyHop")
        {
			// A grounded dog is lifted and marked airborne here without swapping colliders.
			if (inAir == false)
            {
                LazyHeightFix(1);
                anim.SetBool("inAir", inAir = true);

            }
            BunnyHop();
            Destroy(hit.gameObject);
        }
    }

    void BunnyHop()
    {
        // This is a fixed upward force of 425, independent of jumpForce.
        rb.AddForce(transform.up * 425f);
    }
}
