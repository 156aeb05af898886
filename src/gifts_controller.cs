/*
 * Runs on each pooled gift: 12 seconds after its first Start it asks Instance_gifts for one more
 * drop, open_parachute shows child 0 and slows the fall, and touching ground hides child 0 again.
 */
using UnityEngine;
using System.Collections;

public class gifts_controller : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        StartCoroutine(wait_for_new());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator wait_for_new()
    {
        yield return new WaitForSeconds(12);
        Instance_gifts.Reference.instance_new_gift();
    }
    public IEnumerator open_parachute(float t)
    {
        yield return new WaitForSeconds(t);
        transform.GetChild(0).gameObject.SetActive(true);
        // With gravity off and vertical speed quartered, the gift keeps drifting down at the
        // slower speed.
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y / 4);

    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.tag == "ground")
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
