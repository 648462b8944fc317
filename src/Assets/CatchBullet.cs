/*
 * Sits on a child collider of an enemy and lowers the parent's AI hp when a bullet enters, by 10
 * for tag UZI and 25 for AK, then destroys the bullet.
 */
using UnityEngine;

public class CatchBullet : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "UZI")
        {
            gameObject.transform.parent.gameObject.GetComponent<AI>().hp -= 10;
            Destroy(other.gameObject);
            Debug.Log(gameObject);
        }
        if (other.tag == "AK")
        {
            gameObject.transform.parent.gameObject.GetComponent<AI>().hp -= 25;
            Destroy(other.gameObject);
        }


    }
}
