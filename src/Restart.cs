/*
 * R resets the run. It sets health back to 3, clears the dead flags on Move and Score, zeroes the
 * score, destroys every Damage-tagged enemy, and restores the spawn templates' speed and rate.
 * Damage then sees health at 3 with done set, and restores the end screen and spawning. Escape
 * quits the application.
 */
using UnityEngine;
using UnityEngine.UI;

public class Restart : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            GameObject.FindWithTag("Viking").GetComponent<Damage>().health = 3;
            GameObject.FindWithTag("Viking").GetComponent<Move>().dead = false;
            GameObject.FindWithTag("Score").GetComponent<Score>().dead = false;
            GameObject.FindWithTag("Score").GetComponent<Score>().score = 0;
            foreach (GameObject faker in GameObject.FindGameObjectsWithTag("Damage"))
            {
                Destroy(faker);
            }
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().FakerLeft.GetComponent<FakerMoveRight>().movementSpeed = 1;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().FakerRight.GetComponent<FakerMoveLeft>().movementSpeed = 1;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().rate = 350;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
