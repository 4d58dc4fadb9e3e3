/*
 * On the first V press it moves the Fur object down 3 units. On the second it moves Wasteland down
 * 3 units and disables this component, so later presses do nothing. Both objects are looked up
 * once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunnyText : MonoBehaviour
{
    GameObject fur;
    GameObject wasteland;
    bool ok;

    // Start is called before the first frame update
    void Start()
    {
        fur = GameObject.FindWithTag("Fur");
        wasteland = GameObject.FindWithTag("Wasteland");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("v"))
        {
            if (ok == false)
            {
                fur.transform.position += new Vector3(0, -3, 0);
                ok = true;
            }
            else
            {
                wasteland.transform.position += new Vector3(0, -3, 0);
                gameObject.GetComponent<FunnyText>().enabled = false;
            }
        }
    }
}
