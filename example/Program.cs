// Does the engine's part: builds the menu (scene 0) and the tour (scene 1) in code, as their scenes
// would, and runs a frame for each line of typed input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Host builds each scene, turns typed words into input, and runs frames. Static state lives here
/// and in the engine classes.
/// </summary>
public static class Host
{
    /// <summary>
    /// These names are both the name and the tag of a room. Room i sits at z = 10(i+1), so the
    /// rooms are centred at z 10, 20, 30 and 40.
    /// </summary>
    static readonly string[] rooms = { "KorytarzCaly", "Generic Classroom", "IT Classroom", "Biblioteka" };
    /// <summary>
    /// This is the index of the scene Build last filled. Frame compares it with the active scene to
    /// notice that a script has loaded another scene.
    /// </summary>
    static int builtScene;
    /// <summary>
    /// This outlives a single line, so a "click" on a later line still reaches the button after an
    /// earlier "hover". Build resets it.
    /// </summary>
    static bool pointerOver;
    /// <summary>
    /// These are the objects that have already had Start. HashSet.Add returns true only the first
    /// time, so Frame can filter with it.
    /// </summary>
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    /// <summary>
    /// This holds each moving body's overlaps from its last frame, so Frame can tell a new contact
    /// (Enter) from a lasting one (Stay).
    /// </summary>
    static readonly Dictionary<GameObject, Collider[]> overlaps = new Dictionary<GameObject, Collider[]>();

    static void Main()
    {
        Load(0);
        Console.WriteLine(State());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Console.WriteLine(State());
        }
    }

    public static void Load(int scene)
    {
        // A fixed step of 0.1 s makes every frame give the same result, so a speed of 3 moves 0.3
        // per frame.
        Time.deltaTime = 0.1f;
        // In the stub this empties the object list, so Build starts from nothing.
        SceneManager.LoadScene(scene);
        Build();
    }

    static void Build()
    {
        builtScene = SceneManager.GetActiveScene().buildIndex;
        pointerOver = false;
        started.Clear();
        overlaps.Clear();
        // Scene 0 holds only the button and the propeller. Any other index gets the tour.
        if (builtScene == 0)
        {
            new GameObject("Start").AddComponent<ManageStartButton>().gameObject.AddComponent<BoxCollider>();
            new GameObject("Propeller").AddComponent<RotatePropeller>();
            return;
        }
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0f, 1f, 0f);
        player.AddComponent<MovePlayer>();
        player.AddComponent<RotatePlayer>();
        // The box is 1 × 2 × 1 around y = 1, so it spans y 0 to 2.
        player.AddComponent<BoxCollider>().size = new Vector3(1f, 2f, 1f);

        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<RotateCamera>();
        camera.AddComponent<FollowPlayer>().player = player;
        // The aim script gets its icon and three named sprites here. Its private layer mask is
        // then set by reflection to 1 << 8 = 256, so Raycast tests only layer 8.
        PlayPauseVideo aim = camera.AddComponent<PlayPauseVideo>();
        aim.playSignObj = new GameObject("Icon").AddComponent<Image>();
        aim.playSign = new Sprite { name = "play" };
        aim.pauseSign = new Sprite { name = "pause" };
        aim.loadSign = new Sprite { name = "load" };
        // The guides are on layer 8.
        typeof(PlayPauseVideo).GetField("layerMaskInteract", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(aim, new LayerMask { value = 1 << 8 });
        new GameObject("Instructions").AddComponent<ControlManual>();

        MoveAssistant guide = Guide("Guide", -3f).AddComponent<MoveAssistant>();
        guide.playerHandle = player;
        guide.my_video = guide.GetComponent<VideoPlayer>();
        MoveAssistantD guideD = Guide("Guide D", 3f).AddComponent<MoveAssistantD>();
        guideD.playerHandle = player;
        guideD.my_video = guideD.GetComponent<VideoPlayer>();
        // With playOnAwake set, the stub starts a clip as soon as a url is assigned.
        guideD.my_video.playOnAwake = true;

        for (int i = 0; i < rooms.Length; i++)
        {
            GameObject room = new GameObject(rooms[i]) { tag = rooms[i] };
            room.transform.position = new Vector3(0f, 1f, 10f * (i + 1));
            // Room i covers x −10 to 10, y −2 to 4, and z from 10(i+1) − 4 to 10(i+1) + 4. For
            // example, Biblioteka spans z 36 to 44.
            room.AddComponent<BoxCollider>().size = new Vector3(20f, 6f, 8f);
            room.AddComponent<CheckForPlayerInRoom>();
        }
    }

    static GameObject Guide(string name, float x)
    {
        // The Rigidbody plus BoxCollider make Frame move the guide and send it trigger messages.
        // Layer 8 puts it under the aim's mask.
        GameObject guide = new GameObject(name) { tag = "Assistant", layer = 8 };
        guide.transform.position = new Vector3(x, 2.6f, 0f);
        guide.AddComponent<Rigidbody>();
        guide.AddComponent<BoxCollider>();
        guide.AddComponent<VideoPlayer>();
        return guide;
    }

    // Runs one line of input: one frame, or N frames where it holds *N.
    public static void Run(string line)
    {
        // Input lasts for one line only, so keys are not held over to the next line. Within a *N
        // line, the same keys, axes and click apply on every frame.
        Input.keys.Clear();
        Input.keysDown.Clear();
        Input.mouseButtonsDown.Clear();
        Input.axes.Clear();
        int frames = 1;
        string pointer = null;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // "*10" runs ten frames. "*0" or a negative count runs none, and a "*" word that is
            // not a number falls through and is reported as unknown.
            if (word.StartsWith("*") && int.TryParse(word.Substring(1), out int count))
            {
                frames = count;
            }
            else if (word is "w" or "a" or "s" or "d")
            {
                // Parsing with ignoreCase maps "w" to KeyCode.W.
                Input.keys.Add(Enum.Parse<KeyCode>(word, true));
            }
            else if (word == "esc")
            {
                Input.keysDown.Add(KeyCode.Escape);
            }
            else if (word == "click")
            {
                Input.mouseButtonsDown.Add(0);
            }
            else if (word is "hover" or "leave")
            {
                // If both words appear, the last one wins.
                pointer = word;
            }
            else if ((word.StartsWith("mx=") || word.StartsWith("my=")) && float.TryParse(word.Substring(3), NumberStyles.Float, CultureInfo.InvariantCulture, out float axis))
            {
                Input.axes[word[1] == 'x' ? "Mouse X" : "Mouse Y"] = axis;
            }
            else
            {
                // The rest of the line still runs.
                Console.WriteLine("unknown word: " + word);
            }
        }
        for (int i = 0; i < frames; i++)
        {
            Frame(pointer);
        }
    }

    // Start, the physics (before Update, as in the engine's frame), Update, then the pointer.
    static void Frame(string pointer)
    {
        // This is a snapshot. Objects made during the frame are first visited next frame, and
        // objects destroyed mid-frame are still visited in this one.
        GameObject[] objects = SceneManager.GetActiveScene().GetRootGameObjects();
        foreach (GameObject obj in objects.Where(started.Add))
        {
            obj.SendMessage("Start");
        }
        foreach (GameObject obj in objects)
        {
            Rigidbody body = obj.GetComponent<Rigidbody>();
            BoxCollider box = obj.GetComponent<BoxCollider>();
            // Only objects with both components move, which are the two guides in the tour.
            if (body != null && box != null)
            {
                // Each frame adds velocity × 0.1 to the position.
                obj.transform.position = obj.transform.position + body.velocity * Time.deltaTime;
                // The object's own box is dropped. Rooms, the player and the other guide can all
                // count as overlaps.
                Collider[] now = Physics.OverlapBox(obj.transform.position + box.center, box.size * 0.5f).Where(c => c != box).ToArray();
                Collider[] before = overlaps.GetValueOrDefault(obj, new Collider[0]);
                overlaps[obj] = now;
                foreach (Collider other in now)
                {
                    // Only the moving object is told, and a box it has left simply drops out of
                    // the stored list.
                    obj.SendMessage(before.Contains(other) ? "OnTriggerStay" : "OnTriggerEnter", other);
                }
            }
        }
        foreach (GameObject obj in objects)
        {
            obj.SendMessage("Update");
        }
        GameObject button = GameObject.Find("Start");
        // Pointer messages go out on each frame of a line that names "hover" or "leave". Lines
        // without either keep the last state.
        if (button != null && pointer != null)
        {
            pointerOver = pointer == "hover";
            button.SendMessage(pointerOver ? "OnMouseEnter" : "OnMouseExit");
        }
        // A click reaches the button only while the pointer is over it, as set on this line or an
        // earlier one.
        if (button != null && pointerOver && Input.GetMouseButtonDown(0))
        {
            button.SendMessage("OnMouseDown");
        }
        // A scene loaded during this frame (for example by clicking Start) is filled here before
        // the next frame.
        if (SceneManager.GetActiveScene().buildIndex != builtScene)
        {
            Build();
        }
    }

    public static string State()
    {
        if (builtScene == 0)
        {
            return "menu | button scale " + GameObject.Find("Start").transform.localScale
                + " | propeller " + GameObject.Find("Propeller").transform.eulerAngles.y;
        }
        Transform player = GameObject.Find("Player").transform;
        Vector3 view = GameObject.Find("Main Camera").transform.eulerAngles;
        Image icon = GameObject.Find("Icon").GetComponent<Image>();
        string state = "tour | player " + player.position + " heading " + Math.Round(player.eulerAngles.y)
            + " | camera pitch " + Math.Round(view.x) + " yaw " + Math.Round(view.y)
            + " | cursor " + Cursor.lockState + (Cursor.visible ? " shown" : " hidden");
        foreach (string name in new[] { "Guide", "Guide D" })
        {
            GameObject guide = GameObject.Find(name);
            VideoPlayer video = guide.GetComponent<VideoPlayer>();
            // Path.GetFileName(null) returns null, so a guide with no url shows "no clip". A clip
            // that is neither playing nor paused shows as "silent".
            state += " | " + name + " " + guide.transform.position + " " + (Path.GetFileName(video.url) ?? "no clip")
                + (video.isPlaying ? " playing" : video.isPaused ? " paused" : " silent");
        }
        return state + " | icon " + (icon.sprite == null ? "none" : icon.sprite.name) + " alpha " + icon.color.a
            + " | was in: " + string.Join(", ", rooms.Where(r => GameObject.Find(r).GetComponent<CheckForPlayerInRoom>().isPlayerIn))
            + (GameObject.Find("Instructions") != null ? " | instructions shown" : "");
    }
}
