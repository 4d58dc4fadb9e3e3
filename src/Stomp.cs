/*
 * Sits on a child of the player and kills the enemies it lands on, meaning colliders tagged Stomp
 * or carrying GroundCheck. Each stomp gives the player at least 60 frames of invincibility,
 * triggers the enemy's Dead animation and drops it 0.5 units. The collided object is destroyed
 * after 0.3 seconds. One of eight death sounds plays, and further sounds stay muted until 30
 * frames pass without another stomp.
 */
using UnityEngine;

public class Stomp : MonoBehaviour
{
    GameObject player;
    Animator animator;

    public AudioSource[] dead = new AudioSource[8];
    public AudioSource dead1;
    public AudioSource dead2;
    public AudioSource dead3;
    public AudioSource dead4;
    public AudioSource dead5;
    public AudioSource dead6;
    public AudioSource dead7;
    public AudioSource dead8;

    public bool ok = true;
    System.Random rng = new System.Random();
    int cooldown;

    void Start()
    {
        player = gameObject.transform.parent.gameObject;
        dead[0] = dead1;
        dead[1] = dead2;
        dead[2] = dead3;
        dead[3] = dead4;
        dead[4] = dead5;
        dead[5] = dead6;
        dead[6] = dead7;
        dead[7] = dead8;
    }

     private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Stomp" || collision.collider.GetComponent<GroundCheck>() != null)
        {
            // Only raises the value, so a longer helmet invincibility is not cut short.
            if (player.GetComponent<Damage>().invincibility <= 60)
            {
                player.GetComponent<Damage>().invincibility = 60;
            }
            animator = collision.collider.GetComponentInParent<Animator>();
            animator.SetTrigger("Dead");
            collision.collider.transform.parent.transform.position += new Vector3(0, -0.5f, 0);
            if (ok == true)
            {
                // Next(0, 8) gives an index from 0 to 7; Start fills those slots from the eight
                // fields.
                dead[rng.Next(0, 8)].Play();
                ok = false;
            }
            Destroy(collision.gameObject, 0.3f);
            cooldown = 30;
        }
    }

    private void Update()
    {
        if (cooldown > 0)
        {
            cooldown--;
        }
        if (cooldown == 0)
        {
            ok = true;
        }
    }
}
