// The game's two levels, built from the real scripts of src/ and wired as the engine's scenes would
// be. The screen is the 32 x 18 background centred on the origin: x from -16 to 16, y from -9 to 9.
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
    /// <summary>
    /// The level's voidChangeScene: the menu's Play and Quit, or the end menu's Retry and Menu.
    /// </summary>
    public static voidChangeScene Menu;
    /// <summary>
    /// Player 1 and player 2 in level 1, none in the menu.
    /// </summary>
    public static Player1[] Players;
    /// <summary>
    /// How many levels have been built, so the host sees a reload.
    /// </summary>
    public static int Loads;

    /// <summary>
    /// Must run before Engine.Boot, which calls Levels[level] at once; index 0 is the menu and 1
    /// the game, the indices Application.LoadLevel takes.
    /// </summary>
    public static void Register()
    {
        Engine.Levels[0] = BuildMenu;
        Engine.Levels[1] = BuildGame;
    }

    static void BuildMenu()
    {
        // Program.Execute compares Loads before and after its frames and runs one more frame when
        // it changed, so the new level's scripts get Awake, Start and a first Update before the
        // status prints.
        Loads++;
        // Null Players is how Program tells the menu from the game: it then offers play, prints
        // the menu line and refuses p1 and p2 commands.
        Players = null;
        Menu = new GameObject("Menu").AddComponent<voidChangeScene>();
    }

    static GameObject Make(string name, Transform parent, float x, float y)
    {
        GameObject g = new GameObject(name);
        // The parent goes on before the position because the parent setter keeps the world
        // position; the other way round, Make under a parent at x 15 with x -8 would keep world x
        // -8 instead of 7.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static void Box(GameObject g, float width, float height, bool trigger)
    {
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector3(width, height);
        box.isTrigger = trigger;
    }

    static Rigidbody2D Body(GameObject g, float gravityScale)
    {
        Rigidbody2D body = g.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        return body;
    }

    static GameObject Effect(string name, Transform prefabs)
    {
        GameObject g = Make(name, prefabs, 0, 0);
        g.AddComponent<TimeLife>();
        return g;
    }

    static GameObject Crate(string name, Transform prefabs)
    {
        GameObject g = Make(name, prefabs, 0, 0);
        g.tag = "gift";
        // The crate itself is switched off, and Instantiate keeps activeSelf, so each crate clone
        // also starts inactive.
        g.SetActive(false);
        g.AddComponent<gifts_controller>();
        Body(g, 0);
        Box(g, 1, 1, false);
        // The parachute must stay child 0: Program.Status reads GetChild(0) of each crate to print
        // open or folded.
        Make("Parachute", g.transform, 0, 1).SetActive(false);
        Make("Icon", g.transform, 0, 0).AddComponent<SpriteRenderer>().sprite = new Sprite(name + " icon", new Vector3(1, 1));
        return g;
    }

    /// <summary>
    /// A tower at x with its HUD; child 0/0 is the range marker, children 1 and 2 the upgrade pieces.
    /// </summary>
    static GameObject Tower(string name, HealthBar.ChangePlayer player, float x, float marker, GameObject explosion, GameObject electric)
    {
        GameObject g = Make(name, null, x, -1);
        Box(g, 2, 8, true);
        // Range sits at the tower's origin, so the local x marker - x puts Range_Move at world x =
        // marker, y -4: Tower1 at 15 with marker 7 gives local -8, world 7; Tower2 at -15 with
        // marker -7 gives local 8, world -7.
        Make("Range_Move", Make("Range", g.transform, 0, 0).transform, marker - x, -3);
        // The pieces must be children 1 and 2; Program.Status counts how many are active.
        Make("Piece 1", g.transform, 0, 4.5f).SetActive(false);
        Make("Piece 2", g.transform, 0, 5.5f).SetActive(false);
        HealthBar bar = g.AddComponent<HealthBar>();
        bar.Player = player;
        // Bar and text are roots, not children, at the tower's x near the top of the screen, at y
        // 8 and 7.
        bar.Bar = Make(name + " bar", null, x, 8).AddComponent<Image>();
        bar.Tex_Bar = Make(name + " text", null, x, 7).AddComponent<Text>();
        bar.EffectExplosion = explosion;
        bar.EffectElectric = electric;
        return g;
    }

    /// <summary>
    /// A player whose art faces the way of front (-1 left, 1 right): children body, head and hand,
    /// the hand holding the muzzle.
    /// </summary>
    static Player1 Player(Player1.ChangePlayer which, int number, float front, PrimeryPositionObgect.Position_ corner)
    {
        GameObject g = Make("Player" + number, null, 0, 0);
        Make("Body", g.transform, 0, 0);
        Make("Head", g.transform, 0, 0.8f);
        // For player 1 (front -1) the hand is at local x -0.3 and the muzzle a further -0.9 from
        // it, world x -1.2 while the player is at the origin.
        GameObject hand = Make("Hand", g.transform, front * 0.3f, 0.5f);
        GameObject muzzle = Make("Muzzle", hand.transform, front * 0.9f, 0);
        g.AddComponent<PrimeryPositionObgect>().PrimeryPos = corner;
        Player1 p = g.AddComponent<Player1>();
        p.Player = which;
        // "Move1"/"Move2" and "Aim1"/"Aim2" are the axis names Program.Stick sets through
        // Input.SetAxis, so these strings and Stick must agree.
        p.NameHandelling = "Move" + number;
        p.HeadGun = muzzle;
        p.HandGun = hand;
        testjump jump = g.AddComponent<testjump>();
        jump.NameHandelliing = "Aim" + number;
        jump.isPlayerOne = number == 1;
        Body(g, 0).isKinematic = true;
        Box(g, 1, 2, false);
        g.AddComponent<AudioSource>();
        g.AddComponent<Animator>();
        // -front * 12 puts each panel on the side the player faces away from: player 1's at x 12,
        // player 2's at x -12; its three slots sit at local x 0, 1 and 2 and start hidden.
        p.power_panel = Make("Panel" + number, null, -front * 12, 7);
        for (int i = 0; i < 3; i++)
        {
            Make("Slot", p.power_panel.transform, i, 0).AddComponent<Image>().gameObject.SetActive(false);
        }
        return p;
    }

    static void BuildGame()
    {
        Loads++;
        GameObject camera = Make("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        GameObject background = Make("Background", null, 0, 0);
        background.AddComponent<SpriteRenderer>().sprite = new Sprite("background", new Vector3(32, 18));
        CameraFixer fixer = camera.AddComponent<CameraFixer>();
        fixer.cameraComponent = camera.AddComponent<Camera>();
        fixer.referenceTarget = background;
        fixer.referenceSprite = background.GetComponent<SpriteRenderer>();
        // The 40 x 4 ground box spans x -20 to 20 and y -9 to -5, wider than the 32-wide screen.
        GameObject ground = Make("Ground", null, 0, -7);
        ground.tag = "ground";
        Box(ground, 40, 4, false);

        // Prefabs never run; their clones are roots and do.
        Transform prefabs = Make("Prefabs", null, 0, 0).transform;
        // Switching the root off keeps every child out of Engine.Frame's Awake, Start and Update,
        // since FindObjectsOfType only sees objects active in the hierarchy.
        prefabs.gameObject.SetActive(false);
        GameObject explosion = Effect("Explosion", prefabs);
        GameObject electric = Effect("Electric", prefabs);
        GameObject rocket = Make("Rocket", prefabs, 0, 0);
        Body(rocket, 0);
        Box(rocket, 1, 0.4f, true);
        rocket.AddComponent<ContactToGround>().Effect = explosion;
        rocket.AddComponent<ContactBullet>();
        rocket.AddComponent<TimeLife>().Effect = explosion;
        GameObject bomb = Make("ElectricBomb", prefabs, 0, 0);
        Body(bomb, 1);
        Box(bomb, 1.2f, 1.2f, true);
        Box(bomb, 0.4f, 0.4f, false);
        bomb.AddComponent<electric_bomb>();
        bomb.AddComponent<ContactToGround>().Effect = electric;
        bomb.AddComponent<ContactBullet>();

        GameObject tower1 = Tower("Tower1", HealthBar.ChangePlayer.Player1, 15, 7, explosion, electric);
        GameObject tower2 = Tower("Tower2", HealthBar.ChangePlayer.player2, -15, -7, explosion, electric);
        // The players must exist before the loop below, which reads Players[0] and Players[1];
        // player 1 faces left (front -1) with corner right, player 2 the reverse.
        Players = new Player1[] {
            Player(Player1.ChangePlayer.Player1, 1, -1, PrimeryPositionObgect.Position_.right),
            Player(Player1.ChangePlayer.player2, 2, 1, PrimeryPositionObgect.Position_.left) };
        GameObject puff = Effect("GreyPuff", prefabs);
        GameObject powerUp = Effect("PowerUp", prefabs);
        AudioClip rocketSound = new AudioClip("rocket sound");
        AudioClip electricSound = new AudioClip("electric sound");
        foreach (Player1 p in Players)
        {
            p.Anim_1 = Players[0].GetComponent<Animator>();
            p.Anim_2 = Players[1].GetComponent<Animator>();
            p.HealthbarUi_1 = tower1;
            p.HealthbarUi_2 = tower2;
            // Each player gets the marker of its own tower: player 1 the one at x 7, player 2 the
            // one at x -7.
            p.Range_Move = (p == Players[0] ? tower1 : tower2).transform.GetChild(0).GetChild(0);
            p.bullgrey = puff;
            p.Exploasion = explosion;
            p._Elec = electric;
            p._EffectPowerUp = powerUp;
            p.Rocket = rocket;
            p.bomb = bomb;
            p.powerRocket = 1000;
            p.powerBobm = 830;
            p.EffectExplosion = rocketSound;
            p.ElecExplosion = electricSound;
        }

        GameObject endMenu = Make("EndMenu", null, 0, 0);
        // Menu now points at the end menu's voidChangeScene, which Program's retry, menu and quit
        // buttons call.
        Menu = endMenu.AddComponent<voidChangeScene>();
        GameOver over = Make("GameOver", null, 0, 0).AddComponent<GameOver>();
        over.Anim_Player1 = Players[0].GetComponent<Animator>();
        over.Anim_Player2 = Players[1].GetComponent<Animator>();
        // This Animator's "endgame" bool is what Program checks before offering retry and menu and
        // printing the winner.
        over.Anim_Menu = endMenu.AddComponent<Animator>();
        over.WinerName = Make("Winner", endMenu.transform, 0, 2).AddComponent<Text>();

        Instance_gifts gifts = Make("Gifts", null, 0, 0).AddComponent<Instance_gifts>();
        gifts.gifts_refrenc = new GameObject[] { Crate("Towerup", prefabs), Crate("rocket", prefabs), Crate("BOMM_electerici", prefabs) };
        // Left is Tower2 (x -15) and right Tower1 (x 15), crossed against the player numbers.
        gifts.wave_tower_left = tower2;
        gifts.wave_tower_right = tower1;
    }
}
