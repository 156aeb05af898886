/*
 * When this object's trigger meets a rocket or electric bomb of either player, both are destroyed,
 * so the shots cancel each other.
 */
using UnityEngine;

public class ContactBullet: MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag=="rocketp1"|| other.transform.tag == "rocketp2")
        {
            Destroy(this.gameObject);
            Destroy(other.gameObject);

        }
        if (other.transform.tag == "bombelec1" || other.transform.tag == "bombelec2")
        {
            Destroy(this.gameObject);
            Destroy(other.gameObject);

        }
    }
}
