using UnityEngine;

/// <summary>
/// Holds references only; it has no behaviour.
/// </summary>
public class shot_bomb : MonoBehaviour {

	// Use this for initialization
    public GameObject headGame;
    public GameObject hand;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
