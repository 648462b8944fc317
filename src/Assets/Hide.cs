using UnityEngine;

public class Hide : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // This only ever hides the sprite; it is not shown again here when the parent reappears.
        if (gameObject.transform.parent.GetComponent<SpriteRenderer>().enabled == false)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
