/*
 * Kick hitbox under the player. While the parent's Movement has kick1 set, an enemy that enters or
 * stays in this trigger loses 20 hp.
 */
using UnityEngine;

public class Kicktrigger : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        Transform player = gameObject.transform.parent;
        // Both handlers share the parent's oneattime, so a kick lands at most once per 0.5 s. The
        // first enemy hit pushes oneattime past the current time, which blocks any others in the
        // same frame.
        if (collision.tag == "Enemy" && gameObject.transform.parent.GetComponent<Movement>().kick1 == true && Time.time > gameObject.transform.parent.GetComponent<Movement>().oneattime )
        {
            collision.GetComponent<AI>().hp -= 20;
            player.GetComponent<Movement>().oneattime = Time.time + 0.5f;
        }


    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Enemy" && gameObject.transform.parent.GetComponent<Movement>().kick1 == true && Time.time > gameObject.transform.parent.GetComponent<Movement>().oneattime)
        {
            collision.GetComponent<AI>().hp -= 20;
            gameObject.transform.parent.GetComponent<Movement>().oneattime = Time.time + 0.5f;
        }
    }

}
