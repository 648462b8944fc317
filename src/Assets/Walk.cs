/*
 * Player controller with the same movement and jump rules as Movement. Weapon state is read from
 * the parent's WeaponChange. A click kicks when unarmed, and the kick is resolved by this object's
 * own trigger callbacks for 25 damage. When armed, each click fires one bullet from a single
 * barrel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Walk : MonoBehaviour
{
    public GameObject chara;
    public Sprite lookright;
    public Sprite lookleft;
    public Sprite kickright;
    public Sprite kickleft;
    float canJump;
    public float Health;
    public float maxHP;
    public bool Kick;
    public float oneattime;
    public GameObject bullet;
    public GameObject barrel;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        chara.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        // The weapon name is read once per frame from the parent's WeaponChange.
        var weapon = gameObject.transform.parent.transform.GetComponent<WeaponChange>().lastwpn;
        if (Input.GetKey("d"))
        {
            chara.transform.position += new Vector3(0.1f, 0, 0);
            Quaternion rotation = chara.transform.rotation;
            rotation.y = 0;
            chara.transform.rotation = rotation;
            if (gameObject.transform.parent.transform.GetComponent<WeaponChange>().holdingwpn == true && weapon == "UZI")
            {
                
            }
        }
        if (Input.GetKey("a"))
        {
            chara.transform.position += new Vector3(-0.1f, 0, 0);
            Quaternion rotation = chara.transform.rotation;
            rotation.y = 180;
            chara.transform.rotation = rotation;
            if (gameObject.transform.parent.transform.GetComponent<WeaponChange>().holdingwpn == true && weapon == "UZI")
            {
            }
        }
        if (Input.GetKey("w") )
        {
            if (Time.time > canJump)
            {
                canJump = Time.time + 1f;
                chara.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 5), ForceMode2D.Impulse);
            }
        }
        // Both branches use GetMouseButtonDown, so firing here is one shot per click, with no rate
        // limit.
        if (Input.GetMouseButtonDown(0) && gameObject.transform.parent.transform.GetComponent<WeaponChange>().holdingwpn == false)
        {
            chara.GetComponent<SpriteRenderer>().sprite = kickright;
            // Kick is set here and read by the trigger handlers below.
            Kick = true;
        }
        else if (Input.GetMouseButtonDown(0) && gameObject.transform.parent.transform.GetComponent<WeaponChange>().holdingwpn == true)
        {
            fire();
        }

    }
    /// <summary>
    /// Shows the flash, spawns a bullet at barrel moving 70 units per second along its right axis,
    /// and removes it after 2 s. The flash is hidden 0.2 s later by waitforfire.
    /// </summary>
    void fire()
    {
        
        barrel.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
        // Unlike Movement.fire, the bullet's tag is left as the prefab's tag, and CatchBullet's
        // damage depends on that tag.
        GameObject bulletcreated = Instantiate(bullet, barrel.transform.position, barrel.transform.rotation);
        bulletcreated.GetComponent<Rigidbody2D>().velocity = bulletcreated.transform.right * 70;
        Destroy(bulletcreated, 2);
        StartCoroutine(waitforfire());
    }
    IEnumerator waitforfire()
    {
        yield return new WaitForSeconds(0.2f);
        barrel.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
    }
    /// <summary>
    /// Each hit on an Enemy costs it 25 hp. oneattime is shared between the stay and enter
    /// handlers, so hits are at least 0.5 s apart.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Enemy" && Kick == true && Time.time > oneattime)
        {
            Debug.Log("Kick");
            collision.GetComponent<AI>().hp -= 25;
            oneattime = Time.time + 0.5f;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Enemy" && Kick == true && Time.time > oneattime)
        {
            Debug.Log("Kick");
            collision.GetComponent<AI>().hp -= 25;
            oneattime = Time.time + 0.5f;
        }
    }

}
