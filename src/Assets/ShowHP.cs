using UnityEngine;

public class ShowHP : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float currenthp = player.GetComponentInChildren<Movement>().Health;
        float maxhp = player.GetComponentInChildren<Movement>().maxHP;

        // Width is Health over maxHP, clamped at 0 when Health is negative; for example, 75 of 100
        // gives 0.75.
        if( (currenthp / maxhp) <= 0)
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(currenthp / maxhp, 1, 1);
        }
    }
}
