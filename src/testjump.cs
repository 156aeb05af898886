/*
 * Simulates a vertical jump with hand-rolled gravity and tilts the object's third child from an
 * input axis. Each frame, nothing runs while the game is paused or jumping is disabled. Otherwise,
 * a button press at rest sets an upward speed, gravity lowers the speed and moves the object, and
 * the object is clamped to a floor 5 units above the screen bottom. The tilt runs last.
 */
using UnityEngine;

public class testjump : MonoBehaviour {

    public string NameHandelliing;
    public float t = .7f;
    public bool isPlayerOne = true;

    float worldScreenHeight;
    float worldScreenBottom;
    float worldScreenLeft;

    public float v;
    public float g;
    public float H;

    float HassaniHeightInScreen ;
    public float OutOfRangeUp = 320f;
    public float OutOfRangeDown = 50f;

    public bool allowJump = true;

    Vector3 fromrotation;
    Vector3 torotation;
    float Y_Axis;
    float rotationZ;
    float sensitivityZ = 10f;

	// Use this for initialization
	void Start () {
        worldScreenHeight = CameraFixer.Reference.worldScreenHeight;
        worldScreenBottom = CameraFixer.Reference.worldScreenBottom;
        worldScreenLeft = CameraFixer.Reference.worldScreenLeft;
        HassaniHeightInScreen = CameraFixer.Reference.worldScreenBottom + 5f;
        // This starting gravity uses the full screen height and is replaced on the first jump.
        g = (8 * worldScreenHeight) / (t * t);
	}
	
	// Update is called once per frame
	void Update () {
        if(GameOver.Self_.GamePause)return;
        if(!allowJump)return;
        if(isPlayerOne && Input.GetKeyDown(KeyCode.Joystick1Button2) && CanJump()){
            Jump();
        }
        if(!isPlayerOne && Input.GetKeyDown(KeyCode.Joystick2Button2) && CanJump()){
            Jump();
        }
        v -= g * Time.deltaTime;
        transform.position += Vector3.up * v * Time.deltaTime;
        if(transform.position.y < HassaniHeightInScreen){
            v = 0;
            transform.position = new Vector3(transform.position.x ,HassaniHeightInScreen,transform.position.z);
        }
        Hand_Handling();
	}

    bool CanJump(){
        // Velocity is zeroed only on landing, so in practice this allows a jump only while resting
        // on the floor.
        return Mathf.Abs(v) < Mathf.Epsilon;
    }

    void Jump(){
        // With v = sqrt(2Hg) = 4H/t, the rise lasts t/2 and the whole jump lasts t. For a screen
        // height of 10 and t = .7: H = 1, g ≈ 16.33 and v ≈ 5.71, giving a peak 1 unit up after
        // .35s.
        H = worldScreenHeight / 10f;
        g = (8 * H) / (t * t);
        v = Mathf.Sqrt(2 * H * g);
    }

    void Hand_Handling(){
        float getInput = Input.GetAxis(NameHandelliing);
        if(Mathf.Abs(getInput) < .013f){
            getInput = 0;
        }
        // The angle accumulates while the axis is held and is clamped to ±45 degrees. It is
        // negated when applied to the child.
        rotationZ += getInput * sensitivityZ * -10f * Time.deltaTime;
        rotationZ = Mathf.Clamp(rotationZ, -45f, 45f);
        transform.GetChild(2).localEulerAngles = new Vector3(transform.GetChild(2).localEulerAngles.x,transform.GetChild(2).localEulerAngles.y,-rotationZ);
    }

}
