/*
 * Removes this object on the first space press.
 */
using UnityEngine;

public class StartIsh : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            Destroy(gameObject);
        }
    }
}
