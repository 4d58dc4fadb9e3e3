/*
 * Wraps the object across the 11.8-unit span from -7.3 to 4.5; for example, x = -7.35 becomes
 * 4.45.
 */
using UnityEngine;

public class ScreenWrap : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.x <= -7.3)
        {
            gameObject.transform.position += new Vector3(11.8f, 0, 0);
        }
        if (gameObject.transform.position.x >= 4.5)
        {
            gameObject.transform.position += new Vector3(-11.8f, 0, 0);
        }
    }
}
