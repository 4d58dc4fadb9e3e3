using UnityEngine;

/// <summary>
/// Removes an object once it passes the left spawn edge at x = -7.3.
/// </summary>
public class FakerExpireLeft : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {
        if (transform.position.x <= -7.3)
        {
            Destroy(gameObject);
        }
    }
}
