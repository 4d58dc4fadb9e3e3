/*
 * Drives enemy and pickup spawning from the score that Score pushes in each frame, while ok is
 * set. On each multiple of rate it spawns one enemy on a random side. It then shortens rate and
 * raises both templates' speed, so later enemies come sooner and move faster. Every 1000 points it
 * sends a pickup across from a random side: a heart if the Viking is hurt, otherwise a helmet or a
 * fish.
 */
using UnityEngine;

public class SpawnFakers : MonoBehaviour
{
    public float score;
    /// <summary>
    /// Score frames between spawns, shrinking by 5 per spawn. Example: a spawn at 350 leaves rate
    /// at 345, giving the next spawn at 690; rate then becomes 340, giving the next at 1020.
    /// </summary>
    public int rate = 350;
    public GameObject FakerLeft;
    public GameObject FakerRight;
    public GameObject heart;
    public GameObject helmet;
    public GameObject fish;
    public bool ok;

    GameObject faker;
    GameObject power;
    System.Random rng = new System.Random();

    private void Update()
    {
        // Fires on every frame where score is a multiple of rate; with the score at zero it fires
        // once, on the frame play starts.
        if (score % rate == 0 && ok == true)
        {
            if (rng.Next(0, 2) == 0)
            {
                // Left-side enemies carry FakerMoveRight and right-side ones carry FakerMoveLeft,
                // which matches the speed changes below.
                faker = Instantiate(FakerLeft, new Vector3(-7.3f, -2, 0), Quaternion.identity);
            }
            else
            {
                faker = Instantiate(FakerRight, new Vector3(4.5f, -2, 0), Quaternion.identity);
            }

            // Stops at 5; stepping down by 5 from the start value of 350 never reaches zero, so
            // the modulo above stays valid.
            if (rate > 5)
            {
                rate -= 5;
            }
            
            // Raising the template's speed means every later instance starts faster; starting from
            // 1, each cap allows about 60 steps of 0.1 up to about 7.
            if (FakerRight.GetComponent<FakerMoveLeft>().movementSpeed < 7)
            {
                FakerRight.GetComponent<FakerMoveLeft>().movementSpeed += 0.1f;
            }

            if (FakerLeft.GetComponent<FakerMoveRight>().movementSpeed < 7)
            {
                FakerLeft.GetComponent<FakerMoveRight>().movementSpeed += 0.1f;
            }
        }

        // The score != 0 check keeps the first frame, where 0 % 1000 is 0, from spawning a pickup.
        if (score % 1000 == 0 && score != 0 && ok == true)
        {
            if (GameObject.FindWithTag("Viking").GetComponent<Damage>().health < 3)
            {
                if (rng.Next(0,2)==0)
                {
                    power = Instantiate(heart, new Vector3(-7.3f, -0.75f, 0), Quaternion.identity);
                    power.AddComponent<MoveRight>();
                    // Each pickup gets a mover plus the matching expiry, so it is destroyed once
                    // it reaches the far edge.
                    power.AddComponent<FakerExpireRight>();
                }
                else
                {
                    power = Instantiate(heart, new Vector3(4.5f, -0.75f, 0), Quaternion.identity);
                    power.AddComponent<MoveLeft>();
                    power.AddComponent<FakerExpireLeft>();
                }
            }
            else
            {
                if (rng.Next(0, 2) == 0)
                {
                    if (rng.Next(0, 2) == 0)
                    {
                        power = Instantiate(helmet, new Vector3(-7.3f, -0.75f, 0), Quaternion.identity);
                        power.AddComponent<MoveRight>();
                        power.AddComponent<FakerExpireRight>();
                    }
                    else
                    {
                        power = Instantiate(helmet, new Vector3(4.5f, -0.75f, 0), Quaternion.identity);
                        power.AddComponent<MoveLeft>();
                        power.AddComponent<FakerExpireLeft>();
                    }
                }
                else
                {
                    if (rng.Next(0, 2) == 0)
                    {
                        power = Instantiate(fish, new Vector3(-7.3f, -0.75f, 0), Quaternion.identity);
                        power.AddComponent<MoveRight>();
                        power.AddComponent<FakerExpireRight>();
                    }
                    else
                    {
                        power = Instantiate(fish, new Vector3(4.5f, -0.75f, 0), Quaternion.identity);
                        power.AddComponent<MoveLeft>();
                        power.AddComponent<FakerExpireLeft>();
                    }
                }
            }
        }
    }
}
