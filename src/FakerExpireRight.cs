using UnityEngine;

/// <summary>
/// Removes an object once it passes the right spawn edge at x = 4.5.
/// </summary>
public class FakerExpireRight : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        if (transform.position.x >= 4.5)
        {
            Destroy(gameObject);
        }
    }
}
