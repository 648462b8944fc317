using UnityEngine;

public class ShowEnemyHP : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The enemy is this bar's grandparent, so the bar must sit exactly two levels under the
        // object holding AI.
        var enemy = gameObject.transform.parent.gameObject.transform.parent.gameObject;

        float currenthp = enemy.GetComponent<AI>().hp;
        float maxhp = enemy.GetComponent<AI>().maxhp;

        // Negative hp is clamped to a width of 0; for example, 30 of 120 hp gives an x scale of
        // 0.25.
        if ((currenthp / maxhp) <= 0)
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(0, 1, 1);
        }
        else
        {
            gameObject.GetComponent<RectTransform>().localScale = new Vector3(currenthp / maxhp, 1, 1);
        }
    }
}
