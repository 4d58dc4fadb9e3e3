/*
 * Applies the pickups the player touches and times them out through the shared frame countdown nr.
 * A fish doubles scale and raises jumpForce, a helmet shows the helmet sprite and sets 700 frames
 * of invincibility, and a heart adds one health. When nr reaches zero, Update restores scale and
 * jumpForce; if scale is already normal, it hides the helmet sprite instead.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public int nr;

    public AudioSource heart;
    public AudioSource fish;
    public AudioSource helmet;

    private void Update()
    {
        if (nr > 0)
        {
            nr -= 1;
        }

        if (nr == 0)
        {
            if (gameObject.transform.localScale != new Vector3(1, 1, 1))
            {
                gameObject.transform.localScale = new Vector3(1, 1, 1);
                gameObject.GetComponent<Move>().jumpForce = 500;
            }
            else
            {
                GameObject.FindWithTag("HelmetSprite").GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Fish")
        {
            fish.Play();
            Destroy(collision.collider.gameObject);
            gameObject.transform.localScale = new Vector3(2, 2, 2);
            gameObject.GetComponent<Move>().jumpForce = 700;
            // Fish and helmet both reset nr to 700, so taking one extends the other's timeout
            // here.
            nr = 700;
        }
        if (collision.collider.tag == "Helmet")
        {
            helmet.Play();
            Destroy(collision.collider.gameObject);
            GameObject.FindWithTag("HelmetSprite").GetComponent<SpriteRenderer>().enabled = true;
            gameObject.GetComponent<Damage>().invincibility = 700;
            nr = 700;
        }
        if (collision.collider.tag == "Heart")
        {
            heart.Play();
            Destroy(collision.collider.gameObject);
            gameObject.GetComponent<Damage>().health++;
        }
    }
}
