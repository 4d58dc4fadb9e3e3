/*
 * Moves the player sideways from the Horizontal axis at moveSpeed units per second. It jumps with
 * an upward impulse when W, space or up is pressed while grounded. Setting dead stops input,
 * movement and animator updates.
 */
using UnityEngine;

public class Move : MonoBehaviour
{
    public float moveSpeed = 5.0f;
    public float jumpForce = 500.0f;
    public bool grounded;
    public bool dead;
    Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (dead == false)
        {
            Jump();
            var move = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
            transform.position += move * Time.deltaTime * moveSpeed;

            // Passes the raw axis value, from -1 to 1, so the animator sees both direction and
            // strength.
            animator.SetFloat("Direction", move.x);
            animator.SetBool("Grounded", grounded);
        }
    }

    void Jump()
    {
        if (Input.GetKeyDown("w") || Input.GetKeyDown("space") || Input.GetKeyDown("up"))
        {
            if (grounded == true)
            {
                gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
            }
            
        }
    }
}
