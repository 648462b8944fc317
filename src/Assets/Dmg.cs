/*
 * While the Player stays inside this trigger, subtracts dmg from the Movement found in its
 * children, at most once every 1.5 seconds.
 */
using UnityEngine;

public class Dmg : MonoBehaviour
{
    public float canAttac;
    public float dmg;

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (Time.time > canAttac)
            {
                other.gameObject.GetComponentInChildren<Movement>().Health -= dmg;
                canAttac = Time.time + 1.5f;
            }
        }
    }
}
