using UnityEngine;

public class electric_bomb : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// The bomb is removed on any collision. Destroy takes effect at the end of the frame, so the
    /// body changes below still run.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col)
    {
        Destroy(this.gameObject);
        transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        transform.GetComponent<Rigidbody2D>().isKinematic = true;
    }
}
