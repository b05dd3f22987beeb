/*
 * Lays out the menu and the race from code, registering one builder per build index with the host.
 * It turns console commands into the pad presses, trigger contacts and waiting that drive the
 * game's scripts. Load queues scene 0 and runs one frame, so the menu exists before any command.
 * The race builds a player and an AI template, kept out of the live scene, for the join manager
 * and AIStartManager to spawn from. Commands find racers by tag and join order, and other objects
 * by name, at the moment they run; lookup, number and missing-word errors come back as a printed
 * line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: lays out the menu and the race as the scenes would, and plays the pads, contacts and screen.
public static class Game
{
    public static void Load()
    {
        Host.Scenes[0] = Menu;
        Host.Scenes[1] = Race;
        // LoadScene only queues the load for the end of a frame, so one frame is run here to lay
        // out the menu before the first command.
        SceneManager.LoadScene(0);
        Host.Frame();
    }

    static void Menu()
    {
        var menu = new GameObject("Menu");
        var startGame = menu.AddComponent<StartGame>();
        startGame.Num = Child<Text>(menu, "Num");
        startGame.Num.text = "1";
    }

    static void Race()
    {
        var raceManager = new GameObject("RaceManager").AddComponent<RaceManager>();
        var inputs = new GameObject("PlayerInputManager");
        var playerInputManager = inputs.AddComponent<PlayerInputManager>();
        var join = inputs.AddComponent<JoinBehaviour>();
        join.PlayerInputManager = playerInputManager;
        // The template is rebuilt each time the race is laid out; JoinPlayer clones it, and the
        // clone's public fields are pointed at its own children.
        playerInputManager.playerPrefab = PlayerPrefab();
        playerInputManager.onPlayerJoined += join.OnJoining;
        var aiStartManager = new GameObject("AIStartManager").AddComponent<AIStartManager>();
        aiStartManager.AIPlayer = AIPrefab();

        var plane = new GameObject("StartPlane");
        plane.AddComponent<BoxCollider>();
        // The plane carries both the collider and StartManager, so "enter StartPlane P1" delivers
        // OnTriggerEnter to StartManager.
        var startManager = plane.AddComponent<StartManager>();
        startManager.AIStartManager = aiStartManager;
        startManager.PlayerInputManager = playerInputManager;
        startManager.RaceManager = raceManager;
        startManager.StartPlane = plane;
        startManager.StartTrigger = new GameObject("StartTrigger");
        startManager.Players = new List<GameObject>();

        // The line and the checkpoint hold no script, so their crossings are handled by the
        // racer's own scripts, which the host also sends OnTriggerEnter.
        new GameObject("StartFinishLine").AddComponent<BoxCollider>();
        new GameObject("Checkpoint").AddComponent<BoxCollider>();
        Box<CapsuleCollider>("SpeedItem");
        Box<SphereCollider>("MarbleItem");
        var pad = new GameObject("SpeedPad");
        pad.AddComponent<SpeedBoost>();
        pad.AddComponent<BoxCollider>();
    }

    static void Box<T>(string name) where T : Collider, new()
    {
        var box = new GameObject(name);
        box.AddComponent<Item>();
        box.AddComponent<T>();
        box.AddComponent<MeshRenderer>();
    }

    static GameObject PlayerPrefab()
    {
        GameObject ball = Ball("Player");
        ball.AddComponent<PlayerInput>();
        var movement = ball.AddComponent<PlayerMovement>();
        var raceLogic = ball.AddComponent<RaceLogic>();
        movement.Hamster = Hamster(ball);
        // The Hamster child follows the ball and takes the camera turns; the "camera" command
        // reaches it by that child name.
        movement.Hamster.gameObject.AddComponent<cameraMovement>();
        var projectile = Child<Projectile>(ball, "Projectile");
        // The marble knows its shooter, and "hit" sends this collider into the listed racers.
        projectile.Owner = ball;
        projectile.gameObject.AddComponent<Rigidbody>();
        projectile.gameObject.AddComponent<SphereCollider>();
        movement.Proj = projectile.gameObject;

        movement.Countdown = Child<Text>(ball, "Countdown");
        movement.Marble = Child<RawImage>(ball, "Marble");
        movement.Boost = Child<RawImage>(ball, "Boost");
        raceLogic.PositionUI = Child<Text>(ball, "Position");
        raceLogic.LapsUI = Child<Text>(ball, "Laps");
        raceLogic.IDUI = Child<Text>(ball, "ID");
        raceLogic.LB = Child<RawImage>(ball, "Leaderboard");
        raceLogic.First = Child<Text>(ball, "First");
        raceLogic.Second = Child<Text>(ball, "Second");
        raceLogic.Third = Child<Text>(ball, "Third");
        raceLogic.Fourth = Child<Text>(ball, "Fourth");
        raceLogic.Fifth = Child<Text>(ball, "Fifth");
        raceLogic.Sixth = Child<Text>(ball, "Sixth");
        // Once it is out of the live objects, the template gets no frames or contacts and is never
        // found by tag, so only joined clones count as players.
        Host.Prefab(ball);
        return ball;
    }

    static GameObject AIPrefab()
    {
        GameObject ball = Ball("AI");
        var movement = ball.AddComponent<AIMovement>();
        movement.Hamster = Hamster(ball);
        var target = Child<CheckpointMover>(ball, "Target");
        target.Owner = ball;
        target.gameObject.AddComponent<BoxCollider>();
        movement.Target = target.transform;
        Host.Prefab(ball);
        return ball;
    }

    static GameObject Ball(string tag)
    {
        // The tag is what Racer and Show search by, so it must stay "Player" or "AI".
        var ball = new GameObject(tag) { tag = tag };
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<SphereCollider>();
        return ball;
    }

    static Transform Hamster(GameObject ball)
    {
        var tracking = Child<HamsterTracking>(ball, "Hamster");
        tracking.Target = ball.transform;
        return tracking.transform;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.AddComponent<T>();
    }

    // Runs one command line; returns what it prints.
    public static string Do(string line)
    {
        // Repeated spaces give no empty words; a blank line, or one whose first word starts with
        // #, prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return "";
        // Only three kinds of exception become a message: KeyNotFoundException from lookups and
        // unknown commands, FormatException from bad numbers, and IndexOutOfRangeException from
        // missing words, as in "move P1 1". Any other exception reaches the caller.
        try
        {
            return Command(words);
        }
        catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException)
        {
            return $"can't do \"{line.Trim()}\": {e.Message}";
        }
    }

    static string Command(string[] words)
    {
        // A default context carries no value; it is passed only where no stick or axis value is
        // given.
        var pad = new InputAction.CallbackContext();
        switch (words[0])
        {
            case "1": case "2": case "3": case "4": case "5": case "6":
                var startGame = Find("Menu").GetComponent<StartGame>();
                // The digit picks a handler by position: "4" gives index 3, which is Num4.
                new Action<InputAction.CallbackContext>[] { startGame.Num1, startGame.Num2, startGame.Num3, startGame.Num4, startGame.Num5, startGame.Num6 }[int.Parse(words[0]) - 1](pad);
                break;
            case "submit":
                Find("Menu").GetComponent<StartGame>().OnSubmit(pad);
                break;
            case "join":
                Find("PlayerInputManager").GetComponent<PlayerInputManager>().JoinPlayer();
                break;
            case "move":
                // This lookup is for players only, so an AI name fails with "no player" before
                // GetComponent could give null.
                Racer(words[1], true).GetComponent<PlayerMovement>().OnMove(new InputAction.CallbackContext(new Vector2(Number(words[2]), Number(words[3]))));
                break;
            case "camera":
                Racer(words[1], true).transform.Find("Hamster").GetComponent<cameraMovement>().OnCamera(new InputAction.CallbackContext(Number(words[2])));
                break;
            case "item":
                Racer(words[1], true).GetComponent<PlayerMovement>().OnItem(pad);
                break;
            case "shoot":
                Racer(words[1], true).GetComponent<PlayerMovement>().OnShoot(pad);
                break;
            case "enter":
                // All racer names are resolved before any contact is sent, so one unknown name
                // makes the whole line send nothing.
                foreach (GameObject racer in words.Skip(2).Select(r => Racer(r)).ToList())
                {
                    // The trigger is sought first among the racer's own children, so "enter Target
                    // AI1" reaches AI1's own target; after that it is sought among all live
                    // objects by name.
                    GameObject trigger = racer.transform.Find(words[1])?.gameObject ?? Find(words[1]);
                    Host.Enter(racer.GetComponent<Collider>(), trigger.GetComponent<Collider>());
                }
                break;
            case "hit":
                var marble = Racer(words[1], true).transform.Find("Projectile").GetComponent<Collider>();
                foreach (GameObject racer in words.Skip(2).Select(r => Racer(r)).ToList())
                    Host.Enter(marble, racer.GetComponent<Collider>());
                break;
            case "wait":
                // The host turns seconds into 0.02 s frames, rounded: "wait 1.1" runs 55 frames.
                Host.Wait(Number(words[1]));
                break;
            case "show":
                return Show();
            default:
                throw new KeyNotFoundException("no such command");
        }
        return "";
    }

    static string Show()
    {
        GameObject menu = GameObject.Find("Menu");
        if (menu != null)
            return "menu: " + menu.GetComponent<StartGame>().Num.text;
        var lines = new List<string>();
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        // P numbers follow the tag search order, the same order Racer uses.
        for (int i = 0; i < players.Length; i++)
        {
            var movement = players[i].GetComponent<PlayerMovement>();
            var raceLogic = players[i].GetComponent<RaceLogic>();
            string screen = $"P{i + 1} screen: {raceLogic.IDUI.text} | {raceLogic.LapsUI.text} | place {raceLogic.PositionUI.text} | countdown \"{movement.Countdown.text}\" | icons:"
                + (movement.Marble.enabled ? " Marble" : "") + (movement.Boost.enabled ? " Boost" : "");
            if (raceLogic.LB.enabled)
                screen += " | leaderboard: " + string.Join(", ", new[] { raceLogic.First, raceLogic.Second, raceLogic.Third, raceLogic.Fourth, raceLogic.Fifth, raceLogic.Sixth }.Select(t => t.text));
            lines.Add(screen);
        }
        for (int i = 0; i < players.Length; i++)
            lines.Add($"P{i + 1} {Body(players[i])} speed {players[i].GetComponent<PlayerMovement>().Speed}, marble {Body(players[i].transform.Find("Projectile").gameObject)}");
        GameObject[] ais = GameObject.FindGameObjectsWithTag("AI");
        for (int i = 0; i < ais.Length; i++)
        {
            var ai = ais[i].GetComponent<AIMovement>();
            lines.Add($"AI{i + 1} {Body(ais[i])} speed {ai.Speed} target {ai.Target.position}");
        }
        return string.Join(Environment.NewLine, lines);
    }

    static string Body(GameObject racer)
    {
        return $"at {racer.transform.position} velocity {racer.GetComponent<Rigidbody>().velocity}";
    }

    // P1 to P6 in join order, AI1 to AI5 in spawn order; a player only where asked.
    public static GameObject Racer(string name, bool player = false)
    {
        // With player set, "AI2" is read as a player name and fails because it does not start with
        // P. Without it, "AI2" parses to 2 and gives the second AI. "P0", or "P7" with six
        // players, fails the range check.
        bool ai = !player && name.StartsWith("AI");
        GameObject[] racers = GameObject.FindGameObjectsWithTag(ai ? "AI" : "Player");
        if ((ai || name.StartsWith("P")) && int.TryParse(name.Substring(ai ? 2 : 1), out int n) && n >= 1 && n <= racers.Length)
            return racers[n - 1];
        throw new KeyNotFoundException($"no {(player ? "player" : "racer")} {name}");
    }

    static GameObject Find(string name)
    {
        // A missing object becomes a KeyNotFoundException, which Do turns into a message instead
        // of a null reference later.
        return GameObject.Find(name) ?? throw new KeyNotFoundException($"no {name} here");
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same under any machine locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
