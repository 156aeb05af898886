/*
 * Drives one of two players, chosen by Player: joystick 1 or 2 buttons and an input axis move it
 * sideways, rotate a queue of up to three collected gifts, and use the front gift as a tower
 * upgrade, a rocket or an electric bomb. Projectiles are tagged by owner so HealthBar,
 * ContactBullet and the other player can tell whose they are. An opponent's bomb freezes input for
 * 3 seconds, lingering past Range_Move drains the own tower's health, and everything stops once
 * GameOver sets GamePause.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player1 : MonoBehaviour {

	public enum ChangePlayer
    {
        Player1, player2,
    }
    public ChangePlayer Player;

    public Animator Anim_1;
    public Animator Anim_2;



	public float Speed = 10;
	private Rigidbody2D MyRigidbody;
	private Transform MyTransform;
	public string NameHandelling;
    
    public float ofsetRange = 0.5f;
	private bool flip= true;
    public float Health = 100;
    //Range,pos
    private float TowerSidePos_X;
    /// <summary>
    /// Drain line: standing beyond it, on the side away from the tower-side limit, starts the
    /// SharjTimer countdown.
    /// </summary>
    public Transform Range_Move;
   
    /// <summary>
    /// Tower bars of each side; the own bar receives upgrades and drain, and its children 1 and 2
    /// are the upgrade parts revealed.
    /// </summary>
    public GameObject HealthbarUi_1;
    public GameObject HealthbarUi_2;
    public AudioClip EffectExplosion;
    public AudioClip ElecExplosion;
    /// <summary>
    /// Facing after the last flip_: true means localScale.x is -1; ShootRocket reads it to choose
    /// the launch direction.
    /// </summary>
    public bool flip_Change;
    /// <summary>
    /// One child slot per held gift, so it needs at least three children.
    /// </summary>
    public GameObject power_panel;
    /// <summary>
    /// Upgrades used so far, 0 to 2; a Towerup gift used after the second is consumed without
    /// effect.
    /// </summary>
    private int count_towerUpgrade;

    //shot
    public GameObject bullgrey;
    public GameObject Exploasion;
    public float powerRocket;
   public GameObject bomb;
   public GameObject Rocket;

    public float powerBobm;
   /// <summary>
   /// Held gifts, front first; button 3 uses index 0. Entries are pooled gift objects, read only
   /// for their name and the sprite of child 1.
   /// </summary>
   public List<GameObject> Gifts = new List<GameObject>();
   public GameObject HeadGun;
    public GameObject HandGun;

    //Freze
    public GameObject _Elec;
    /// <summary>
    /// Seconds of grace left beyond Range_Move before draining starts.
    /// </summary>
    public float SharjTimer = 3;
    public GameObject _EffectPowerUp;
    /// <summary>
    /// Set by an opponent bomb hit; the Player1 side uses Freez_1 and player2 uses Freez_2, each
    /// cleared by CheckFreeze after 3 seconds.
    /// </summary>
    public bool Freez_1 =false;
    private float freez_1Timer = 0;

    public bool Freez_2 = false;
    private float freez_2Timer = 0;


	// Use this for initialization
	void Start ()
    {
        MyTransform = transform;
		MyRigidbody = GetComponent<Rigidbody2D>();
       if(Player == ChangePlayer.Player1)
        {
            // Movement limit on the tower side, pushed ofsetRange past the screen edge. For
            // player2 it is the left limit.
            TowerSidePos_X = CameraFixer.Reference.worldScreenRight + ofsetRange;
        }
        if(Player == ChangePlayer.player2)
        {
            TowerSidePos_X = CameraFixer.Reference.worldScreenLeft - ofsetRange;
        }

	}
	
	// Update is called once per frame
	void Update ()
    {
        // After the round ends nothing here runs, freeze timers included.
        if (GameOver.Self_.GamePause)
        {
            return;
        }
        // Runs before the input blocks, so the frame that ends a freeze already accepts input.
        CheckFreeze();
        #region button_logic
        // Each instance enters only the block matching its Player, and only while that side is not
        // frozen.
        if (Freez_1 == false)
        {
            if (Player == ChangePlayer.Player1)
            {
                if (Input.GetKeyDown(KeyCode.Joystick1Button5))
                {
                    change_right();
                }

                if (Input.GetKeyDown(KeyCode.Joystick1Button4))
                {
                    change_left();
                }

                if (Input.GetKeyDown(KeyCode.Joystick1Button3) && Gifts.Count > 0)
                {
                    // Pooled gifts are Instantiate copies, so their names carry Unity's (Clone)
                    // suffix; a gift with any other name is removed unused.
                    switch (Gifts[0].name)
                    {
                        case "Towerup(Clone)":
                            // At most two upgrades: the counter goes 1 then 2, and UpGradeTower
                            // reveals the matching part before the bar is shifted and healed.
                            if (count_towerUpgrade != 2)
                            {
                                count_towerUpgrade++;
                                UpGradeTower();
                                Instantiate(_EffectPowerUp, new Vector3(HealthbarUi_1.transform.position.x, HealthbarUi_1.transform.position.y + 2, -2), Quaternion.identity);
                                // Shifts the bar's first grandchild 4 units left; player2 shifts
                                // it right.
                                HealthbarUi_1.transform.GetChild(0).GetChild(0).position = new Vector3(HealthbarUi_1.transform.GetChild(0).GetChild(0).position.x - 4, HealthbarUi_1.transform.GetChild(0).GetChild(0).position.y, HealthbarUi_1.transform.GetChild(0).GetChild(0).position.z);
                                HealthbarUi_1.GetComponent<HealthBar>().Hitheal += 30;

                            }
                            break;

                        case "rocket(Clone)":
                            ShootRocket();
                            break;

                        case "BOMM_electerici(Clone)":
                            new_bomb();
                            break;

                        default:
                            break;

                    }
                    // The gift is removed even when the upgrade is refused or unknown. The HUD is
                    // cleared first because TurnOn_PowerHud only switches slots on.
                    Gifts.Remove(Gifts[0]);
                    for (int i = 0; i < power_panel.transform.childCount; i++)
                    {

                        power_panel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    TurnOn_PowerHud();


                }




                // Per-frame step: axis 1, a smoothed frame of 0.02 s and Speed 10 move 0.2 units.
                float Input_Key = Input.GetAxis(NameHandelling) * Time.smoothDeltaTime * Speed;

                Anim_1.SetFloat("move_X", Mathf.Abs(Input_Key));
                // The animator above already got the raw value; tiny drift is zeroed here so it
                // neither moves nor turns the player.
                if (Mathf.Abs(Input_Key) < 0.001f)
                {
                    Input_Key = 0;
                }
                // On this side moving right sets localScale.x to -1 and moving left sets 1;
                // player2 uses the opposite mapping.
                if (Input_Key > 0)
                {

                    flip = true;
                    flip_();

                }

                if (Input_Key < 0)
                {

                    flip = false;
                    flip_();
                }

                transform.position += new Vector3(Input_Key, 0, 0);
                // Keeps x between the left screen edge and the tower-side limit; y and z are
                // unchanged.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, CameraFixer.Reference.worldScreenLeft, TowerSidePos_X), MyTransform.position.y, MyTransform.position.z);
                // Left of Range_Move, SharjTimer counts down 3 seconds, then stays at 0 while the
                // own bar loses 10 health per second, so 5 more seconds cost 50.
                if (transform.position.x < Range_Move.position.x)

                {
                    SharjTimer -= Time.deltaTime;
                    if (SharjTimer <= 0)
                    {
                        SharjTimer = 0;
                        HealthbarUi_1.GetComponent<HealthBar>().Hitheal -= Time.deltaTime * 10;
                    }

                }

                else
                {
                    // Stepping back restores the full 3-second grace at once.
                    SharjTimer = 3;
                }


            }
        }



        // Player2 side: the same steps on joystick 2, with mirrored facing, limits, drain side and
        // bar shift.
        if (Freez_2 == false)
        {
            if (Player == ChangePlayer.player2)
            {
                if (Input.GetKeyDown(KeyCode.Joystick2Button5))
                {
                    change_right();
                }

                if (Input.GetKeyDown(KeyCode.Joystick2Button4))
                {
                    change_left();
                }

                if (Input.GetKeyDown(KeyCode.Joystick2Button3) && Gifts.Count > 0)
                {
                    switch (Gifts[0].name)
                    {
                        case "Towerup(Clone)":
                            if (count_towerUpgrade != 2)
                            {
                                count_towerUpgrade++;
                                UpGradeTower();
                                Instantiate(_EffectPowerUp, new Vector3(HealthbarUi_2.transform.position.x, HealthbarUi_2.transform.position.y + 2, -2), Quaternion.identity);
                                HealthbarUi_2.transform.GetChild(0).GetChild(0).position = new Vector3(HealthbarUi_2.transform.GetChild(0).GetChild(0).position.x + 4, HealthbarUi_2.transform.GetChild(0).GetChild(0).position.y, HealthbarUi_2.transform.GetChild(0).GetChild(0).position.z);
                                HealthbarUi_2.GetComponent<HealthBar>().Hitheal += 30;
                            }
                            break;

                        case "rocket(Clone)":
                            ShootRocket();
                            break;

                        case "BOMM_electerici(Clone)":
                            new_bomb();
                            break;

                        default:
                            break;

                    }
                    Gifts.Remove(Gifts[0]);
                    for (int i = 0; i < power_panel.transform.childCount; i++)
                    {
                        power_panel.transform.GetChild(i).gameObject.SetActive(false);
                    }
                    TurnOn_PowerHud();


                }


                float Input_Key = Input.GetAxis(NameHandelling) * Time.smoothDeltaTime * Speed;
                Anim_2.SetFloat("move_X", Mathf.Abs(Input_Key));
                if (Mathf.Abs(Input_Key) < 0.001f)
                {
                    Input_Key = 0;
                }
                if (Input_Key > 0)
                {

                    flip = false;
                    flip_();

                }

                if (Input_Key < 0)
                {

                    flip = true;
                    flip_();


                }
                transform.position += new Vector3(Input_Key, 0, 0);
                // Here the tower-side limit is the lower bound and the right screen edge the
                // upper.
                transform.position = new Vector3(Mathf.Clamp(transform.position.x, TowerSidePos_X, CameraFixer.Reference.worldScreenRight), MyTransform.position.y, MyTransform.position.z);

                if (transform.position.x > Range_Move.position.x)
                {
                    SharjTimer -= Time.deltaTime;
                    if (SharjTimer <= 0)
                    {
                        SharjTimer = 0;
                        HealthbarUi_2.GetComponent<HealthBar>().Hitheal -= Time.deltaTime * 10;
                    }

                }

                else
                {
                    SharjTimer = 3;
                }
            }

            #endregion
        }

    }

    /// <summary>
    /// Advances freeze timers: while frozen, jumping is off through testjump.allowJump and the walk
    /// animation is held at 0; past 3 seconds the flag clears, jumping returns and the timer
    /// restarts at 0. A second hit while frozen only sets the flag again, so it does not extend the
    /// freeze.
    /// </summary>
    void CheckFreeze()
    {
        if (Freez_1)
        {
            transform.GetComponent<testjump>().allowJump = false;
            Anim_1.SetFloat("move_X", 0);
            freez_1Timer += Time.deltaTime;
            if (freez_1Timer > 3)
            {
                Freez_1 = false;
                transform.GetComponent<testjump>().allowJump = true;
                freez_1Timer = 0;
            }
        }
        if (Freez_2)
        {
            transform.GetComponent<testjump>().allowJump = false;
            freez_2Timer += Time.deltaTime;
            Anim_2.SetFloat("move_X", 0);
            if (freez_2Timer > 3)
            {
                transform.GetComponent<testjump>().allowJump = true;
                Freez_2 = false;
                freez_2Timer = 0;
            }
        }
    }
    /// <summary>
    /// Mirrors the sprite by setting localScale.x to exactly -1 or 1, keeping y and z, and records
    /// the result in flip_Change.
    /// </summary>
    void flip_()
    {
        Vector3 flip_Scale = transform.localScale;
        if (flip == true)
        {

            flip_Scale.x = -1;
            flip_Change = true;
            transform.localScale = flip_Scale;
        }
        if (flip == false)
        {

            flip_Scale.x = 1;
            flip_Change = false;
            transform.localScale = flip_Scale;
        }
    }
    /// <summary>
    /// Shows one HUD slot per held gift with the sprite of its child 1; it only switches slots on,
    /// so callers that shrink Gifts hide all slots first.
    /// </summary>
    void TurnOn_PowerHud()
    {
        for (int i = 0; i < Gifts.Count; i++)
        {

            power_panel.transform.GetChild(i).gameObject.SetActive(true);
            power_panel.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().sprite = Gifts[i].transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
        }
    }
    /// <summary>
    /// Moves the front gift to the back by swapping it forward step by step: A,B,C becomes B,A,C
    /// then B,C,A. With 0 or 1 gifts nothing changes.
    /// </summary>
    void change_right()
    {
        GameObject tempGift;
        for (int i = 0; i < Gifts.Count - 1; i++)
        {
            tempGift = Gifts[i];
            Gifts[i] = Gifts[i + 1];
            Gifts[i + 1] = tempGift;
        }
        TurnOn_PowerHud();
    }

    /// <summary>
    /// Moves the last gift to the front by swapping it backward: A,B,C becomes A,C,B then C,A,B.
    /// </summary>
    void change_left()
    {
        GameObject tempGift;
        for (int i = Gifts.Count - 1; i > 0; i--)
        {
            tempGift = Gifts[i];
            Gifts[i] = Gifts[i - 1];
            Gifts[i - 1] = tempGift;
        }
        TurnOn_PowerHud();
    }
    /// <summary>
    /// Reveals bar child 1 after the first upgrade and child 2 after the second; callers increment
    /// count_towerUpgrade first.
    /// </summary>
    void UpGradeTower()
    {
        if (Player == ChangePlayer.Player1)
        {

            switch (count_towerUpgrade)
            {
                case 1:

                    HealthbarUi_1.transform.GetChild(1).gameObject.SetActive(true);

                    break;
                case 2:
                    HealthbarUi_1.transform.GetChild(2).gameObject.SetActive(true);
                    break;

            }

        }
        if (Player == ChangePlayer.player2)
        {

            switch (count_towerUpgrade)
            {
                case 1:

                    HealthbarUi_2.transform.GetChild(1).gameObject.SetActive(true);

                    break;
                case 2:
                    HealthbarUi_2.transform.GetChild(2).gameObject.SetActive(true);
                    break;

            }

        }
    }
    /// <summary>
    /// Spawns a rocket at HeadGun's x and y with z -2, rotated like HandGun, tags it for its owner
    /// and pushes it by powerRocket along the facing.
    /// </summary>
    void ShootRocket()
    {
        GameObject rocket = Instantiate(Rocket, new Vector3(HeadGun.transform.position.x, HeadGun.transform.position.y, -2), HandGun.transform.rotation);
        if (Player == ChangePlayer.Player1)
        {
            rocket.tag = "rocketp1";
            // flip_Change false, meaning this side last moved left: the rocket is mirrored, pushed
            // along its negative right vector, and the launch sound plays.
            if (flip_Change == false)
            {
                GetComponent<AudioSource>().clip = EffectExplosion;
                GetComponent<AudioSource>().Play();
                Vector3 flip_Scale = transform.localScale;
                flip_Scale.x = -1;
                rocket.transform.localScale = flip_Scale;
                rocket.GetComponent<Rigidbody2D>().AddForce(-powerRocket * rocket.transform.right);
            }


            // Facing right: the z rotation is negated instead of mirroring scale, and the push is
            // along the positive right vector.
            if (flip_Change == true)
            {

                rocket.transform.eulerAngles = new Vector3(rocket.transform.eulerAngles.x, rocket.transform.eulerAngles.y, -1 * rocket.transform.eulerAngles.z);
                rocket.GetComponent<Rigidbody2D>().AddForce(powerRocket * rocket.transform.right);

            }

        }

        if (Player == ChangePlayer.player2)
        {
            // For player2, flip_Change false means it last moved right: the rocket keeps scale x 1
            // and goes along +right; with true it is mirrored, its z rotation negated and it goes
            // along -right.
            rocket.tag = "rocketp2";
            if (flip_Change == false)
            {
                GetComponent<AudioSource>().clip = EffectExplosion;
                GetComponent<AudioSource>().Play();
                Vector3 flip_Scale = transform.localScale;
                flip_Scale.x = 1;
                rocket.transform.localScale = flip_Scale;
                rocket.GetComponent<Rigidbody2D>().AddForce(powerRocket * rocket.transform.right);
            }
            if (flip_Change == true)
            {
                Vector3 flip_Scale = transform.localScale;
                flip_Scale.x = -1;
                rocket.transform.localScale = flip_Scale;
                rocket.transform.eulerAngles = new Vector3(rocket.transform.eulerAngles.x, rocket.transform.eulerAngles.y, -1 * rocket.transform.eulerAngles.z);
                rocket.GetComponent<Rigidbody2D>().AddForce(-powerRocket * rocket.transform.right);
            }
        }
    }

    /// <summary>
    /// Plays the electric sound, spawns a bomb tagged for its owner and pushes it along HandGun's
    /// right vector, with the x part times localScale.x and divided by 1.1; player 1 negates the
    /// whole vector. Example: right (1, 0.5, 0), scale.x 1, powerBobm 100 gives (-90.9, -50, 0) for
    /// player 1.
    /// </summary>
    void new_bomb()
    {
        if (Player == ChangePlayer.Player1)
        {
            GetComponent<AudioSource>().clip = ElecExplosion;
            GetComponent<AudioSource>().Play();
            GameObject electricBomb = Instantiate(bomb, new Vector3(HeadGun.transform.position.x, HeadGun.transform.position.y, -2), bomb.transform.rotation);
            electricBomb.tag = "bombelec1";
            electricBomb.GetComponent<Rigidbody2D>().AddForce(-powerBobm * new Vector3(HandGun.transform.right.x * transform.localScale.x / 1.1f, HandGun.transform.right.y, HandGun.transform.right.z));

        }
        if (Player == ChangePlayer.player2)
        {
            GetComponent<AudioSource>().clip = ElecExplosion;
            GetComponent<AudioSource>().Play();
            // This bomb keeps HeadGun's own z, where player 1's uses -2.
            GameObject electricBomb = Instantiate(bomb, HeadGun.transform.position, bomb.transform.rotation);
            electricBomb.tag = "bombelec2";
            electricBomb.GetComponent<Rigidbody2D>().AddForce(powerBobm * new Vector3(HandGun.transform.right.x * transform.localScale.x / 1.1f, HandGun.transform.right.y, HandGun.transform.right.z));

        }
    }
    /// <summary>
    /// A touching gift leaves a bullgrey effect and joins the queue only while fewer than three are
    /// held, but returns to the pool either way, which also schedules the next drop.
    /// </summary>
    void OnCollisionEnter2D(Collision2D Col)
    {
        if (Col.transform.CompareTag("gift"))
        {
            Instantiate(bullgrey, new Vector3(Col.transform.position.x, Col.transform.position.y, -2), Quaternion.identity);
            if (Gifts.Count != 3)
            {
                Gifts.Add(Col.gameObject);
                TurnOn_PowerHud();
            }
            Instance_gifts.Reference.ReturnToPool(Col.gameObject);



        }
    }
    /// <summary>
    /// Opponent projectiles reaching the player: a rocket only explodes and is destroyed, with no
    /// health change here, while a bomb also starts a 3-second freeze; own projectiles are ignored.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (Player == ChangePlayer.Player1)
        {
            if (other.transform.CompareTag("rocketp2"))
            {
                Instantiate(Exploasion, new Vector3(other.transform.position.x, other.transform.position.y, -2), Quaternion.identity);
                Destroy(other.gameObject);
            }
            if (other.transform.CompareTag("bombelec2"))
            {
                Freez_1 = true;
                Instantiate(_Elec, new Vector3(other.transform.position.x, other.transform.position.y, -2), Quaternion.identity);
                Destroy(other.gameObject);
            }
        }

        if (Player == ChangePlayer.player2)
        {
            if (other.transform.CompareTag("rocketp1"))
            {
                Instantiate(Exploasion, new Vector3(other.transform.position.x, other.transform.position.y, -2), Quaternion.identity);
                Destroy(other.gameObject);
            }

            if (other.transform.CompareTag("bombelec1"))
            {
                Freez_2 = true;
                Instantiate(_Elec, new Vector3(other.transform.position.x, other.transform.position.y, -2), Quaternion.identity);
                Destroy(other.gameObject);
            }
        }
    }
}
