// The start: as host, does the scene's and the network manager's part; prints the state after each command.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Builds a scene by hand, with a controller holding eight text labels, a tagged scene camera,
/// three platforms and a network manager with one start position, then drives it with text
/// commands. The constructor must run after Engine.NewScene, because every new GameObject adds
/// itself to the engine's static object list. Do turns each command into an input axis, a run of
/// 0.1-second frames, a direct trigger call, a move or a deactivation. State reads the results back
/// as text. Join grows Players and PlayerCameras together, so index i in one matches index i in the
/// other.
/// </summary>
public class Program {
    const string Help = "commands: join | axis NAME VALUE | wait SECONDS | enter PLAYER PLATFORM | at PLAYER X Y Z | leave";

    public GameObject SceneCamera;
    public GameController Controller;
    public List<GameObject> Platforms = new List<GameObject>();
    public List<GameObject> Players = new List<GameObject>();
    public List<Transform> PlayerCameras = new List<Transform>();

    public Program () {
        // Set before anything is built, so isServer reads true for every NetworkBehaviour in this
        // scene.
        NetworkServer.active = true;
        Controller = new GameObject("Controller").AddComponent<GameController>();
        foreach (string label in new string[] { "text1", "text2", "text3", "Set1", "Set2", "Point1", "Point2", "MyColor" }) {
            // The labels are set after AddComponent has already run the controller's Awake, but
            // before its Start, which the first frame runs.
            SetField(Controller, label, Controller.gameObject.AddComponent<UnityEngine.UI.Text>());
        }

        SceneCamera = new GameObject("Scene Camera");
        // Camera.main finds the active object that carries this tag.
        SceneCamera.tag = "MainCamera";
        SceneCamera.AddComponent<Camera>();
        SceneCamera.AddComponent<CameraControll>();

        // The materials are shared by all three platforms, and State and the tests identify a
        // platform's colour by these names.
        Material[] materials = { new Material { name = "green" }, new Material { name = "orange" }, new Material { name = "turquoise" } };
        for (int i = 1; i <= 3; i++) {
            GameObject platform = new GameObject("Platform " + i);
            platform.AddComponent<Renderer>().material = materials[0];
            platform.AddComponent<AudioSource>();
            PlatformChanger changer = platform.AddComponent<PlatformChanger>();
            changer.Mat0 = materials[0];
            changer.Mat1 = materials[1];
            changer.Mat2 = materials[2];
            changer.Clip1 = new AudioClip { name = "orange" };
            changer.Clip2 = new AudioClip { name = "turquoise" };
            platform.AddComponent<PlatformController>();
            Platforms.Add(platform);
        }

        // AddComponent runs the manager's Awake, which sets NetworkManager.singleton, and
        // RegisterStartPosition goes through singleton, so this order is required.
        new GameObject("NetworkManager").AddComponent<NetworkManager>();
        NetworkManager.RegisterStartPosition(new GameObject("Start Position").transform);
    }

    // As the scene loader sets a private [SerializeField] field.
    static void SetField (object target, string field, object value) {
        // A misspelled field name makes GetField return null, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Spawns a player as the network manager would; the first is this machine's own.
    void Join () {
        GameObject player = new GameObject("Player " + (Players.Count + 1));
        player.tag = "Player";
        // The start position's transform is never moved, so every player begins at (0, 0, 0).
        player.transform.position = NetworkManager.singleton.GetStartPosition().position;
        // The CharacterController is also the player's Collider, which the enter command hands to
        // a platform.
        player.AddComponent<CharacterController>();
        PlayerColor color = player.AddComponent<PlayerColor>();
        PlayerMove move = player.AddComponent<PlayerMove>();
        GameObject cam = new GameObject(player.name + " Camera");
        cam.AddComponent<Camera>();
        // cam and DisableComp are filled after AddComponent has run Awake, but before the next
        // frame runs Start.
        SetField(move, "cam", cam.transform);
        PlayerSetup setup = player.AddComponent<PlayerSetup>();
        SetField(setup, "DisableComp", new Behaviour[] { move });
        // Only the first player to join is local, and both components read the same flag.
        color.isLocalPlayer = setup.isLocalPlayer = Players.Count == 0;
        Players.Add(player);
        PlayerCameras.Add(cam.transform);
    }

    public void Do (params string[] lines) {
        foreach (string line in lines) {
            // Repeated spaces are dropped, so a blank line reaches the default case and prints the
            // help.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "") {
            case "join":
                Join();
                break;
            case "axis":
                // Every word between the command and the last one forms the axis name, so "axis
                // Mouse X 2" sets "Mouse X" to 2. A bare "axis" gives a count of -1, and
                // string.Join throws ArgumentOutOfRangeException.
                Input.axes[string.Join(" ", words, 1, words.Length - 2)] = float.Parse(words[words.Length - 1]);
                break;
            case "wait":
                // Time advances in fixed 0.1-second frames: "wait 2.5" runs 25 frames, while "wait
                // 0.04" rounds to 0 and runs none.
                for (int frames = (int)MathF.Round(float.Parse(words[1]) * 10f); frames > 0; frames--) {
                    Engine.Frame(0.1f);
                }
                break;
            case "enter":
                // Indexes are 1-based: "enter 2 1" calls OnTriggerEnter on every component of
                // Platform 1 with Player 2's CharacterController.
                Platforms[int.Parse(words[2]) - 1].SendMessage("OnTriggerEnter", Players[int.Parse(words[1]) - 1].GetComponent<Collider>());
                break;
            case "at":
                Players[int.Parse(words[1]) - 1].transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
                break;
            case "leave":
                // Always the first, local player; SetActive runs OnDisable on its enabled
                // behaviours.
                Players[0].SetActive(false);
                break;
            default:
                Console.WriteLine(Help);
                break;
            }
        }
    }

    public string State () {
        string state = "scene camera " + (SceneCamera.activeSelf ? "on" : "off") + ", angles " + SceneCamera.transform.localEulerAngles + "\n";
        for (int i = 0; i < Players.Count; i++) {
            Transform player = Players[i].transform;
            // The team is PlayerColor.mycolor as it stands, and the pitch is rounded to one
            // decimal place.
            state += Players[i].name + ": team " + player.GetComponent<PlayerColor>().mycolor + ", at " + player.position + ", angles " + player.localEulerAngles
                + ", camera pitch " + PlayerCameras[i].localEulerAngles.x.ToString("F1") + "\n";
        }
        foreach (GameObject platform in Platforms) {
            state += platform.name + ": " + platform.GetComponent<Renderer>().material.name + ", MyTime " + platform.GetComponent<PlatformChanger>().MyTime + "\n";
        }
        return state + "orange: " + Controller.Set1.text + ", " + Controller.Point1.text + "; turquoise: " + Controller.Set2.text + ", " + Controller.Point2.text
            + "\n" + Controller.MyColor.text + "\nintro texts " + (Controller.text1.enabled ? "shown" : "hidden");
    }

    static void Main () {
        // Clears the static engine state before the constructor fills it.
        Engine.NewScene();
        Program game = new Program();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null) {
            try {
                // Only parse errors and bad or missing indexes are caught, and these print the
                // help; any other exception ends the program. The state is printed after every
                // line, whether it failed or not.
                game.Do(line);
            } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentOutOfRangeException) {
                Console.WriteLine(Help);
            }
            Console.WriteLine(game.State());
        }
    }
}
