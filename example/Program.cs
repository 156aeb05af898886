// The start: does the engine's part. It builds the levels, reads one command a line from stdin,
// turns it into stick and button input, runs the frames and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        Levels.Register();
        Engine.Boot(0);
        Engine.Frame();
        Console.Write(Status());
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Execute(line))
            {
                Console.WriteLine("unknown command, or no such button on screen: " + line.Trim());
                continue;
            }
            if (!Engine.QuitRequested)
            {
                Console.Write(Status());
            }
        }
    }

    /// <summary>
    /// Carries out one command and runs its frames, and the first frame of a level it loads. False,
    /// and nothing changes, for a command it does not know.
    /// </summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        Action click;
        float seconds;
        if (words.Length == 1 && Buttons().TryGetValue(words[0], out click))
        {
            click();
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, Inv, out seconds) && seconds >= 0)
        {
            frames = Math.Max(1, (int)Math.Round(seconds * 60));
        }
        else if (!(words.Length == 2 && Levels.Players != null && (words[0] == "p1" || words[0] == "p2") && Stick(words[0] == "p1" ? 1 : 2, words[1])))
        {
            return false;
        }
        int loads = Levels.Loads;
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
        }
        if (Levels.Loads != loads)
        {
            Engine.Frame();
        }
        return true;
    }

    /// <summary>
    /// The buttons on screen: Play and Quit on the menu, Retry and Menu once the end menu shows.
    /// Quit ends the program from anywhere.
    /// </summary>
    static Dictionary<string, Action> Buttons()
    {
        Dictionary<string, Action> buttons = new Dictionary<string, Action>();
        buttons["quit"] = Levels.Menu.quit;
        if (Levels.Players == null)
        {
            buttons["play"] = Levels.Menu.play;
        }
        else if (GameOver.Self_.Anim_Menu.GetBool("endgame"))
        {
            buttons["retry"] = Levels.Menu.Retery;
            buttons["menu"] = Levels.Menu.returnmenu;
        }
        return buttons;
    }

    /// <summary>
    /// Holds a stick or presses a button of player n: jump, use, prev and next are buttons 2 to 5.
    /// </summary>
    static bool Stick(int n, string word)
    {
        Player1 p = Levels.Players[n - 1];
        string aim = p.GetComponent<testjump>().NameHandelliing;
        // Up turns the hand so that the throw rises; player 1's hand turns the other way round.
        float up = n == 1 ? -1 : 1;
        int button = Array.IndexOf(new string[] { "jump", "use", "prev", "next" }, word) + 2;
        switch (word)
        {
            case "left":
                Input.SetAxis(p.NameHandelling, -1);
                break;
            case "right":
                Input.SetAxis(p.NameHandelling, 1);
                break;
            case "stop":
                Input.SetAxis(p.NameHandelling, 0);
                break;
            case "up":
                Input.SetAxis(aim, up);
                break;
            case "down":
                Input.SetAxis(aim, -up);
                break;
            case "level":
                Input.SetAxis(aim, 0);
                break;
            default:
                if (button < 2)
                {
                    return false;
                }
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), "Joystick" + n + "Button" + button));
                break;
        }
        return true;
    }

    public static string Status()
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat(Inv, "level {0}  time {1:0.00}\n", Application.loadedLevel, Time.time);
        if (Levels.Players == null)
        {
            return s.Append("menu: play | quit\n").ToString();
        }
        foreach (Player1 p in Levels.Players)
        {
            bool one = p.Player == Player1.ChangePlayer.Player1;
            HealthBar tower = (one ? p.HealthbarUi_1 : p.HealthbarUi_2).GetComponent<HealthBar>();
            float aim = p.HandGun.transform.localEulerAngles.z;
            aim = (int)Math.Round((aim > 180 ? aim - 360 : aim) * (one ? -1 : 1));
            int pieces = (tower.transform.GetChild(1).gameObject.activeSelf ? 1 : 0) + (tower.transform.GetChild(2).gameObject.activeSelf ? 1 : 0);
            s.AppendFormat(Inv, "{0} x {1:0.00} y {2:0.00} facing {3} aim {4:0} frozen {5} gifts [{6}] | tower {7} pieces {8} marker x {9:0.00}\n",
                one ? "p1" : "p2", p.transform.position.x, p.transform.position.y, p.flip_Change == one ? "right" : "left", aim,
                (one ? p.Freez_1 : p.Freez_2) ? "yes" : "no", string.Join(", ", p.Gifts.ConvertAll(g => g.name.Replace("(Clone)", ""))),
                tower.Tex_Bar.text, pieces, p.Range_Move.position.x);
        }
        foreach (GameObject crate in Instance_gifts.Reference.enable_gifts_prefabs)
        {
            s.AppendFormat("crate {0} at {1} parachute {2}\n", crate.name.Replace("(Clone)", ""), crate.transform.position, crate.transform.GetChild(0).gameObject.activeSelf ? "open" : "folded");
        }
        foreach (string tag in new string[] { "rocketp1", "rocketp2", "bombelec1", "bombelec2" })
        {
            foreach (GameObject shot in GameObject.FindGameObjectsWithTag(tag))
            {
                s.AppendFormat("projectile {0} at {1}\n", tag, shot.transform.position);
            }
        }
        List<string> effects = new List<string>();
        foreach (TimeLife effect in UnityEngine.Object.FindObjectsOfType<TimeLife>())
        {
            if (effect.CompareTag("Untagged"))
            {
                effects.Add(effect.gameObject.name.Replace("(Clone)", ""));
            }
        }
        if (effects.Count > 0)
        {
            s.Append("effects: " + string.Join(", ", effects) + "\n");
        }
        if (GameOver.Self_.Anim_Menu.GetBool("endgame"))
        {
            s.Append("winner: " + GameOver.Self_.WinerName.text + "  (retry | menu)\n");
        }
        return s.ToString();
    }
}
