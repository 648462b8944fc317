/*
 * Player controller working on the chara object. Keys a and d move it 0.1 units per frame and flip
 * its facing, and w jumps. Z drops the held weapon. Left click kicks when unarmed and fires when
 * armed. Weapon state is read from and written to WeaponChange on chara: lastwpn selects the
 * barrel, fire rate and bullet tag. Health is lowered by Dmg, and at zero the scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Movement : MonoBehaviour
{
    public GameObject chara;
    public Sprite lookright;
    public Sprite lookleft;
    public Sprite kickright;
    public Sprite kickleft;
    float canJump;
    public float Health;
    public float maxHP;
    public bool kick1;
    public float oneattime;
    public Sprite sprite;
    public Sprite spritewpn;
    public GameObject bullet;
    public GameObject barrel;
    public GameObject barrelAK;
    public GameObject brl;
    public bool canshoot = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Rebuilds chara's rotation from this object's Y angle each frame, before the a and d keys
        // overwrite it.
        chara.transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        string weapon = chara.GetComponent<WeaponChange>().lastwpn;
        if (Input.GetKey("d"))
        {
            chara.transform.position += new Vector3(0.1f, 0, 0);
            Quaternion rotation = chara.transform.rotation;
            rotation.y = 0;
            chara.transform.rotation = rotation;
            if (chara.GetComponent<WeaponChange>().holdingwpn == true && weapon == "UZI")
            {
                
            }
        }
        if (Input.GetKey("a"))
        {
            chara.transform.position += new Vector3(-0.1f, 0, 0);
            Quaternion rotation = chara.transform.rotation;
            rotation.y = 180;
            chara.transform.rotation = rotation;
            if (chara.GetComponent<WeaponChange>().holdingwpn == true && weapon == "UZI")
            {
            }
        }
        if (Input.GetKey("w"))
        {
            if (Time.time > canJump)
            {
                // Jump cooldown: with w held, a 5-unit impulse is applied at most once per second.
                canJump = Time.time + 1f;
                chara.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 5), ForceMode2D.Impulse);
            }
        }
        // Drop: the held weapon's child is found by the name in lastwpn and hidden. lastwpn is
        // cleared so WeaponChange treats the next pick as a first pick.
        if (Input.GetKey("z") && chara.GetComponent<WeaponChange>().holdingwpn == true)
        {
            Transform Weapons = chara.transform.Find(chara.GetComponent<WeaponChange>().lastwpn);
            Weapons.GetComponent<SpriteRenderer>().enabled = false;
            chara.GetComponent<WeaponChange>().lastwpn = string.Empty;
            chara.GetComponent<WeaponChange>().holdingwpn = false;
            chara.gameObject.GetComponent<SpriteRenderer>().sprite = lookright;
        }
        // GetMouseButtonDown starts one kick per click, while GetMouseButton fires for as long as
        // the button is held. The autofire rate then comes from canshoot.
        if (Input.GetMouseButtonDown(0) && chara.GetComponent<WeaponChange>().holdingwpn == false)
        {
            chara.GetComponent<SpriteRenderer>().sprite = kickright;
            // kick1 is read by Kicktrigger. The timer coroutine clears it after 0.2 s.
            kick1 = true;
            StartCoroutine(timer());
        }
        else if(Input.GetMouseButton(0) && chara.transform.GetComponent<WeaponChange>().holdingwpn == true)
        {
            fire();
        }
        if (Health <= 0)
        {
            chara.GetComponent<BoxCollider2D>().enabled = false;
            // Removing the collider first keeps the player from being hit again during the 1.5 s
            // before the current level reloads.
            StartCoroutine(untilreset());
        }
    }
    IEnumerator untilreset()
    {
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Kick window: kick1 is true for 0.2 s. After another 0.9 s, 1.1 s in total, the sprite is
    /// restored to the armed or unarmed pose, based on holdingwpn at that moment.
    /// </summary>
    IEnumerator timer()
    {
        yield return new WaitForSeconds(0.2f);
        kick1 = false;
        yield return new WaitForSeconds(0.9f);
        if(GetComponentInChildren<WeaponChange>().holdingwpn == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = sprite;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = spritewpn;
        }
    }
    /// <summary>
    /// Fires one bullet if canshoot allows. It shows the weapon's "Fire" flash, spawns the bullet
    /// at that weapon's barrel, and starts the coroutines that hide the flash and reopen canshoot.
    /// </summary>
    void fire()
    {
        if(canshoot == true)
        {
            canshoot = false;
            if (chara.GetComponent<WeaponChange>().lastwpn == "UZI")
            {
                barrel.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
            }
            if (chara.GetComponent<WeaponChange>().lastwpn == "AK")
            {
                barrelAK.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = true;
            }
            if (chara.GetComponent<WeaponChange>().lastwpn == "UZI")
            {
                // brl keeps the last chosen barrel, so its position and rotation place the new
                // bullet.
                brl = barrel;
            }
            if (chara.GetComponent<WeaponChange>().lastwpn == "AK")
            {
                brl = barrelAK;
            }
            GameObject bulletcreated = Instantiate(bullet, brl.transform.position, brl.transform.rotation);
            // The bullet is tagged with the weapon name. CatchBullet reads this tag to choose 10
            // or 25 damage, so lastwpn values must match those tags.
            bulletcreated.tag = chara.GetComponent<WeaponChange>().lastwpn;
            // The bullet travels at 70 units per second along its own right axis, which comes from
            // the barrel's rotation. It is destroyed after 2 s, roughly 140 units of flight.
            bulletcreated.GetComponent<Rigidbody2D>().velocity = bulletcreated.transform.right * 70;
            Destroy(bulletcreated, 2);
            StartCoroutine(autof());
            StartCoroutine(waitforfire());
        }
        
        
    }
    /// <summary>
    /// Hides the flash after 0.2 s, on whichever weapon is held at that time.
    /// </summary>
    IEnumerator waitforfire()
    {
        yield return new WaitForSeconds(0.2f);
        if (chara.GetComponent<WeaponChange>().lastwpn == "UZI")
        {
            barrel.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
        }
        if (chara.GetComponent<WeaponChange>().lastwpn == "AK")
        {
            barrelAK.transform.parent.Find("Fire").GetComponent<SpriteRenderer>().enabled = false;
        }
    }
    /// <summary>
    /// Sets the fire rate by reopening canshoot: after 0.05 s for UZI, at most about 20 shots a
    /// second, or 0.5 s for AK, 2 a second. If lastwpn is neither, canshoot stays false.
    /// </summary>
    IEnumerator autof()
    {
        if (chara.GetComponent<WeaponChange>().lastwpn == "UZI")
        {
            yield return new WaitForSeconds(0.05f);
            canshoot = true;
        }
        if (chara.GetComponent<WeaponChange>().lastwpn == "AK")
        {
            yield return new WaitForSeconds(0.5f);
            canshoot = true;
        }
    }


}
