/*
 * Walks an enemy leftward at movementSpeed units per second and makes it hop at random while
 * grounded. GroundCheck sets grounded and FallCheck sets fallen; once fallen, the enemy stops and
 * its running animation turns off.
 */
using UnityEngine;

public class FakerMoveLeft : MonoBehaviour
{
    public float movementSpeed = 1;
    public float jumpForce = 550.0f;
    public bool grounded;
    public bool fallen;

    System.Random rng = new System.Random();

    // Update is called once per frame
    private void Update()
    {
        if (fallen == false)
        {
            Jump();
            transform.position += (new Vector3(-1, 0, 0)) * Time.deltaTime * movementSpeed;
            gameObject.GetComponent<Animator>().SetBool("Running", true);
        }
        else
        {
            gameObject.GetComponent<Animator>().SetBool("Running", false);
        }
    }

    private void Jump()
    {
        // About a 1 in 300 chance each frame, so jumps come more often at higher frame rates.
        if (rng.Next(0,300) == 0 && grounded == true)
        {
            gameObject.GetComponent<Animator>().SetTrigger("Jumping");
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jumpForce), ForceMode2D.Impulse);
        }
    }
}
