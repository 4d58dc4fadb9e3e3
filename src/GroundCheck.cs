/*
 * Lives on a child collider and forwards Ground contact to its parent's mover: entering sets
 * grounded true, and leaving sets it false. The parent is checked for Move, then FakerMoveLeft,
 * then FakerMoveRight, and only the first one found is updated.
 */
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    GameObject parent;

    void Start()
    {
        // Cached once; the object must have a parent, or this line throws.
        parent = gameObject.transform.parent.gameObject;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        if (collision.collider.tag == "Ground")
        {
            if (parent.GetComponent<Move>() != null)
            {
                parent.GetComponent<Move>().grounded = true;
            }           
            else if (parent.GetComponent<FakerMoveLeft>() != null)
            {
                parent.GetComponent<FakerMoveLeft>().grounded = true;
            }
            else if (parent.GetComponent<FakerMoveRight>() != null)
            {
                parent.GetComponent<FakerMoveRight>().grounded = true;
            }
        }
    }

    /// <summary>
    /// Without this exit handler, grounded would stay true in the air and the player or enemies
    /// could jump again mid-air.
    /// </summary>
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground")
        {
            if (parent.GetComponent<Move>() != null)
            {
                parent.GetComponent<Move>().grounded = false;
            }
            else if (parent.GetComponent<FakerMoveLeft>() != null)
            {
                parent.GetComponent<FakerMoveLeft>().grounded = false;
            }
            else if (parent.GetComponent<FakerMoveRight>() != null)
            {
                parent.GetComponent<FakerMoveRight>().grounded = false;
            }
        }
    }
}
