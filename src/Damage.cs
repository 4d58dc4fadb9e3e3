/*
 * Tracks the player's health, taking one point per contact with an object tagged Damage and then
 * blocking further hits for a 120-frame countdown. Update watches health. At zero or below it runs
 * the death sequence: it stops Move, Score and spawning, and slides the end-screen objects down 4
 * units. Once health is back to 3 or more, it undoes that sequence. The done flag makes each
 * sequence run only on the transition, not every frame.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    public float health = 3;
    public float invincibility = 0;
    public bool done = false;

    public AudioSource damage;

    Animator animator;

    // Start is called before the first frame update
    private void Start()
    {
        animator = GetComponent<Animator>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Exact equality works because invincibility only changes in whole steps from whole
        // values, for example 120 down to 0; other scripts also set whole values such as 60 or
        // 700.
        if (collision.collider.tag == "Damage" && invincibility == 0)
        {
            damage.Play();             
            health--;
            animator.SetTrigger("Damage");
            invincibility = 120;
        }
    }

    private void Update()
    {
        if (invincibility > 0)
        {
            // Counts frames, not seconds, so how long the window lasts depends on frame rate.
            invincibility--;
        }

        if (health <= 0 && done == false)
        {
            animator.SetBool("Dead", true);
            gameObject.GetComponent<Move>().dead = true;
            GameObject.FindWithTag("Score").GetComponent<Score>().dead = true;
            GameObject.FindWithTag("GameOver").transform.position += new Vector3(0, -4, 0);
            GameObject.FindWithTag("Restart").transform.position += new Vector3(0, -4, 0);
            GameObject.FindWithTag("EndScore").transform.position += new Vector3(0, -4, 0);
            GameObject.FindWithTag("Highscore").transform.position += new Vector3(0, -4, 0);
            // These change the templates SpawnFakers instantiates from, so speed and spawn rate
            // return to their start values for the next run.
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().FakerLeft.GetComponent<FakerMoveRight>().movementSpeed = 1;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().FakerRight.GetComponent<FakerMoveLeft>().movementSpeed = 1;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().rate = 350;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().ok = false;
            done = true;
        }

        if (health >= 3f && done == true)
        {
            if (transform.rotation != Quaternion.identity)
            {
                transform.rotation = Quaternion.identity;
            }
            animator.SetBool("Dead", false);
            GameObject.FindWithTag("GameOver").transform.position += new Vector3(0, 4, 0);
            GameObject.FindWithTag("Restart").transform.position += new Vector3(0, 4, 0);
            GameObject.FindWithTag("EndScore").transform.position += new Vector3(0, 4, 0);
            GameObject.FindWithTag("Highscore").transform.position += new Vector3(0, 4, 0);
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().ok = true;
            done = false;
        }
    }
}
