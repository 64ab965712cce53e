// The start: it does the host's part. It registers the two scenes, loads scene 0, runs the frames and
// passes typed input on, one command a line, printing after each what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Scenes are registered and scene 0 is built before the first line is read, so a bad argument
// throws before any command runs.
Game.Start(args);
string line;
// The loop ends at the end of input, or once a command such as click QuitYes sets Engine.Quitted.
while (!Engine.Quitted && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Game.Do(line));
}

/// <summary>
/// Builds the scenes in code, with blank placeholders for art, and turns commands into frames and input.
/// </summary>
public static class Game
{
    /// <summary>
    /// Race assigns this each time the race scene is built, so after a reload it refers to the new
    /// jet ski, not the old one.
    /// </summary>
    public static JetSkiControls Ski;
    /// <summary>
    /// Race sets this to the child of the object tagged Boundary, and the hit command builds its
    /// collision from this transform.
    /// </summary>
    static GameObject wall;

    /// <summary>
    /// Takes the level chosen in the menu and KEY=VALUE saved preferences, then loads scene 0.
    /// </summary>
    public static void Start(string[] args)
    {
        // Scene numbers index these builders, and Load(0) below runs Menu, so both must be
        // registered first.
        Engine.Scenes[0] = Menu;
        Engine.Scenes[1] = Race;
        foreach (string arg in args)
        {
            // An argument without '=' is a level number: "4" sets CurrentLevel to 4, while
            // "IsMusic=0.3" stores 0.3 under IsMusic. Invariant culture makes "0.3" parse alike on
            // any locale, and a level that is not a whole number throws.
            string[] pair = arg.Split('=');
            if (pair.Length == 1)
                MenuManager.CurrentLevel = int.Parse(arg);
            else
                PlayerPrefs.SetFloat(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
        }
        Engine.Load(0);
    }

    /// <summary>
    /// The tests expect the splash to open scene 1 after one second of frames.
    /// </summary>
    static void Menu()
    {
        new GameObject("MenuManager").AddComponent<MenuManager>();
        new GameObject("Splash").AddComponent<LoadLevel>();
    }

    /// <summary>
    /// Each field is assigned after AddComponent returns, in the order JetSkiControls reads them
    /// later.
    /// </summary>
    static void Race()
    {
        GameObject jetSki = new GameObject("JetSki");
        Ski = jetSki.AddComponent<JetSkiControls>();
        jetSki.AddComponent<Rigidbody>();
        jetSki.AddComponent<Collider>();
        // Model is the jet ski's only child, and Status reads the lean from GetChild(0), so it
        // must stay the first child.
        GameObject model = Child("Model", jetSki);
        Ski.JetSkiPart = new[] { Child("Hull", model), Child("Seat", model) };
        foreach (GameObject part in Ski.JetSkiPart)
            part.AddComponent<MeshRenderer>();
        // There are three textures, skin0 to skin2, and a SelectedTexture setting indexes them.
        Ski.Textures = Enumerable.Range(0, 3).Select(i => new Texture { name = "skin" + i }).ToArray();
        Ski.speedoMeterNeedle = new GameObject("Needle").transform;
        // The needle starts at 75 degrees, which the tests treat as rest, and it falls below 75 as
        // the speed rises.
        Ski.speedoMeterNeedle.rotation = Quaternion.Euler(0, 0, 75);
        // Only panel 0 is active, so a new race shows "panels 0".
        Ski.MenuPanel = Several("Panel", 6);
        Ski.MenuPanel[0].SetActive(true);
        Ski.Hints = Several("Hint", 3);
        Ski.Lights = Several("Light", 4);
        // There are ten environments and ten rows below, one per level from 0 to 9.
        Ski.Env = Several("Env", 10).Select(Engine.Asset).ToArray();
        // These are the rings each level needs to win. HurdleCont indexes this by CurrentLevel, so
        // a level of 10 or more indexes past the end.
        Ski.LevelRings = new[] { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7 };
        // Group i gets LevelRings[i] points that alternate x between 0 and 10 and step 50 along z:
        // point 0 sits at (0,0,50), point 1 at (10,0,100) and point 2 at (0,0,150).
        GameObject[] groups = Several("Spawn", 10);
        for (int i = 0; i < groups.Length; i++)
        {
            for (int j = 0; j < Ski.LevelRings[i]; j++)
                Child("Point" + j, groups[i]).transform.localPosition = new Vector3(10 * (j % 2), 0, 50 * (j + 1));
        }
        Ski.InsPositions = groups.Select(g => g.transform).ToArray();
        // InsPos starts empty, and the tests read ring positions from it once the race runs.
        Ski.InsPos = new List<Transform>();
        // RingOut finds the ring that is out by the HurdleCont added here.
        Ski.Ring = Engine.Asset(new GameObject("Ring"));
        Ski.Ring.AddComponent<HurdleCont>();
        Ski.Music = new GameObject("Music");
        Ski.Music.AddComponent<AudioSource>();
        Ski.ButtonClick = new GameObject("ButtonClick");
        Ski.ButtonClick.AddComponent<AudioSource>();
        Ski.Button = new AudioClip { name = "click" };
        Ski.Button1 = new GameObject("Button1");
        Ski.Button2 = new GameObject("Button2");
        Ski.Clock = new GameObject("Clock").AddComponent<UnityEngine.UI.Text>();
        Ski.Collectables = new GameObject("Collectables").AddComponent<UnityEngine.UI.Text>();
        // This is the base time, and the tests expect a level bonus on top of it, so level 1 opens
        // at 35.00.
        Ski.TimeLeft = 30;
        wall = Child("Wall", new GameObject("Bounds") { tag = "Boundary" });
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Inactive objects named name0, name1 and so on.
    /// </summary>
    static GameObject[] Several(string name, int count)
    {
        // Every object starts inactive, and the caller turns on whichever one should show.
        GameObject[] objects = Enumerable.Range(0, count).Select(i => new GameObject(name + i)).ToArray();
        foreach (GameObject obj in objects)
            obj.SetActive(false);
        return objects;
    }

    /// <summary>
    /// The ring that is out in the race, if any.
    /// </summary>
    public static GameObject RingOut() => Engine.Live.FirstOrDefault(g => g.GetComponent<HurdleCont>() != null);

    /// <summary>
    /// Each command is split into words. Verbs that need the race are refused outside scene 1, the
    /// verb then runs frames or sets input, and the reply is the status line. A verb with no
    /// argument throws on words[1].
    /// </summary>
    public static string Do(string command)
    {
        // Extra spaces are ignored. An empty line has no words, so the verb is null and the usage
        // text is returned.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.FirstOrDefault();
        if ((verb == "click" || verb == "hit" || verb == "ring") && Application.loadedLevel != 1)
            return "no race is open";
        switch (verb)
        {
            case "wait":
                Run(words[1]);
                break;
            case "key":
                // Every word between the verb and the last is a key, and the last word is the
                // time, so "key W D 0.5" holds W and D together for half a second. Held is cleared
                // afterwards, and Down is not touched here.
                foreach (KeyCode key in words.Skip(1).SkipLast(1).Select(Enum.Parse<KeyCode>))
                {
                    Input.Held.Add(key);
                    Input.Down.Add(key);
                }
                Run(words.Last());
                Input.Held.Clear();
                break;
            case "tap":
                Input.Tapped = true;
                Engine.Frame();
                break;
            case "tilt":
                // Only x is set, and no frame runs, so the tilt acts from the next wait on.
                Input.acceleration = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), 0, 0);
                break;
            case "click":
                // Reflection finds a public method of JetSkiControls by its exact name and calls
                // it on Ski with no arguments. A name that matches nothing returns the message
                // below.
                var button = typeof(JetSkiControls).GetMethod(words[1]);
                if (button == null)
                    return "no button " + words[1];
                button.Invoke(Ski, null);
                Engine.Frame();
                break;
            case "hit":
                // This acts as if the jet ski had struck the boundary wall.
                Ski.gameObject.SendMessage("OnCollisionEnter", new Collision(wall.transform));
                Engine.Frame();
                break;
            case "ring":
                GameObject ring = RingOut();
                if (ring == null)
                    return "no ring is out";
                // The jet ski's collider goes to the ring's trigger, and HurdleCont then looks for
                // JetSkiControls beside that collider.
                ring.SendMessage("OnTriggerEnter", Ski.GetComponent<Collider>());
                Engine.Frame();
                break;
            default:
                return "commands: wait S, key K... S, tap, tilt X, click NAME, hit, ring";
        }
        return Status();
    }

    static void Run(string seconds)
    {
        // Rounding keeps the division's float error from losing a frame: if FrameTime is 0.02,
        // then 0.98 / 0.02 comes out just under 49 and truncating it would give 48. The loop stops
        // early once the game has quit.
        int frames = (int)Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) / Engine.FrameTime);
        for (int i = 0; i < frames && !Engine.Quitted; i++)
            Engine.Frame();
    }

    /// <summary>
    /// One line of what a player would see and hear.
    /// </summary>
    public static string Status()
    {
        string status = $"scene {Application.loadedLevel} level {MenuManager.CurrentLevel} points {PlayerPrefs.GetInt("TotalPoints")} timeScale {Time.timeScale}"
            + $" banner {(AdsManager.Instance.BannerShown ? "up" : "down")} ads {AdsManager.Instance.AdsAsked}";
        // Outside the race, only the first part is returned, because Ski's objects belong to scene
        // 1.
        if (Application.loadedLevel != 1)
            return status;
        AudioSource music = Ski.Music.GetComponent<AudioSource>();
        return status + $" | clock {Ski.Clock.text} rings {Ski.Collectables.text} speed {Ski.speed:F1}"
            + $" heading {Angle(Ski.transform.rotation.eulerAngles.y)} lean {Angle(Ski.transform.GetChild(0).localRotation.eulerAngles.z)}"
            + $" needle {Angle(Ski.speedoMeterNeedle.rotation.eulerAngles.z)}"
            + $" lights {Shown(Ski.Lights)} hint {Shown(Ski.Hints)} panels {Shown(Ski.MenuPanel)}"
            + $" music {music.volume}{(music.mute ? " muted" : "")} sound {Ski.ButtonClick.GetComponent<AudioSource>().volume}"
            + $" skin {Ski.JetSkiPart[0].GetComponent<MeshRenderer>().material.mainTexture?.name} buttons {(Ski.Button1.activeSelf ? "shown" : "hidden")}";
    }

    /// <summary>
    /// An angle from -180 to 180 degrees.
    /// </summary>
    static string Angle(float degrees) => (degrees > 180 ? degrees - 360 : degrees).ToString("F1", CultureInfo.InvariantCulture);

    /// <summary>
    /// This lists the indices of the active objects, so lights 0 and 1 on give "0,1" and none give
    /// "-".
    /// </summary>
    static string Shown(GameObject[] objects)
    {
        string shown = string.Join(",", Enumerable.Range(0, objects.Length).Where(i => objects[i].activeSelf));
        return shown == "" ? "-" : shown;
    }
}
