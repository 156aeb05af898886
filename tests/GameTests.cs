// One short test a job of ../shared/JOBS.md, then the rules the jobs rest on. Each loads the levels
// through the example's own builders and feeds typed commands as the program does.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in is static: no two tests may run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The players, pool and engine are static and outlive a test, so every test after the first
/// rebuilds them through Play before asserting anything.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Both players are Player1 components, told apart only by their slot in Levels.Players; after
    /// a return to the menu Levels.Players is null, so these getters work only while the game level
    /// is loaded.
    /// </summary>
    static Player1 P1 { get { return Levels.Players[0]; } }
    static Player1 P2 { get { return Levels.Players[1]; } }
    static Instance_gifts Pool { get { return Instance_gifts.Reference; } }

    /// <summary>
    /// Boots on level 0, the menu, and the play command moves to level 1, where the game runs;
    /// seeding Random first keeps crate drop positions the same between runs.
    /// </summary>
    static void Play()
    {
        Levels.Register();
        UnityEngine.Random.InitState(1);
        Engine.Boot(0);
        Run("play");
    }

    /// <summary>
    /// Each command must be accepted; Program.Execute gives false for one that does not apply, as
    /// retry does while play goes on, and the command text becomes the failure message.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.True(Program.Execute(command), command);
        }
    }

    /// <summary>
    /// The choice compares with P1, so P1 reads HealthbarUi_1 and any other player HealthbarUi_2.
    /// </summary>
    static HealthBar Tower(Player1 p)
    {
        return (p == P1 ? p.HealthbarUi_1 : p.HealthbarUi_2).GetComponent<HealthBar>();
    }

    static string[] Gifts(Player1 p)
    {
        return p.Gifts.ConvertAll(g => g.name).ToArray();
    }

    /// <summary>
    /// Slot i of the power panel shows the icon of Gifts[i], so the panel follows the inventory's
    /// order.
    /// </summary>
    static Image Slot(Player1 p, int i)
    {
        return p.power_panel.transform.GetChild(i).GetComponent<Image>();
    }

    /// <summary>
    /// Child 1 of a crate carries its icon; child 0 is the parachute checked in the drop test.
    /// </summary>
    static Sprite Icon(GameObject crate)
    {
        return crate.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite;
    }

    static GameObject Give(Player1 p, string crate)
    {
        return Place(crate, p.transform.position);
    }

    /// <summary>
    /// Takes the pooled crate of that name out as the pool drops one, and puts it there.
    /// </summary>
    static GameObject Place(string crate, Vector3 at)
    {
        // Pooled crates are named after their prefab plus "(Clone)"; if no inactive crate of that
        // name is left, Find gives null and SetActive below throws.
        GameObject g = Pool.disable_gifts_prefabs.Find(c => c.name == crate + "(Clone)");
        Pool.disable_gifts_prefabs.Remove(g);
        Pool.enable_gifts_prefabs.Add(g);
        g.SetActive(true);
        g.transform.position = at;
        // One zero-length step lets the engine run contacts, so a crate put on a player is already
        // picked up or lost when this returns.
        Run("wait 0");
        return g;
    }

    /// <summary>
    /// Each left or right command is expected to move the player; x must be reachable inside the
    /// screen bounds of ±16.5, or the loop never ends.
    /// </summary>
    static void WalkTo(Player1 p, float x)
    {
        string n = p == P1 ? "p1 " : "p2 ";
        while (Mathf.Abs(p.transform.position.x - x) > 0.2f)
        {
            Run(n + (p.transform.position.x > x ? "left" : "right"));
        }
        Run(n + "stop");
    }

    /// <summary>
    /// Live rockets and bombs of both players are counted through their four tags, so 0 means every
    /// shot has gone.
    /// </summary>
    static int Shots()
    {
        return GameObject.FindGameObjectsWithTag("rocketp1").Length + GameObject.FindGameObjectsWithTag("rocketp2").Length
            + GameObject.FindGameObjectsWithTag("bombelec1").Length + GameObject.FindGameObjectsWithTag("bombelec2").Length;
    }

    /// <summary>
    /// Effects are found by their TimeLife component and prefab clone name; the last test shows
    /// TimeLife removes them after about 2.5 s.
    /// </summary>
    static int Effects(string name)
    {
        return Array.FindAll(UnityEngine.Object.FindObjectsOfType<TimeLife>(), t => t.gameObject.name == name + "(Clone)").Length;
    }

    [Fact]
    public void ProgramOpensOnTheMenuPlayLoadsTheGameQuitEnds()
    {
        StringWriter output = new StringWriter();
        TextWriter before = Console.Out;
        // Quit must end the input loop before "wait 1" runs; the missing "time 1." output below
        // proves it did.
        Console.SetIn(new StringReader("play\nquit\nwait 1\n"));
        Console.SetOut(output);
        Program.Main();
        // Console.Out is put back so later tests print normally.
        Console.SetOut(before);
        string[] lines = output.ToString().Split('\n');
        Assert.StartsWith("level 0", lines[0]);
        Assert.StartsWith("level 1", lines[2]);
        Assert.True(Engine.QuitRequested);
        Assert.DoesNotContain("time 1.", output.ToString());
    }

    [Fact]
    public void CameraFitsTheBackgroundHeightAndPublishesTheEdges()
    {
        Play();
        CameraFixer fixer = CameraFixer.Reference;
        // Orthographic size 9 gives a half height of 9, and the camera's 16:9 aspect a half width
        // of 9 × 16/9 = 16, hence edges ±16 and ±9 and a 32 × 18 view.
        Assert.Equal(9, Camera.main.orthographicSize, 3);
        Assert.Equal(new float[] { -16, 16, 9, -9, 32, 18 }, new float[] { fixer.worldScreenLeft, fixer.worldScreenRight, fixer.worldScreenTop,
            fixer.worldScreenBottom, fixer.worldScreenWidth, fixer.worldScreenHeight }, (a, b) => Math.Abs(a - b) < 0.001f);
    }

    [Fact]
    public void PlayersStartAtTheirLowerCorners()
    {
        Play();
        // P1 starts on the right at x 13.5 and P2 on the left at x -13.8, both standing at y -4.
        Assert.Equal("(13.50, -4.00)", P1.transform.position.ToString());
        Assert.Equal("(-13.80, -4.00)", P2.transform.position.ToString());
    }

    [Fact]
    public void CrateDropsOpensItsParachuteFoldsItAndSchedulesAnotherDrop()
    {
        Play();
        // The first crate appears between 2.9 and 3.1 s after the game starts.
        Run("wait 2.9");
        Assert.Empty(Pool.enable_gifts_prefabs);
        Run("wait 0.2");
        GameObject crate = Assert.Single(Pool.enable_gifts_prefabs);
        Assert.InRange(crate.transform.position.x, -13, 13);
        Assert.False(crate.transform.GetChild(0).gameObject.activeSelf);
        Run("wait 1.2");
        Assert.True(crate.transform.GetChild(0).gameObject.activeSelf);
        // By 8.3 s the crate has landed near y -4.5 and its parachute has closed again.
        Run("wait 4");
        Assert.False(crate.transform.GetChild(0).gameObject.activeSelf);
        Assert.InRange(crate.transform.position.y, -4.6f, -4.4f);
        // A landed crate stays, and the second drop comes between 14.8 and 15.2 s.
        Run("wait 6.5");
        Assert.Single(Pool.enable_gifts_prefabs);
        Run("wait 0.4");
        Assert.Equal(2, Pool.enable_gifts_prefabs.Count);
    }

    [Fact]
    public void PlayerCatchesACrateAndTheNextDropFollows()
    {
        Play();
        Run("wait 3.1");
        GameObject crate = Pool.enable_gifts_prefabs[0];
        // P1 walks under the falling crate, then single steps run until the pickup deactivates it.
        WalkTo(P1, crate.transform.position.x);
        while (crate.activeSelf)
        {
            Run("wait 0");
        }
        // A caught crate fills slot 0 with its icon, goes back to the inactive pool, and the next
        // drop follows within 2 s.
        Assert.Equal(new GameObject[] { crate }, P1.Gifts);
        Assert.True(Slot(P1, 0).gameObject.activeSelf);
        Assert.Same(Icon(crate), Slot(P1, 0).sprite);
        Assert.False(crate.activeSelf);
        Assert.Contains(crate, Pool.disable_gifts_prefabs);
        Assert.Empty(Pool.enable_gifts_prefabs);
        Run("wait 2");
        Assert.Single(Pool.enable_gifts_prefabs);
    }

    [Fact]
    public void InventoryKeepsThreeCratesAndLosesTheFourth()
    {
        Play();
        Give(P1, "Towerup");
        Give(P1, "rocket");
        Give(P1, "rocket");
        // The inventory holds three crates; a fourth is not kept and goes straight back to the
        // inactive pool.
        GameObject lost = Give(P1, "BOMM_electerici");
        Assert.Equal(new string[] { "Towerup(Clone)", "rocket(Clone)", "rocket(Clone)" }, Gifts(P1));
        Assert.False(lost.activeSelf);
        Assert.Contains(lost, Pool.disable_gifts_prefabs);
    }

    [Fact]
    public void NextAndPreviousRotateTheInventoryAndThePanel()
    {
        Play();
        GameObject towerup = Give(P2, "Towerup");
        GameObject rocket = Give(P2, "rocket");
        GameObject bomb = Give(P2, "BOMM_electerici");
        // Next moves the first crate to the end: [Towerup, rocket, bomb] becomes [rocket, bomb,
        // Towerup].
        Run("p2 next");
        Assert.Equal(new GameObject[] { rocket, bomb, towerup }, P2.Gifts);
        Assert.Same(Icon(rocket), Slot(P2, 0).sprite);
        Assert.Same(Icon(towerup), Slot(P2, 2).sprite);
        // Each prev moves the last crate to the front: [Towerup, rocket, bomb], then [bomb,
        // Towerup, rocket].
        Run("p2 prev", "p2 prev");
        Assert.Equal(new GameObject[] { bomb, towerup, rocket }, P2.Gifts);
        Assert.Same(Icon(bomb), Slot(P2, 0).sprite);
    }

    [Fact]
    public void TowerUpgradeAddsHealthShowsAPieceAndMovesTheRangeMarker()
    {
        Play();
        Tower(P1).Hitheal = 90;
        Give(P1, "Towerup");
        Run("p1 use");
        // Health 90 plus 30 gives 120; the first upgrade shows tower child 1 and puts the range
        // marker at x 3.
        Assert.Equal(120, Tower(P1).Hitheal);
        Assert.True(Tower(P1).transform.GetChild(1).gameObject.activeSelf);
        Assert.False(Tower(P1).transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(3, P1.Range_Move.position.x, 3);
        Assert.Empty(P1.Gifts);
        Assert.False(Slot(P1, 0).gameObject.activeSelf);
        Assert.Equal(1, Effects("PowerUp"));
    }

    [Fact]
    public void UpgradesStopAtTwoAndHealthAt150()
    {
        Play();
        Give(P2, "Towerup");
        Give(P2, "Towerup");
        Give(P2, "Towerup");
        // From 150, health stays at the 150 cap; the second upgrade shows child 2 and moves the
        // marker to x 1, and the third use still takes its crate.
        Run("p2 use", "p2 use", "p2 use", "wait 0.1");
        Assert.Equal(150, Tower(P2).Hitheal);
        Assert.True(Tower(P2).transform.GetChild(2).gameObject.activeSelf);
        Assert.Equal(1, P2.Range_Move.position.x, 3);
        Assert.Empty(P2.Gifts);
    }

    [Fact]
    public void RocketFlewTheWayThePlayerFacesAndCostsTheOtherTower15()
    {
        Play();
        // P2 steps out of the rocket's path; left standing, it would take the rocket harmlessly,
        // as the next test shows.
        Run("p2 left", "wait 0.5", "p2 stop");
        Give(P1, "rocket");
        Run("p1 use", "wait 0.1");
        // P1 faces left at the start, so after 0.1 s its rocket is already left of x 12.
        GameObject rocket = GameObject.FindGameObjectsWithTag("rocketp1")[0];
        Assert.True(rocket.transform.position.x < 12);
        Assert.Equal("rocket sound", P1.GetComponent<AudioSource>().clip.name);
        Assert.True(P1.GetComponent<AudioSource>().isPlaying);
        Run("wait 1.5");
        // 150 - 15 = 135 and 135 / 150 = 0.9, so the bar and text both read 90%.
        Assert.Equal("90%", Tower(P2).Tex_Bar.text);
        Assert.Equal(0.9f, Tower(P2).Bar.fillAmount, 3);
        Assert.Equal(0, Shots());
        Assert.Equal(1, Effects("Explosion"));
    }

    [Fact]
    public void RocketExplodesHarmlesslyOnThePlayerOnTheGroundAndWhenItTimesOut()
    {
        Play();
        Give(P1, "rocket");
        // Fired with P2 in the way, the rocket explodes on P2 and neither tower loses health.
        Run("p1 use", "wait 1.5");
        Assert.Equal(0, Shots());
        Assert.Equal(1, Effects("Explosion"));
        Assert.Equal(150, Tower(P2).Hitheal);
        Give(P2, "rocket");
        // Aimed downward, P2's rocket hits the ground within 0.5 s.
        Run("p2 down", "wait 0.3", "p2 level", "p2 use", "wait 0.5");
        Assert.Equal(0, Shots());
        Assert.Equal(2, Effects("Explosion"));
        Give(P1, "rocket");
        // Facing right, P1's rocket meets nothing and lasts between 2.4 and 2.6 s before it goes
        // on its own.
        Run("p1 right", "p1 stop", "p1 use", "wait 2.4");
        Assert.Equal(1, Shots());
        Run("wait 0.2");
        Assert.Equal(0, Shots());
        Assert.Equal(new float[] { 150, 150 }, new float[] { Tower(P1).Hitheal, Tower(P2).Hitheal });
    }

    [Fact]
    public void BombFreezesTheOtherPlayerForThreeSeconds()
    {
        Play();
        Give(P1, "BOMM_electerici");
        Run("wait 9", "p1 up", "wait 0.5", "p1 level", "p1 use");
        Assert.Equal("electric sound", P1.GetComponent<AudioSource>().clip.name);
        // Steps run until the bomb freezes P2, with a time limit of 15 s so the loop always ends.
        while (!P2.Freez_2 && Time.time < 15)
        {
            Run("wait 0");
        }
        Assert.Equal(0, Shots());
        Assert.Equal(150, Tower(P2).Hitheal);
        Give(P2, "rocket");
        // A frozen player ignores jump, use and move: P2 stays at its start and keeps its rocket.
        Run("p2 jump", "p2 use", "p2 right", "wait 2.8");
        Assert.Equal(-13.8f, P2.transform.position.x, 3);
        Assert.Equal(-4, P2.transform.position.y, 3);
        Assert.True(P2.Freez_2);
        // The freeze ends between 2.8 and 3.0 s after it began, and the held right command then
        // moves P2.
        Run("wait 0.2");
        Assert.False(P2.Freez_2);
        Assert.True(P2.transform.position.x > -13.5f);
        Assert.Single(P2.Gifts);
    }

    [Fact]
    public void BombCostsTheOtherTower30AndGoesOnSolidContact()
    {
        Play();
        Run("p2 left", "wait 0.5", "p2 stop");
        Give(P1, "BOMM_electerici");
        Run("wait 9", "p1 up", "wait 0.5", "p1 level", "p1 use", "wait 2.5");
        // 150 - 30 = 120 and 120 / 150 = 0.8, so the bar reads 80%, and a bomb that hits the tower
        // does not freeze P2.
        Assert.Equal("80%", Tower(P2).Tex_Bar.text);
        Assert.False(P2.Freez_2);
        Give(P2, "BOMM_electerici");
        // A crate in P2's line of fire gives its bomb something solid to hit, so it goes with one
        // Electric effect and P1's tower stays at 150.
        Place("Towerup", new Vector3(-10, -4.5f));
        Run("p2 right", "p2 stop", "p2 use", "wait 0.5");
        Assert.Equal(0, Shots());
        Assert.Equal(1, Effects("Electric"));
        Assert.Equal(150, Tower(P1).Hitheal);
    }

    [Fact]
    public void RocketsMeetingDestroyEachOther()
    {
        Play();
        Give(P1, "rocket");
        Give(P2, "rocket");
        // The two rockets meet midway and both go without an Explosion effect or any tower damage.
        Run("p1 use", "p2 use", "wait 1");
        Assert.Equal(0, Shots());
        Assert.Equal(0, Effects("Explosion"));
        Assert.Equal(new float[] { 150, 150 }, new float[] { Tower(P1).Hitheal, Tower(P2).Hitheal });
    }

    [Fact]
    public void WalkingFlipsAnimatesStaysInBoundsAndDrainsPastTheMarker()
    {
        Play();
        Run("p1 left", "wait 0.5");
        // Walking left keeps the sprite unflipped while move_X is positive.
        Assert.Equal(13.5f - 31 / 6f, P1.transform.position.x, 3);
        Assert.False(P1.flip_Change);
        Assert.True(P1.Anim_1.GetFloat("move_X") > 0);
        Run("p1 right", "wait 1");
        // P1 stops at the right bound of 16.5 and, facing right, is flipped with a scale x of -1;
        // P2 stops at -16.5.
        Assert.Equal(16.5f, P1.transform.position.x, 3);
        Assert.True(P1.flip_Change);
        Assert.Equal(-1, P1.transform.localScale.x);
        Run("p2 left", "wait 1");
        Assert.Equal(-16.5f, P2.transform.position.x, 3);
        // Past the range marker at x 5, P1's tower keeps 150 for at least 2.7 s, then drops to
        // 140–142 within one more second.
        WalkTo(P1, 5);
        Run("wait 2.7");
        Assert.Equal(150, Tower(P1).Hitheal);
        Run("wait 1");
        Assert.InRange(Tower(P1).Hitheal, 140, 142);
        WalkTo(P1, 10);
        // Back at x 10, behind the marker, SharjTimer reads 3 again.
        Assert.Equal(3, P1.SharjTimer);
    }

    [Fact]
    public void JumpOnlyFromTheGroundAndAimWithin45Degrees()
    {
        Play();
        float top = -4;
        // The jump at step 10 comes while P1 is in the air and must be ignored, so the peak stays
        // between -2.2 and -2.3, and P1 is back on the ground within 50 steps.
        Run("p1 jump");
        for (int i = 0; i < 50; i++)
        {
            Run(i == 10 ? "p1 jump" : "wait 0");
            top = Math.Max(top, P1.transform.position.y);
        }
        Assert.InRange(top, -2.3f, -2.2f);
        Assert.Equal(-4, P1.transform.position.y, 3);
        Run("p1 up", "wait 1");
        // Aiming up for a full second stops at 315°, which is -45°.
        Assert.Equal(315, P1.HandGun.transform.localEulerAngles.z, 3);
    }

    [Fact]
    public void TowerBelowZeroMakesTheOtherPlayerWinAndStopsPlay()
    {
        Play();
        Assert.Equal("100%", Tower(P1).Tex_Bar.text);
        // 10 - 15 = -5, below zero, so P2's rocket ends the game; P1 steps right out of the
        // rocket's path.
        Tower(P1).Hitheal = 10;
        Give(P2, "rocket");
        Run("p1 right", "wait 0.5", "p1 stop", "p2 use", "wait 1.7");
        Assert.Equal("Player2 Win", GameOver.Self_.WinerName.text);
        Assert.True(GameOver.Self_.Anim_Menu.GetBool("endgame"));
        // After game over, movement commands are still accepted but P2 does not move.
        Run("p2 right", "wait 0.5");
        Assert.Equal(-13.8f, P2.transform.position.x, 3);
    }

    [Fact]
    public void EndMenuRetriesTheGameOrReturnsToTheMenu()
    {
        Play();
        // Retry is refused while play goes on.
        Assert.False(Program.Execute("retry"));
        Tower(P2).Hitheal = -1;
        // Setting health below zero ends the game on the next step; retry then reloads level 1
        // with a full, unpaused tower.
        Run("wait 0", "retry");
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal("100%", Tower(P2).Tex_Bar.text);
        Assert.False(GameOver.Self_.GamePause);
        Tower(P2).Hitheal = -1;
        // The menu command goes back to level 0 and clears Levels.Players.
        Run("wait 0", "menu");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Null(Levels.Players);
    }

    [Fact]
    public void EffectsGoAfterTwoAndAHalfSeconds()
    {
        Play();
        // The pickup inside Give leaves one GreyPuff, which lasts between 2.4 and 2.6 s.
        Give(P1, "rocket");
        Assert.Equal(1, Effects("GreyPuff"));
        Run("wait 2.4");
        Assert.Equal(1, Effects("GreyPuff"));
        Run("wait 0.2");
        Assert.Equal(0, Effects("GreyPuff"));
    }
}
