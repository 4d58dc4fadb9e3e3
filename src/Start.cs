/*
 * Needs two space presses: the first only arms it, and the second starts Score and SpawnFakers and
 * destroys this object.
 */
using UnityEngine;

public class Start : MonoBehaviour
{
    bool ok;

    void Update()
    {
        if (Input.GetKeyDown("space") && ok == false)
        {
            ok = true;
        }
        else if (Input.GetKeyDown("space") && ok == true)
        {
            GameObject.FindWithTag("Score").GetComponent<Score>().ok = true;
            GameObject.FindWithTag("Sky").GetComponent<SpawnFakers>().ok = true;
            Destroy(gameObject);
        }
    }
}
