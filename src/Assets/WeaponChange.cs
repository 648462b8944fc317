/*
 * Equips weapons by key, 1 for UZI and 2 for AK. It hides the previously shown weapon child, shows
 * the chosen one, sets the holding sprite and records the choice in holdingwpn and lastwpn.
 * Movement and Walk read both fields, and Movement clears them when dropping a weapon.
 */
using UnityEngine;

public class WeaponChange : MonoBehaviour
{
    public GameObject UZI;
    public GameObject AK;
    public string lastwpn;
    public bool holdingwpn;
    public Sprite holdsprite;
    public Sprite HoldAK;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("1"))
        {
            // With nothing held there is no previous weapon to hide, so only the new one is shown.
            if (lastwpn == null || lastwpn == string.Empty)
            {
                Debug.Log("Success");
                UZI.GetComponent<SpriteRenderer>().enabled = true;
                gameObject.GetComponent<SpriteRenderer>().sprite = holdsprite;
                holdingwpn = true;
                lastwpn = ("UZI");
            }
            else
            {
                // The previous weapon is looked up as a child by name, so each value stored in
                // lastwpn must equal a child object's name. GetKey repeats this every frame while
                // the key is held; re-equipping the same weapon hides it and then shows it again,
                // with the same end result.
                gameObject.transform.Find(lastwpn).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                UZI.GetComponent<SpriteRenderer>().enabled = true;
                gameObject.GetComponent<SpriteRenderer>().sprite = holdsprite;
                holdingwpn = true;
                lastwpn = ("UZI");
            }
        }
        if (Input.GetKey("2"))
        {
            if (lastwpn == null || lastwpn == string.Empty)
            {
                Debug.Log("Success");
                AK.GetComponent<SpriteRenderer>().enabled = true;
                gameObject.GetComponent<SpriteRenderer>().sprite = HoldAK;
                holdingwpn = true;
                lastwpn = ("AK");
            }
            else
            {
                gameObject.transform.Find(lastwpn).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                AK.GetComponent<SpriteRenderer>().enabled = true;
                gameObject.GetComponent<SpriteRenderer>().sprite = HoldAK;
                holdingwpn = true;
                lastwpn = ("AK");
            }
        }
    }
}
