using UnityEngine;

public class Spawn : MonoBehaviour
{
    public float rdy;
    public Rigidbody2D enemy;
    public float dropspeed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // One enemy every dropspeed seconds; the starting value of rdy delays the first spawn.
        if (Time.time > rdy)
        {
            Instantiate(enemy, gameObject.transform.position, gameObject.transform.rotation);
            rdy = Time.time + dropspeed;
        }
    }
}
