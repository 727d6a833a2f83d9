// The engine's part: builds from code the scene that Application.LoadLevel names, as the inspector would
// join it, runs frames, and passes typed clicks, drags and hits on to the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program keeps one scene list for the whole run. Run reads one command per line and drives frames
/// and messages by hand. A level asked for with Application.LoadLevel is built only at the top of
/// the loop, so a load that a script starts during a command replaces the scene before the next
/// command is read, never in the middle of a frame.
/// </summary>
public static class Program
{
    /// <summary>
    /// The objects of the current level in creation order. Load clears it and Add appends to it.
    /// Name lookups in Run use LastOrDefault, so with duplicate names the newest object wins, while
    /// "hit" uses Find and so takes the first object named Ball.
    /// </summary>
    static readonly List<GameObject> scene = new List<GameObject>();
    /// <summary>
    /// The same two Sprite instances go to every button, music script and controller in every
    /// scene, and they survive each reload.
    /// </summary>
    static readonly Sprite orange = new Sprite { name = "Layer_Orange" }, blue = new Sprite { name = "Layer_Blue" };

    public static void Main() => Run(Console.In);

    public static void Run(TextReader input)
    {
        // Social forwards straight to Active, so this must be set before any script reports a
        // score or shows a board.
        Social.Active = new PlayGamesPlatform();
        // In the stub LoadLevel only records the name; the first pass of the loop builds the menu.
        Application.LoadLevel("Menu");
        for (string line; ; )
        {
            // This runs again after the last command, before ReadLine returns null, so a level
            // that the final command loads is still built and sent Start. Clearing the name stops
            // the same scene from being rebuilt on every pass.
            if (Application.loadedLevelName != null)
            {
                Load(Application.loadedLevelName);
                Application.loadedLevelName = null;
            }
            if ((line = input.ReadLine()) == null)
            {
                return;
            }
            // Splitting into at most two parts keeps names with spaces whole, so "click Next
            // Button" gives the name "Next Button". An empty line gives the single word "" and
            // falls to the default case.
            string[] words = line.Trim().Split(' ', 2);
            string name = words.Length > 1 ? words[1] : "";
            // Looked up for every command. For drag and wait the name holds numbers, so target is
            // simply unused.
            GameObject target = scene.LastOrDefault(o => o.name == name);
            try
            {
                switch (words[0])
                {
                    case "drag":
                        // "drag x1 y1 x2 y2" gives three frames: press at the start, move to the
                        // end while held, then release there. Fewer than four numbers raise
                        // IndexOutOfRangeException and text that is not a number raises
                        // FormatException; both are caught below.
                        float[] points = name.Split(' ').Select(float.Parse).ToArray();
                        Mouse(true, points[0], points[1]);
                        Mouse(true, points[2], points[3]);
                        Mouse(false, points[2], points[3]);
                        break;
                    case "wait":
                        // Seconds become whole frames of 1/64 s. For example, "wait 1" runs 64
                        // frames and "wait 75.5" runs 4832. A zero or negative time runs none.
                        for (int frames = (int)Math.Round(float.Parse(name) / Time.deltaTime); frames > 0; frames--)
                        {
                            Frame();
                        }
                        break;
                    // This guarded case must stay above the unguarded ones, so that they only ever
                    // see an existing target.
                    case "press" or "release" or "click" or "hit" or "show" when target == null:
                        Console.WriteLine("no object " + name);
                        break;
                    case "press" or "release" or "click":
                        // "press" sends only the down message, "release" only the up messages and
                        // "click" both, and each then runs one frame.
                        if (words[0] != "release")
                        {
                            target.SendMessage("OnMouseDown");
                        }
                        if (words[0] != "press")
                        {
                            target.SendMessage("OnMouseUp");
                            target.SendMessage("OnMouseUpAsButton");
                            if (name == "Leaderboard")
                            {
                                target.SendMessage("LeaderboardShow");
                            }
                        }
                        Frame();
                        break;
                    case "hit":
                        // The Ball gets a collision whose gameObject is the named target. With no
                        // Ball, as in the menu, nothing happens, and no frame runs afterwards.
                        scene.Find(o => o.name == "Ball")?.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = target });
                        break;
                    case "show":
                        Show(target);
                        break;
                    default:
                        Console.WriteLine("unknown command " + line);
                        break;
                }
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("unknown command " + line);
            }
        }
    }

    static void Mouse(bool down, float x, float y)
    {
        // The input changes before the frame runs. SetMouse marks the change for frameCount + 1,
        // and Frame advances frameCount before Update, so Update sees the press or release as new.
        Input.SetMouse(down, new Vector3(x, y, 0));
        Frame();
    }

    static void Frame()
    {
        Time.frameCount++;
        SendToScene("Update");
    }

    static void SendToScene(string message)
    {
        // The loop walks a snapshot, so only the objects present when the message starts receive
        // it.
        foreach (GameObject o in scene.ToArray())
        {
            o.SendMessage(message);
        }
    }

    static void Show(GameObject o)
    {
        // Destroyed is checked before the active flag, so a destroyed object that is inactive
        // still shows as destroyed.
        string state = o.destroyed ? "destroyed" : o.activeSelf ? "active" : "inactive";
        // Adds one suffix for each renderer, text, body or audio source, in the order the
        // components were added. A renderer without a sprite prints "sprite" with nothing after
        // it.
        string held = string.Concat(o.components.Select(c => c switch
        {
            SpriteRenderer r => "; sprite " + r.sprite?.name,
            Text t => "; text " + t.text,
            Rigidbody2D b => "; velocity " + b.velocity,
            AudioSource a => "; volume " + a.volume,
            _ => "",
        }));
        Console.WriteLine($"{o.name}: {state}, position {o.transform.position}, rotation {o.transform.rotation}, scale {o.transform.localScale}{held}");
    }

    static GameObject Add(string name)
    {
        GameObject o = new GameObject(name);
        scene.Add(o);
        return o;
    }

    static Buttons Button(string name)
    {
        GameObject o = Add(name);
        o.AddComponent<SpriteRenderer>().sprite = orange;
        Buttons button = o.AddComponent<Buttons>();
        button.Layer_Orange = orange;
        button.Layer_Blue = blue;
        return button;
    }

    static void Load(string level)
    {
        // An unknown name prints a message and keeps the current scene. Run has already cleared
        // the request, so it is not tried again.
        if (level != "Menu" && !new[] { "Level1", "Level2", "Level3", "Level4", "Level5" }.Contains(level))
        {
            Console.WriteLine("no scene " + level);
            return;
        }
        scene.Clear();
        // Every scene has VoliumeImage, and the same object is handed to the music scripts and the
        // controller.
        GameObject volume = Add("VoliumeImage");
        volume.AddComponent<SpriteRenderer>().sprite = orange;
        if (level == "Menu")
        {
            GameObject image = Add("LevelImage");
            image.AddComponent<SpriteRenderer>();
            // One array holding sprites named Level1 to Level5 is shared by all three menu
            // buttons.
            Sprite[] levels = Enumerable.Range(1, 5).Select(i => new Sprite { name = "Level" + i }).ToArray();
            foreach (string name in new[] { "Left", "Right", "Play" })
            {
                Buttons button = Button(name);
                button.SpriteName = levels;
                button.LevelImage = image;
                ButtonMusicScript music = button.gameObject.AddComponent<ButtonMusicScript>();
                music.AudioClick = button.gameObject.AddComponent<AudioSource>();
                music.Layer_Orange = orange;
                music.Layer_Blue = blue;
                music.VoliumeImage = volume;
            }
            foreach (string name in new[] { "FBorange", "TwiterOrange", "VKorange" })
            {
                Add(name).AddComponent<AdressUrl>();
            }
            Add("Leaderboard").AddComponent<GooglePlayServer>();
        }
        else
        {
            // Next Button starts inactive at (0, -2, 0) with scale (2, 2, 1); SendMessage skips
            // it, Start included, until something activates it.
            GameObject next = Button("Next Button").gameObject, restart = Button("Restart").gameObject;
            Button("Menu");
            next.AddComponent<AudioSource>();
            next.transform.position = new Vector3(0, -2, 0);
            next.transform.localScale = new Vector3(2, 2, 1);
            next.SetActive(false);
            restart.transform.position = new Vector3(6, 4, 0);
            foreach (string name in new[] { "NextWall", "RemoveWall", "BallMusic", "Finish", "Lost" })
            {
                // Each of these five objects gets a tag equal to its name.
                Add(name).tag = name;
            }
            GameObject pink = scene.Find(o => o.name == "NextWall");
            pink.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "PinkWall" };
            Add("CircleRotationAngle").AddComponent<CircleRotationAngle>();
            Add("CircleRotationWall").AddComponent<CircleRotationWall>();
            Add("RotationWallYelow").AddComponent<RotationWallYelow>();
            // The wall starts at (-2, 1, 0), with WallX and WallY matching that position and
            // Target set to (2, 1, 0).
            MoveWall wall = Add("MoveWall").AddComponent<MoveWall>();
            wall.transform.position = new Vector3(-2, 1, 0);
            wall.WallX = -2;
            wall.WallY = 1;
            wall.Target = new Vector3(2, 1, 0);
            wall.speed = 2;
            GameObject ball = Add("Ball"), arrow = Add("Arrow"), gameOver = Add("GameOverMusic");
            arrow.SetActive(false);
            gameOver.AddComponent<AudioSource>();
            BallController controller = ball.AddComponent<BallController>();
            controller.ball = ball.AddComponent<Rigidbody2D>();
            controller.BallMusic = ball.AddComponent<AudioSource>();
            controller.constatantSpeed = 10;
            controller.arrow = arrow;
            controller.TimerText = Add("TimerText").AddComponent<Text>();
            controller.NextButton = next;
            controller.RestartButton = restart;
            controller.GameOverMusic = gameOver;
            controller.VoliumeImage = volume;
            controller.Layer_Orange = orange;
            controller.Layer_Blue = blue;
            controller.NextwallRemove = pink;
            controller.nextwall = new[] { new Sprite { name = "PinkWall2" }, new Sprite { name = "PinkWall3" } };
            controller.RedWall = Add("RedWall");
        }
        // Start is sent only after every object is built and wired, in creation order. Inactive
        // objects such as Next Button and Arrow do not get it.
        SendToScene("Start");
    }
}
