// The start: builds the menu (0) and game (1) scenes as wired in the inspector, and runs frames on typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Reads commands from standard input until it ends; each line runs one or more 0.02 s frames
    /// and then prints the state.
    /// </summary>
    static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Start()
    {
        // Index 0 is the menu and 1 the game; a load takes effect only at the end of a frame, so
        // "wait 0.04" builds the menu in one frame and runs it in the next.
        SceneManager.scenes = new Action[] { MenuScene, GameScene };
        SceneManager.LoadSceneAsync(0);
        Run("wait 0.04");
    }

    public static void Run(string line)
    {
        var w = line.Trim().Split(' ');
        // A number command needs exactly two words with a numeric last one: "wait 1" passes, while
        // "wait" alone or "wait 1 2" falls to the help text.
        var ok = float.TryParse(w.Last(), out float x) && w.Length == 2;
        if (ok && w[0] == "drop")
        {
            // Pressed for one frame and released the next, so GetMouseButtonUp is true in the
            // second frame only.
            Input.mousePosition = new Vector3(x, 0, 0);
            Input.held = true;
            Engine.Frame(0.02f);
            Input.held = false;
            Engine.Frame(0.02f);
        }
        else if (ok && w[0] == "wait")
        {
            // Seconds become whole frames: "wait 1.2" runs 60, and "wait 0.01" gives 0.5, which
            // Math.Round takes to 0, so no frame runs.
            for (int i = 0; i < Math.Round(x / 0.02f); i++) Engine.Frame(0.02f);
        }
        else if (w[0] == "click" && Button(w.Last()) is Action click)
        {
            // A scene loads at the end of this frame and starts in the next.
            Engine.Frame(0.02f, click);
            Engine.Frame(0.02f);
        }
        else
        {
            Console.WriteLine("commands: drop X, wait S, click Type.method");
            return;
        }
        foreach (var text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
        // A ball is marked held when its object is the one the player holds; the list prints only
        // while a GameManager exists.
        var balls = Object.FindObjectsOfType<Ball>().Select(b => $"{b.num} at ({b.transform.position.x:0.00}, {b.transform.position.y:0.00})" + (b.gameObject == Player.instance.numBall ? " held" : ""));
        if (GameManager.instance) Console.WriteLine("balls: " + string.Join(", ", balls) + "\nend screen " + (GameManager.instance.endCanver.activeSelf ? "shows" : "hidden"));
        Console.WriteLine("time scale " + Time.timeScale);
    }

    // A button wired to Type.method; the hidden end screen's too.
    static Action Button(string handler)
    {
        var name = handler.Split('.');
        // Inactive objects are searched too; the first component whose type name matches wins, and
        // GetMethod with Type.EmptyTypes finds only a public method taking no arguments.
        var target = Object.FindObjectsOfType<MonoBehaviour>(true).FirstOrDefault(b => b.GetType().Name == name[0]);
        var method = target?.GetType().GetMethod(name.Last(), Type.EmptyTypes);
        return method == null ? null : () => method.Invoke(target, null);
    }

    static void MenuScene()
    {
        new GameObject("best score").AddComponent<Text>().gameObject.AddComponent<MenuScore>();
        new GameObject().AddComponent<Menu>();
    }

    static void GameScene()
    {
        new GameObject().AddComponent<Camera>();
        var end = new GameObject();
        end.AddComponent<End>();
        end.SetActive(false);
        new GameObject().AddComponent<GameManager>().endCanver = end;
        var audio = new GameObject();
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>().clips = new[] { new AudioClip { name = "landing" }, new AudioClip { name = "merge" } };
        // The ball prefab stays out of the scene until instantiated.
        var prefab = new GameObject { tag = "NumBall" };
        // Taken out of Engine.objects, the prefab is never found by FindObjectsOfType, so it gets
        // no Start, Update or physics.
        Engine.objects.Remove(prefab);
        var ball = prefab.AddComponent<Ball>();
        ball.numText = prefab.AddComponent<TextMesh>();
        ball.nextBall = prefab;
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>();
        var player = new GameObject().AddComponent<Player>();
        player.transform.position = new Vector3(0, 4, 0);
        player.leftPox = Box(-2.5f, 0, 0.2f, 10);
        player.rightPox = Box(2.5f, 0, 0.2f, 10);
        player.numBallPrefab = prefab;
        // The floor's top is at y -3.5, so an unscaled ball of radius 0.5 comes to rest with its
        // centre near -3.
        Box(0, -4, 5.2f, 1).tag = "Floor";
        var line = Box(0, 3, 5, 0.1f);
        line.tag = "DeadLine";
        // As a trigger the line gets trigger messages but never pushes balls.
        line.GetComponent<BoxCollider2D>().isTrigger = true;
        line.AddComponent<DeadLine>().end = end;
        new GameObject("score").AddComponent<Text>().gameObject.AddComponent<Score>();
    }

    static GameObject Box(float x, float y, float width, float height)
    {
        var box = new GameObject();
        box.transform.position = new Vector3(x, y, 0);
        box.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return box;
    }
}
