/*
 * Two independent components. One moves its object once, at start, to a fixed offset from the
 * bottom-left or bottom-right of the view, using world edges read from CameraFixer.Reference. The
 * other destroys its object 2.5 seconds after start and can spawn an effect where the object
 * stood.
 */
using UnityEngine;
using System.Collections;

public class PrimeryPositionObgect : MonoBehaviour {
    public enum Position_{left,right} 
    public Position_ PrimeryPos = Position_.right;
    // Use this for initialization
    void Start (){

        if(PrimeryPos == Position_.right){
            transform.position = new Vector3(CameraFixer.Reference.worldScreenRight - 2.5f,CameraFixer.Reference.worldScreenBottom + 5f,-.5f);
        }
        if(PrimeryPos == Position_.left){
            transform.position = new Vector3(CameraFixer.Reference.worldScreenLeft + 2.2f,CameraFixer.Reference.worldScreenBottom + 5f,-.5f);
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
}

public class TimeLife : MonoBehaviour {

    public GameObject Effect;
    // Use this for initialization
    void Start () {
        StartCoroutine(DestroyLater());
    }
	
	// Update is called once per frame
	void Update () {
	}

    IEnumerator DestroyLater()
    {
        yield return new WaitForSeconds(2.5f);
        // Destroy takes effect at the end of the frame, so transform.position can still be read
        // for the effect.
        Destroy(gameObject);
        if(Effect != null){
            Instantiate(Effect,transform.position,Quaternion.identity);
        }
    }
}
