/*
 * Drives one enemy. While hp is above zero it walks along its local left at speed, turns the desp
 * transform to face whatever is tagged Player, and swaps between two sprites. Once hp reaches zero
 * it disables its collider and destroys itself two seconds later. Other scripts lower hp by
 * writing the field directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI : MonoBehaviour
{
    public GameObject player;
    public Transform desp;
    float canTurn = 0;
    public Sprite s1;
    public Sprite s2;
    public float turn;
    public float canChange;
    public float hp;
    public float maxhp;
    public float speed;

    // Update is called once per frame
    void Update()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (hp > 0)
        {
            transform.Translate(Vector2.left * speed * Time.deltaTime);
            if (desp.position.x < player.transform.position.x && Time.time > canTurn)
            {
                // The 0.5 s lock lets the facing change at most twice a second, even when the two
                // x positions are nearly equal.
                canTurn = Time.time + 0.5f;
                desp.rotation = Quaternion.Euler(0, 180, 0);
            }
            if (desp.position.x > player.transform.position.x && Time.time > canTurn)
            {
                canTurn = Time.time + 0.5f;
                desp.rotation = Quaternion.Euler(0, 0, 0);
            }
            // Animation runs only while turn starts as 1 or 2; any other value leaves the sprite
            // unchanged.
            if (turn == 1 && Time.time > canChange)
            {
                GetComponent<SpriteRenderer>().sprite = s1;
                turn = 2;
                canChange = Time.time + 1.5f;
            }
            else if (turn == 2 && Time.time > canChange)
            {
                GetComponent<SpriteRenderer>().sprite = s2;
                turn = 1;
                canChange = Time.time + 1.5f;
            }
        }
        else
        {
            StartCoroutine(Death());
        }
    }
    IEnumerator Death()
    {
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        
        yield return new WaitForSeconds(2f);
        Destroy(gameObject);
    }
}
