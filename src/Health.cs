/*
 * Feeds the Viking's current Damage.health into this object's animator every frame, so the Health
 * parameter tracks it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    GameObject viking;
    Animator animator;

     private void Start()
    {
        animator = GetComponent<Animator>();
        viking = GameObject.FindWithTag("Viking");
    }
     
    private void Update()
    {
        animator.SetFloat("Health", viking.GetComponent<Damage>().health);
    }
}
