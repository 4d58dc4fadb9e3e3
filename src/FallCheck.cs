/*
 * Sits on a child of a Damage-tagged enemy. When it touches Ground, it sets fallen on whichever of
 * FakerMoveLeft or FakerMoveRight the parent has, which halts that enemy.
 */
using UnityEngine;

public class FallCheck : MonoBehaviour
{
    public float rotationSpeed;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Ground" && transform.parent.tag == "Damage")
        {
            if (transform.parent.GetComponent<FakerMoveLeft>() != null)
            {
                transform.parent.GetComponent<FakerMoveLeft>().fallen = true;
            }
            else if (transform.parent.GetComponent<FakerMoveRight>() != null)
            {
                transform.parent.GetComponent<FakerMoveRight>().fallen = true;
            }
        }
    }
}
