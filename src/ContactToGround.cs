/*
 * On touching an object tagged ground, spawns the Effect prefab at this object's position and
 * destroys this object.
 */
using UnityEngine;

public class ContactToGround : MonoBehaviour {
    public GameObject Effect;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.transform.CompareTag("ground"))
        {
            Instantiate(Effect, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
