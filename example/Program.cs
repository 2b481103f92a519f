// The host's part and no more: it builds in code the scene that the game's level scenes hold, sets
// OVLevelCreator as each scene's Inspector would, runs frames and passes typed input on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class Program
{
    /// <summary>
    /// Runs one session: an unknown mode prints the usage and exits with code 2, otherwise each
    /// input line goes to Enter until input ends.
    /// </summary>
    static void Main(string[] args)
    {
        if (!GameHost.Start(args, Path.Combine(Directory.GetCurrentDirectory(), "data")))
        {
            Console.Error.WriteLine("usage: creator | play GROUP STAGE | workshop");
            Environment.Exit(2);
        }
        string line;
        while ((line = Console.ReadLine()) != null)
            GameHost.Enter(line, Console.Out);
    }
}

public static class GameHost
{
    /// <summary>
    /// Each frame moves Time.time on by this, so 30 frames make the one second that WaitForSeconds
    /// counts.
    /// </summary>
    public const float FrameTime = 1 / 30f;

    // The editor's tiles, by the indices that OVLevelCreator gives them.
    static readonly string[] tileNames = {
        "Ground", "BreakingGround", "SpawnPoint", "Spikes", "FakeSpikes", "FakeGround", "Door", "SpecialItem",
        "Rotate180", "Teleporter", "SpikeBall", "KillerPlantRight", "KillerPlantLeft", "Saw2x2", "Saw3x3",
        "Saw6x6", "Saw10x10", "Tile17", "Tile18", "ButtonActivator", "ButtonReceiver" };

    // A new run: the data folder, the scene, the mode from the first argument, then one frame.
    public static bool Start(string[] args, string dataPath)
    {
        Directory.CreateDirectory(Path.Combine(dataPath, "StreamingAssets"));
        // Comes before BuildScene: it empties the scene, coroutines, held keys and clock, and
        // points dataPath and PlayerPrefs at this folder, so the built scene is the only one.
        Frame.Reset(dataPath);
        OVLevelCreator creator = BuildScene();
        string mode = args.Length > 0 ? args[0] : "";
        if (mode == "creator")
        {
            // Set after AddComponent has already run any Awake of OVLevelCreator, so its Start,
            // which runs in the Frame.Run below, is the first to see them.
            creator.inCreatorMode = true;
            creator.debugMode = true;
            creator.levelName = "TestLevel";
        }
        else if (mode == "play" && args.Length == 3 && int.TryParse(args[2], out int stage))
        {
            // In memory only, until PlayerPrefs.Save writes it out.
            PlayerPrefs.SetString("LoadLevelMainType", args[1]);
            PlayerPrefs.SetInt("LoadLevelID", stage);
        }
        else if (mode == "workshop")
            creator.usedForSteamWorkShop = true;
        else
            return false;
        // Start of every running script comes with this first frame, before any typed line.
        Frame.Run(FrameTime);
        return true;
    }

    /// <summary>
    /// Each AddComponent on an active object runs Awake at once, so a script's Awake sees only what
    /// was built before it.
    /// </summary>
    public static OVLevelCreator BuildScene()
    {
        GameObject player = new GameObject("Player");
        player.AddComponent<OVPlayerController>().animator = Child(player, "Model").AddComponent<Animator>();

        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        // Over the middle of the 20 by 20 grid; ScreenPointToRay keeps only this z, so a click at
        // (5, 7) casts from (5, 7, -10) along +z and, given 10.5 of distance, meets the cell at
        // (5, 7, 1) unless a nearer collider is in line.
        camera.transform.position = new Vector3(10.5f, 10.5f, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<Grayscale>().enabled = false;
        camera.AddComponent<AmplifyColorEffect>();

        GameObject menu = new GameObject("MenuController");
        OVIngameMenu ingameMenu = menu.AddComponent<OVIngameMenu>();
        ingameMenu.inGameAchievementsLabel = Child(menu, "AchievementsLabel").AddComponent<Text>();
        ingameMenu.levelNameNameLabel = Child(menu, "LevelNameLabel").AddComponent<Text>();
        ingameMenu.levelNameNumberLabel = Child(menu, "LevelNumberLabel").AddComponent<Text>();
        ingameMenu.nextLevelButton = Child(menu, "NextLevelButton").AddComponent<Button>();

        GameObject levelCreator = new GameObject("LevelCreator");
        OVLevelCreator creator = levelCreator.AddComponent<OVLevelCreator>();
        levelCreator.AddComponent<AudioSource>().volume = 0.8f;
        levelCreator.AddComponent<OVLutChangeHelper>().luts = Assets<Texture2D>("Lut", 3);
        // Private fields, filled through Set; 21 blank backgrounds and 21 blank clips, named
        // Background0 to Background20 and Music0 to Music20.
        Set(creator, "background", Child(levelCreator, "Background").AddComponent<SpriteRenderer>());
        Set(creator, "backgroundImages", Assets<Sprite>("Background", 21));
        Set(creator, "backgroundMusic", Assets<AudioClip>("Music", 21));
        creator.steamController = Child(levelCreator, "SteamController").AddComponent<OVSteamController>();

        GameObject golemLevel = Child(levelCreator, "GolemLevel");
        // Inactive before its children get scripts, so OVEnemyGiant and OVAxe get no Awake or
        // frames until SetActive(true) wakes them.
        golemLevel.SetActive(false);
        GameObject giant = Child(golemLevel, "Giant");
        giant.transform.position = new Vector3(16, 3, -1);
        giant.AddComponent<OVEnemyGiant>();
        giant.AddComponent<Animator>();
        giant.AddComponent<Collider>();
        GameObject axe = Child(golemLevel, "Axe");
        axe.transform.position = new Vector3(8, 6, -1);
        axe.AddComponent<OVAxe>();
        creator.golemLevel = golemLevel;

        GameObject holder = new GameObject("Tiles");
        // Inactive, so the templates escape Find, raycasts and the frame loop; an Instantiate copy
        // has no parent and keeps the tile's own activeSelf, which is true, so the copy is live.
        holder.SetActive(false);
        Set(creator, "tiles", tileNames.Select(name => Tile(holder, name)).ToArray());

        GameObject grid = new GameObject("Grid");
        // 400 cells at whole coordinates 1 to 20 on layer 8, so a raycast whose mask has bit 8
        // (256) meets them.
        for (int x = 1; x <= 20; x++)
            for (int y = 1; y <= 20; y++)
            {
                GameObject cell = Child(grid, "Cell");
                cell.tag = "Background";
                cell.layer = 8;
                cell.transform.position = new Vector3(x, y, 1);
                cell.AddComponent<Collider>();
            }

        GameObject options = new GameObject("Options");
        options.AddComponent<OVAudioAdjuster>().text = Child(options, "VolumeLabel").AddComponent<Text>();

        GameObject language = new GameObject("Language");
        OVLanguageChanger changer = language.AddComponent<OVLanguageChanger>();
        GameObject dropdown = Child(language, "SortDropdown");
        dropdown.AddComponent<Dropdown>().options.AddRange(new[] { "Sort by votes", "Sort by newest", "Sort by trending" }
            .Select(text => new Dropdown.OptionData(text)));
        // Starts on option 0's text until RefreshShownValue copies the chosen one.
        dropdown.GetComponent<Dropdown>().captionText = Label(dropdown, "Caption", "Sort by votes").GetComponent<Text>();
        GameObject unlock = Label(language, "UnlockLabel", "");
        unlock.tag = "UnlockLabel";
        // A component's name is its object's name, so this renames UnlockLabel itself; Find and
        // show see the new name.
        unlock.AddComponent<OVLocalizationHelper>().name = " 10 ACHIEVEMENTS";
        GameObject counter = Label(language, "CounterLabel", "");
        counter.tag = "CounterLabel";
        OVLocalizationHelper counted = counter.AddComponent<OVLocalizationHelper>();
        counted.haveValue = 3;
        counted.maxValue = 10;
        changer.LocalizedElements = new[] {
            Label(language, "StartLabel", "Start Game"), Label(language, "OptionsLabel", "options"),
            Label(language, "SaveLevelLabel", "save level"), Label(language, "DoorLabel", "door"),
            dropdown, unlock, counter };
        return creator;
    }

    /// <summary>
    /// Every tile gets a Collider and a MeshRenderer; only the names tested below get tags or more.
    /// </summary>
    static GameObject Tile(GameObject holder, string name)
    {
        GameObject tile = Child(holder, name);
        tile.AddComponent<Collider>();
        tile.AddComponent<MeshRenderer>();
        if (name == "SpawnPoint" || name == "SpecialItem" || name == "FakeGround")
            tile.tag = name;
        if (name == "SpawnPoint")
            tile.AddComponent<SkinnedMeshRenderer>();
        if (name == "Teleporter")
        {
            tile.tag = "Teleporter";
            tile.AddComponent<OVTeleporter>();
        }
        // ButtonActivator and ButtonReceiver share this tag; only the button type tells them
        // apart.
        if (name.StartsWith("Button"))
        {
            tile.tag = "ActivatorButton";
            tile.AddComponent<OVActivatorButton>().activatorButtonType = name == "ButtonActivator"
                ? OVActivatorButton.ActivatorButtonType.Activator : OVActivatorButton.ActivatorButtonType.Receiver;
        }
        return tile;
    }

    /// <summary>
    /// The parent setter keeps the world pose, so the child starts at the world origin and later
    /// position writes are world positions.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Label(GameObject parent, string name, string text)
    {
        GameObject label = Child(parent, name);
        label.AddComponent<Text>().text = text;
        return label;
    }

    // Blank art and sound, named by their index.
    static T[] Assets<T>(string name, int count) where T : UnityEngine.Object, new()
    {
        return Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();
    }

    // What the Inspector does for a serialized private field.
    static void Set(object target, string field, object value)
    {
        // GetField sees only the runtime type's own non-public instance fields; any other name
        // gives null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // One typed line, then one frame.
    public static void Enter(string line, TextWriter output)
    {
        // The third word keeps the rest of the line, spaces included, as one argument.
        string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        KeyCode? button = null;
        if (words.Length == 0)
            return;
        if (words[0] == "show")
        {
            // FindObjectsOfType skips inactive roots, so Tiles is not printed.
            foreach (GameObject root in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null))
                Show(root, 0, output);
        }
        else if (words[0] == "frames" && words.Length == 2)
        {
            // Runs N frames, then one more below, as every line does.
            for (int i = int.Parse(words[1]); i > 0; i--)
                Frame.Run(FrameTime);
        }
        else if ((words[0] == "click" || words[0] == "rightclick") && words.Length == 3)
        {
            // Held only through the one frame below, so Input.GetKey sees it in that frame alone.
            button = words[0] == "click" ? KeyCode.Mouse0 : KeyCode.Mouse1;
            Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
            Input.held.Add(button.Value);
        }
        else if (words.Length >= 2 && GameObject.Find(words[0]) != null)
        {
            // Two words call a parameterless method; a third word that parses as an int needs an
            // int parameter, and any other third word needs a string one.
            object value = words.Length < 3 ? null : int.TryParse(words[2], out int number) ? number : words[2];
            // Takes the first active object with that name; each of its scripts with a matching
            // method is called.
            GameObject.Find(words[0]).SendMessage(words[1], value);
        }
        else
            output.WriteLine("unknown: " + line);
        Frame.Run(FrameTime);
        if (button != null)
            Input.held.Remove(button.Value);
    }

    // A renderer's plain stand-in: each active object with its pose and what its components show.
    static void Show(GameObject g, int depth, TextWriter output)
    {
        string shown = string.Join("", g.GetComponents<Component>().Select(Describe).Where(s => s != null).Select(s => "  " + s));
        // Angles wrap at 360, so one that rounds to 360 prints as 0.
        output.WriteLine(new string(' ', 2 * depth) + g.name + " " + Format(g.transform.position) + " rot " + Format(g.transform.rotation.eulerAngles, 360) + shown);
        // An inactive child is skipped with its whole branch.
        foreach (Transform child in g.transform)
            if (child.gameObject.activeSelf)
                Show(child.gameObject, depth + 1, output);
    }

    static string Describe(Component c)
    {
        // Cases go in order, so a disabled Text or Dropdown still shows its contents; only
        // behaviours that no case matches print "off", and an Animator without triggers prints
        // nothing.
        switch (c)
        {
            case Text text: return "\"" + text.text + "\"";
            case Dropdown dropdown: return "[" + string.Join(", ", dropdown.options.Select(o => o.text)) + "]";
            case SpriteRenderer sprite: return "sprite " + sprite.sprite?.name;
            case AudioSource audio: return "clip " + audio.clip?.name + (audio.isPlaying ? " playing" : "") + " volume " + Number(audio.volume);
            case AmplifyColorEffect lut: return "LUT " + lut.LutTexture?.name;
            case Grayscale grayscale: return "grayscale " + Number(grayscale.rampOffset) + (grayscale.enabled ? "" : " off");
            case Animator animator: return animator.triggers.Length == 0 ? null : "triggers " + string.Join(", ", animator.triggers);
            case Behaviour behaviour when !behaviour.enabled: return behaviour.GetType().Name + " off";
        }
        return null;
    }

    static string Format(Vector3 v, double wrap = double.MaxValue)
    {
        return "(" + Number(v.x, wrap) + ", " + Number(v.y, wrap) + ", " + Number(v.z, wrap) + ")";
    }

    static string Number(float f, double wrap = double.MaxValue)
    {
        // Adding 0.0 turns negative zero into zero, so -0.001 prints "0", not "-0".
        return (Math.Round(f, 2) % wrap + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
    }
}
