// The Unity host's part: builds scene 0, runs frames, feeds input and contacts typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Set only by Build, which Load triggers; Run and Status read them at once, so Load must run
    /// before either.
    /// </summary>
    static GameObject mainCamera, player, boss;
    /// <summary>
    /// Held directly so Status can read both gates' positions whatever their tag or active state
    /// later is.
    /// </summary>
    static GameObject[] gates;

    public static void Main()
    {
        Console.WriteLine(Load());
        string line;
        // Prints one status line per input line until ReadLine gives null at the end of input.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Load()
    {
        // Makes float.Parse read a dot as the decimal point and makes the F2 fields in Status
        // print one, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SceneManager.scenes = new Action[] { Build };
        // LoadSceneAsync destroys every object in GameObject.scene before calling Build, so each
        // Load starts from an empty scene and overwrites the statics above.
        SceneManager.LoadSceneAsync(0);
        return Status();
    }

    // scene 0, as the inspector fills it
    static void Build()
    {
        // GameObject.scene keeps creation order and Send follows it, so the camera's scripts get
        // each message before the player's, the keys', the gates' and the boss's.
        mainCamera = Make("MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        mainCamera.AddComponent<Camera>().orthographicSize = 5;
        Roteiro roteiro = mainCamera.AddComponent<Roteiro>();
        roteiro.audioSource1 = mainCamera.AddComponent<AudioSource>();
        roteiro.audioSource2 = mainCamera.AddComponent<AudioSource>();
        // 22 clips named 00 to 21, each one second long, which is 50 frames at 0.02 s.
        roteiro.audios = Enumerable.Range(0, 22).Select(i => new AudioClip { name = i.ToString("00"), length = 1 }).ToArray();
        player = Make("Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<PlayerController>();
        // Becomes the player's first child, so anything parented to the player later sits at child
        // index 1 or beyond.
        Make("Untagged").transform.parent = player.transform;
        mainCamera.AddComponent<CameraFollow>().target = player;
        // The keys and the hidden arrays start inactive, so tag lookups, Send and the keys= and
        // fakes= counts skip them until SetActive(true) is called on them.
        roteiro.key1 = Make("Key", false);
        roteiro.key2 = Make("Key", false);
        gates = new[] { Make("Gate"), Make("Gate") };
        roteiro.trueFake = Hidden(2, "FakeKey");
        roteiro.fakeKeys = Hidden(36, "FakeKey");
        roteiro.endGame = Hidden(3, "Untagged");
        boss = Make("Untagged");
        boss.transform.position = new Vector3(0, 6, 0);
        boss.AddComponent<Boss>().camera = mainCamera;
        Make("MudaFase0");
        Make("MudaFase3");
        // Sent last, once every reference is wired, and only to the objects active now.
        Send("Start");
    }

    static GameObject Make(string tag, bool active = true)
    {
        // Every object gets a Collider2D, so enter always has a collider to pass.
        GameObject obj = new GameObject { tag = tag };
        obj.AddComponent<Collider2D>();
        if (tag == "Key")
        {
            obj.AddComponent<Rigidbody2D>();
            obj.AddComponent<Chave>();
        }
        if (tag == "Gate")
        {
            obj.AddComponent<Gate>();
        }
        obj.SetActive(active);
        return obj;
    }

    static GameObject[] Hidden(int count, string tag)
    {
        return Enumerable.Range(0, count).Select(i => Make(tag, false)).ToArray();
    }

    static GameObject[] Active()
    {
        // A snapshot, so objects made, destroyed or deactivated while a message is sent do not
        // change which objects that pass reaches.
        return GameObject.scene.Where(obj => obj.activeSelf).ToArray();
    }

    static void Send(string methodName)
    {
        foreach (GameObject obj in Active())
        {
            obj.SendMessage(methodName);
        }
    }

    // one frame in Unity's order: physics step, bodies moved, Update, then the coroutines
    static void Frame()
    {
        // Time advances before any script runs, so waits and isPlaying checks in this frame see
        // the new time.
        Time.time += Time.deltaTime;
        Send("FixedUpdate");
        foreach (GameObject obj in Active())
        {
            Rigidbody2D body = obj.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                // Bodies move after FixedUpdate and before Update, so a velocity first set in
                // Update moves the body only on the next frame: at velocity 1, two frames move it
                // 0.02.
                obj.transform.position += (Vector3)body.velocity * Time.deltaTime;
            }
        }
        Send("Update");
        Send("StepCoroutines");
        // Keys from a keys line count as pressed for one frame only; axes stay held until the next
        // axis line.
        Input.keysDown.Clear();
    }

    public static string Run(string line)
    {
        // Repeated spaces are ignored; an empty line has no first word and falls through to
        // unknown command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "keys":
                    // Every name is parsed before any is added, so one unknown name, which makes
                    // Enum.Parse throw ArgumentException, adds no key.
                    Input.keysDown.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
                    break;
                case "axis":
                    // The first number is horizontal and the second vertical; both are parsed
                    // before either is stored, so a bad or missing second number leaves both axes
                    // unchanged.
                    float horizontal = float.Parse(words[1]);
                    Input.axes["Vertical"] = float.Parse(words[2]);
                    Input.axes["Horizontal"] = horizontal;
                    break;
                case "frames":
                    for (int n = int.Parse(words[1]); n > 0; n--)
                    {
                        Frame();
                    }
                    break;
                case "hit":
                case "enter":
                    // Takes the earliest-made active object with that tag, so while both gates are
                    // active, hit Gate reaches the first one.
                    GameObject other = GameObject.FindGameObjectWithTag(words[1]);
                    if (other == null)
                    {
                        return "no active object is tagged " + words[1];
                    }
                    bool hit = words[0] == "hit";
                    // Every component of the player that has a method of that name gets the call;
                    // hit passes a Collision2D wrapping the object, enter passes its Collider2D.
                    player.SendMessage(hit ? "OnCollisionEnter2D" : "OnTriggerEnter2D", hit ? new Collision2D { gameObject = other } : other.GetComponent<Collider2D>());
                    break;
                case "restart":
                    mainCamera.GetComponent<Roteiro>().ReiniciarJogo();
                    break;
                default:
                    return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is FormatException or ArgumentException or IndexOutOfRangeException)
        {
            return "cannot read: " + line;
        }
        return Status();
    }

    public static string Status()
    {
        // Single spaces separate the name=value fields; keys and fakes count only active objects,
        // and end is True only when all three endGame objects are active.
        Roteiro roteiro = mainCamera.GetComponent<Roteiro>();
        PlayerController controller = player.GetComponent<PlayerController>();
        return $"estagio={roteiro.estagio} clip={roteiro.ClipName()} playing={roteiro.IsPlaying()} music={roteiro.audioSource1.clip.name}"
            + $" pos={player.transform.position} vel={player.GetComponent<Rigidbody2D>().velocity} key={controller.key} enganado={controller.enganado}"
            + $" keys={GameObject.FindGameObjectsWithTag("Key").Length} fakes={GameObject.FindGameObjectsWithTag("FakeKey").Length}"
            + $" gates={gates[0].transform.position.x:F2}/{gates[1].transform.position.x:F2} boss={boss.transform.position.y:F2}"
            + $" camera={mainCamera.transform.position} size={mainCamera.GetComponent<Camera>().orthographicSize:F2} end={roteiro.endGame.All(obj => obj.activeSelf)}";
    }
}
