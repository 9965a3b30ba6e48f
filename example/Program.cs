/*
 * Hosts the game as a console program: Start registers the scene list and loads scene 0. Each
 * typed line then becomes input for the Engine, followed by a number of frames and a printed
 * one-line view. The scene builders create objects with their components and fields already set.
 * They keep the parts the view reads in static fields, which the tests also read. Those fields
 * outlive a scene load, so after an unload they refer to destroyed objects that compare equal to
 * null.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes as the editor would have saved them, feeds typed
/// input, runs frames and prints what the screen shows.
/// </summary>
public static class Program
{
    /// <summary>
    /// Printed instead of a view when a line matches no command; no frame runs then.
    /// </summary>
    const string Usage = "commands: click, key Space, key E, mouse X Y, wait N";

    public static ButtonsScript menu;
    public static GameObject player, prompt, eye;
    public static WearUI suit;
    public static Image boostBar, blackout;
    public static Animator door, finalDoor;

    static void Main()
    {
        Start();
        // Stops at end of input, where ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;) Command(line);
    }

    /// <summary>The build list, then scene 0 as the engine starts it.</summary>
    public static void Start()
    {
        // Build order matters: Load(0) opens the menu, and SceneManager.LoadScene resolves names
        // and indexes against this array. DeathScene builds nothing, so its view is only the scene
        // and cursor.
        Engine.Scenes = new (string, Action)[] { ("Menu", Menu), ("GameScene", Game), ("DeathScene", () => { }) };
        Engine.Load(0);
        Console.WriteLine(View());
    }

    /// <summary>Runs one typed command's frames and prints the view.</summary>
    public static void Command(string line)
    {
        // One frame per command unless wait sets the count. "wait 0" runs no frame but still
        // prints the view. A wait that fails to parse or is negative falls through to the usage
        // line.
        int frames = 1;
        // RemoveEmptyEntries lets repeated spaces through, so "key  E" matches like "key E";
        // letter case must match exactly.
        switch (line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            case ["click"]:
                // Calls the button handler directly, as a click on the menu would. In the game
                // scene the menu from the unloaded scene is destroyed and compares equal to null,
                // so click then only runs a frame.
                if (menu != null) menu.StartGame();
                break;
            case ["key", "Space"]:
                // Keys and mouse axes last one frame: Engine.Frame clears them at its end, so
                // GetKeyDown sees a press in that frame only.
                Engine.Press(KeyCode.Space);
                break;
            case ["key", "E"]:
                Engine.Press(KeyCode.E);
                break;
            case ["mouse", var x, var y] when float.TryParse(x, out var mouseX) && float.TryParse(y, out var mouseY):
                Engine.Mouse(mouseX, mouseY);
                break;
            case ["wait", var n] when int.TryParse(n, out frames) && frames >= 0:
                break;
            default:
                Console.WriteLine(Usage);
                return;
        }
        // Input is set before the frames run, so the first frame sees it.
        for (int i = 0; i < frames; i++) Engine.Frame();
        Console.WriteLine(View());
    }

    static void Menu()
    {
        menu = new GameObject("Canvas").AddComponent<ButtonsScript>();
    }

    static void Game()
    {
        var audio = new GameObject("AudioManager");
        // Each clip carries its sound's name, which the stub prints when a source plays; Back and
        // Siren are the two looping sounds.
        audio.AddComponent<AudioManager>().sounds = new[] { "Back", "Siren", "Door", "Screamer", "Boost", "Wear" }
            .Select(n => new Sound { name = n, clip = new AudioClip { name = n }, loop = n is "Back" or "Siren" }).ToArray();
        audio.AddComponent<SceneMusic>();

        // The player box is 1 by 2 by 1 at height 1. The Rigidbody makes Engine.Frame move it by
        // its velocity and test it against triggers.
        player = Place("Player", 0, 1, 0, new Vector3(1, 2, 1));
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        var ui = new GameObject("BoostBar");
        boostBar = ui.AddComponent<Image>();
        // The boost bar's object is also the suit's objectBoostUI below, so both scripts act on
        // one object, which View reads through its Image.
        var move = player.AddComponent<MoveNew>();
        (move.BoostBar, move.boostBar, move.Boost, move.maxBoost, move.boostCost, move.boostRecharge) = (ui, boostBar, 1, 1, 0.5f, 0.2f);
        var look = player.AddComponent<MouseLook>();
        look.playerBody = player.transform;
        prompt = new GameObject("Prompt");
        // Starts hidden; View shows the prompt text only while this object is active.
        prompt.SetActive(false);
        // The camera sits on the player, so interaction rays start at the player's centre, inside
        // its own box, which Raycast skips.
        var interaction = player.AddComponent<PlayerInteraction>();
        (interaction.fpsCam, interaction.interactionDiatance, interaction.interactionUI, interaction.interactionText) =
            (player.AddComponent<Camera>(), 3, prompt, prompt.AddComponent<TextMeshProUGUI>());

        // Straight ahead at zero yaw: forward is +z, and the door's near face is at z 1.9, inside
        // reach 3.
        var doorObject = Place("Door", 0, 1, 2, new Vector3(1, 2, 0.2f));
        doorObject.AddComponent<OpenDoor>().Doore = door = doorObject.AddComponent<Animator>();

        // A ray along +x from the player, as at yaw 90, enters the suit's box at x 1.75. The final
        // door at x -2 is met the same way along -x, with its face at -1.9.
        suit = Place("Suit", 2, 1, 0, new Vector3(0.5f, 2, 1)).AddComponent<WearUI>();
        (suit.object1Item, suit.object2Item, suit.object3Item) = (new GameObject("Item1"), new GameObject("Item2"), new GameObject("Item3"));
        (suit.object1UI, suit.object2UI, suit.object3UI, suit.objectBoostUI) = (new GameObject("Rack1"), new GameObject("Rack2"), new GameObject("Rack3"), ui);

        // The zone spans z 9.5 to 10.5; the player's box starts to overlap it once its centre
        // passes z 9.
        var zone = Place("DangerZone", 0, 1, 10, new Vector3(4, 2, 1));
        zone.GetComponent<Collider>().isTrigger = true;
        // The zone is given object1Item, the same object View reports as "suit on".
        zone.AddComponent<TriggerUILose>().suit = suit.object1Item;

        var finalObject = Place("FinalDoor", -2, 1, 0, new Vector3(0.2f, 2, 1));
        var final = finalObject.AddComponent<DoorFinal>();
        final.Doore = finalDoor = finalObject.AddComponent<Animator>();
        final.object1Eye = eye = new GameObject("Eye");
        final.blackoutPanel = blackout = new GameObject("Black").AddComponent<Image>();
        // Starts black with alpha 1; r, g and b stay 0.
        blackout.color = new Color { a = 1 };
    }

    /// <summary>An object at a point with a box collider of the given size.</summary>
    static GameObject Place(string name, float x, float y, float z, Vector3 size)
    {
        var obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        obj.AddComponent<Collider>().size = size;
        return obj;
    }

    /// <summary>What the screen shows, on one line.</summary>
    public static string View()
    {
        var view = $"scene {Engine.Scene}, cursor {Cursor.lockState}";
        // Other scenes print only scene and cursor, since the game fields would point at destroyed
        // objects or still be null.
        if (Engine.Scene != "GameScene") return view;
        // The stub keeps raw Euler angles, so pitch and yaw print as set, negative ones included.
        Vector3 at = player.transform.position, look = player.transform.localRotation.eulerAngles;
        view += $", at ({at.x:F2}, {at.y:F2}, {at.z:F2}), looking ({look.x:F0}, {look.y:F0})";
        if (prompt.activeSelf) view += $", prompt \"{prompt.GetComponent<TextMeshProUGUI>().text}\"";
        if (boostBar.gameObject.activeSelf) view += $", boost {boostBar.fillAmount:F2}";
        // Door state is read back from the Animator bool character_nearby.
        if (door.GetBool("character_nearby")) view += ", door open";
        if (finalDoor.GetBool("character_nearby")) view += ", final door open";
        if (suit.object1Item.activeSelf) view += ", suit on";
        if (eye.activeSelf) view += ", eye";
        if (blackout.gameObject.activeSelf) view += $", black {blackout.color.a:F2}";
        return view;
    }
}
