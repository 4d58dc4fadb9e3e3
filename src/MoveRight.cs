/*
 * Slides the object right at a constant movementSpeed units per second.
 */
using UnityEngine;

public class MoveRight : MonoBehaviour
{
    public float movementSpeed = 1.5f;

    private void Update()
    {
        transform.position += (new Vector3(1, 0, 0)) * Time.deltaTime * movementSpeed;
    }
}
