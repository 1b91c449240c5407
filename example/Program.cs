// The host's part: builds the objects that the game's scene would hold, with blank placeholder
// sprites and clips, runs frames, feeds input from commands and prints one line a command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads one command per line until input ends or the game quits. Each line is trimmed first.
    /// Empty lines and lines starting with # give no output. Every other line prints exactly one
    /// status or error line.
    /// </summary>
    public static void Main()
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BowAndArrow", "playerprefs.txt");
        Scene scene = new Scene(prefs);
        string line;
        // The quit flag is checked before the next read, so once a command makes the game quit,
        // any remaining input is left unread.
        while (!scene.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                Console.WriteLine(scene.Run(line));
            }
        }
    }
}

public class Scene
{
    public readonly BowAndArrow bow;
    public readonly GameObject target1, target2, targetBed, targetEagle;
    /// <summary>
    /// Each registered canvas with the UI elements that Status prints while the canvas is enabled.
    /// Canvases print in the order they were registered.
    /// </summary>
    readonly List<(string name, Canvas canvas, Component[] elements)> canvases = new List<(string, Canvas, Component[])>();
    /// <summary>
    /// Maps a click argument to the BowAndArrow method that the matching on-screen button would
    /// call. Keys are matched exactly, including case.
    /// </summary>
    readonly Dictionary<string, Action> buttons;

    /// <summary>
    /// Mirrors the flag that Application.Quit sets. Main and the frames command both stop on it.
    /// </summary>
    public bool quit => Application.quit;

    public Scene(string prefsFile)
    {
        // The invariant culture makes float.Parse and the F1/F2 formats use a dot whatever the
        // machine's locale. For example, "down 1.5 2" parses 1.5.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Reset must come before any object is made. Every GameObject constructor registers in
        // PlayerLoop.objects, and Reset clears that list, the asset table and the input state. It
        // also opens the prefs file.
        PlayerLoop.Reset(prefsFile);
        // The material goes into the asset table before any behaviour is added. An added
        // behaviour's Awake runs as soon as AddComponent attaches it to an active object.
        Resources.assets["Materials/bowStringMaterial"] = new Material { name = "bowStringMaterial" };

        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        // camMovement's Awake runs inside this AddComponent and records the start position. So the
        // camera must already be at (0, 0, -10) here.
        camera.AddComponent<camMovement>();
        // What the aiming ray meets behind the birds.
        GameObject background = new GameObject("background");
        background.transform.position = new Vector3(0, 0, 5);
        // The box spans z 4.5 to 5.5, behind the birds at z 0. Raycast keeps the nearest hit, so a
        // bird under the pointer wins over the background.
        background.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);

        GameObject bowObject = new GameObject("bow");
        bowObject.transform.position = new Vector3(0, -1, 0);
        bowObject.AddComponent<SpriteRenderer>().sprite = new Sprite("bow", 1, 2);
        bowObject.AddComponent<AudioSource>();
        // These behaviours share the bow's object. Timer and ChartboostIntegration reach
        // BowAndArrow through GetComponent on their own object.
        bowObject.AddComponent<Timer>();
        bowObject.AddComponent<InternetChecker>();
        bowObject.AddComponent<ChartboostIntegration>();
        // The fields below are set after AddComponent, so BowAndArrow's Awake sees them unset. Its
        // Start, which runs at the first frame, sees them all.
        bow = bowObject.AddComponent<BowAndArrow>();
        bow.bowString = new GameObject("bowString");
        // The parent setter keeps the world position. World (0,0,0) under a bow at (0,-1,0) with
        // scale 1 becomes local (0,1,0).
        bow.bowString.transform.parent = bowObject.transform;
        bow.gameManager = new GameObject("gameManager");
        bow.arrowPrefab = new GameObject("arrowPrefab");
        bow.arrowPrefab.AddComponent<RotateArrow>();
        bow.arrowPrefab.AddComponent<BoxCollider>().size = new Vector3(1, 0.2f, 1);
        // Inactive, the prefab's own RotateArrow never gets Start or Update, and Physics skips its
        // collider. Only its copies act.
        bow.arrowPrefab.SetActive(false);
        // The tag decides what a hit scores in RotateArrow: "Target Tag" gives 10 and
        // "bedTargetTag" gives -1.
        bow.target1 = target1 = Bird("target1", "Target Tag", 7.67f, -0.26f, false);
        bow.target2 = target2 = Bird("target2", "Target Tag", -7.64f, 3.75f, false);
        bow.targetBed = targetBed = Bird("targetBed", "bedTargetTag", 19.05f, -1.76f, true);
        // The eagle has no sprite, Animator or targetMovement, only a unit box. Status therefore
        // shows "-" for its animation state.
        bow.targetEagle = targetEagle = new GameObject("targetEagle") { tag = "eagleTagetTag" };
        targetEagle.transform.position = new Vector3(4.5f, 4.3f, 0);
        targetEagle.AddComponent<BoxCollider>();
        bow.deadanimation = new GameObject("deadanimation");
        bow.deadanimation.SetActive(false);
        bow.skyipadbackround = new GameObject("skyipadbackround");
        bow.skbackroundy = new GameObject("skbackroundy");

        bow.enableArrow = new Sprite("arrowOn", 1, 1);
        bow.disableAroow = new Sprite("arrowOff", 1, 1);
        bow.playBtnSprite = new Sprite("playBtn", 1, 1);
        bow.pauseBtnSprite = new Sprite("pauseBtn", 1, 1);
        bow.greenbirdSprite = new Sprite("greenbird", 1, 1);
        bow.stringPull = new AudioClip("stringPull");
        bow.stringRelease = new AudioClip("stringRelease");
        bow.arrowSwoosh = new AudioClip("arrowSwoosh");

        bow.star1 = Image("star1");
        bow.star2 = Image("star2");
        bow.star3 = Image("star3");
        bow.puasebutton = Image("puasebutton");
        bow.FisritinstructionImage = Image("FisritinstructionImage");
        // Image returns the GameObject, and this field takes the Image component itself.
        bow.eaggleAttck = Image("eaggleAttck").GetComponent<Image>();
        bow.scoreText = Text("scoreText");
        bow.timeText = Text("timeText");
        bow.endscoreText = Text("endscoreText");
        bow.endHighscoreText = Text("endHighscoreText");
        bow.FisritinstructionText = Text("FisritinstructionText");
        // A canvas registered without elements prints only its name while enabled.
        bow.menuCanvas = Canvas("menuCanvas");
        bow.instructionsCanvas = Canvas("instructionsCanvas");
        bow.ResumeCanvas = Canvas("ResumeCanvas");
        // The elements print in this order when gameCanvas is enabled.
        bow.gameCanvas = Canvas("gameCanvas", bow.scoreText, bow.timeText, bow.star1.GetComponent<Image>(),
            bow.star2.GetComponent<Image>(), bow.star3.GetComponent<Image>(), bow.puasebutton.GetComponent<Image>(), bow.eaggleAttck);
        bow.gameOverCanvas = Canvas("gameOverCanvas", bow.endscoreText, bow.endHighscoreText);
        bow.firstinstructionsCanvas = Canvas("firstinstructionsCanvas", bow.FisritinstructionText, bow.FisritinstructionImage.GetComponent<Image>());

        // A click whose argument is not a key here falls through to the unknown-command reply and
        // runs no frame.
        buttons = new Dictionary<string, Action>
        {
            ["play"] = bow.startGame,
            ["retry"] = bow.PlayStart,
            ["menu"] = bow.GotoMenuCnavas,
            ["mainmenu"] = bow.showMenu,
            ["instructions"] = bow.showInstructions,
            ["back"] = bow.hideInstructions,
            ["pause"] = bow.stopAnimation,
            ["moreapps"] = bow.ShowMoreApp,
        };
    }

    /// <summary>
    /// The 1.5 scale also scales the unit collider and sprite. target1 at x 7.67 has a box from x
    /// 6.92 to 8.42.
    /// </summary>
    static GameObject Bird(string name, string tag, float x, float y, bool left)
    {
        GameObject bird = new GameObject(name) { tag = tag };
        bird.transform.position = new Vector3(x, y, 0);
        bird.transform.localScale = new Vector3(1.5f, 1.5f, 1);
        bird.AddComponent<SpriteRenderer>().sprite = new Sprite(name, 1, 1);
        bird.AddComponent<BoxCollider>();
        bird.AddComponent<Animator>();
        bird.AddComponent<targetMovement>().left = left;
        return bird;
    }

    static GameObject Image(string name)
    {
        GameObject image = new GameObject(name);
        image.AddComponent<Image>();
        return image;
    }

    static Text Text(string name) => new GameObject(name).AddComponent<Text>();

    /// <summary>
    /// Not static, because it registers the canvas for Status.
    /// </summary>
    Canvas Canvas(string name, params Component[] elements)
    {
        Canvas canvas = new GameObject(name).AddComponent<Canvas>();
        canvases.Add((name, canvas, elements));
        return canvas;
    }

    // Runs one command; frames, the frame rate, network and the mouse's world point are the host's,
    // the rest is delivered as input inside one frame.
    public string Run(string command)
    {
        // Main passes only non-empty trimmed lines, so words[0] exists. A missing argument becomes
        // "".
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames":
                // Counts down and stops early once the game quits. "frames 0" runs no frame but
                // still prints the status.
                for (int i = int.Parse(argument); i > 0 && !quit; i--)
                {
                    PlayerLoop.Frame();
                }
                break;
            case "fps":
                // Sets the game time per frame. "fps 30" gives 1/30 s, about 0.0333.
                Time.deltaTime = 1f / int.Parse(argument);
                break;
            case "down":
                Input.mouseHeld = true;
                // Turns a world point into the screen point the mouse would be at, using the
                // camera's current position. With the camera at x 0, "down 0 0" gives (640, 360).
                // The button stays held over later frames until "up".
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(float.Parse(argument), float.Parse(words[2]), 0));
                PlayerLoop.Frame();
                break;
            case "up":
                Input.mouseHeld = false;
                // Released lasts one frame, because Frame clears mouseReleased at its end.
                Input.mouseReleased = true;
                PlayerLoop.Frame();
                break;
            case "key":
                // Parsed case-insensitively, so "key escape" gives KeyCode.Escape. Frame clears it
                // after one frame.
                Input.keyPressed = Enum.Parse<KeyCode>(argument, true);
                PlayerLoop.Frame();
                break;
            case "click" when buttons.ContainsKey(argument):
                // The button's action runs inside the frame, after physics and before Update.
                PlayerLoop.Frame(buttons[argument]);
                break;
            case "focus" when argument == "on" || argument == "off":
                // Sends OnApplicationFocus to every active, enabled behaviour. The first frame has
                // already sent focus true by itself.
                PlayerLoop.Frame(() => PlayerLoop.SetFocus(argument == "on"));
                break;
            case "network" when argument == "on" || argument == "off":
                // Runs no frame; it only changes what internetReachability reports from now on.
                Application.online = argument == "on";
                break;
            default:
                // Also catches click with an unknown button, and focus or network with an argument
                // other than on or off.
                return command + ": unknown command";
        }
        return Status(command);
    }

    /// <summary>
    /// Builds the reply from the command, the enabled canvases, the game state with arrow count and
    /// bow angle, the arrow, the camera's x and the four birds, joined with " | ".
    /// </summary>
    string Status(string command)
    {
        List<string> parts = new List<string> { command };
        foreach (var (name, canvas, elements) in canvases.Where(c => c.canvas.enabled))
        {
            parts.Add(elements.Length == 0 ? name : name + "(" + string.Join(" ", elements.Select(Show)) + ")");
        }
        parts.Add(bow.gameState + " arrows " + bow.arrows + " bow " + bow.transform.eulerAngles.z.ToString("F1"));
        // Finds only an active object named exactly "arrow". With none, the reply says "arrow
        // none".
        GameObject arrow = GameObject.Find("arrow");
        // An arrow with a Rigidbody is flying. One parented to the bow is nocked. Any other arrow
        // is stuck: RotateArrow destroys the Rigidbody on a hit.
        parts.Add(arrow == null ? "arrow none" : "arrow " + Position(arrow) + " " + arrow.transform.eulerAngles.z.ToString("F1") + " " +
            (arrow.GetComponent<Rigidbody>() != null ? "flying" : arrow.transform.parent == bow.transform ? "nocked" : "stuck"));
        parts.Add("camera " + Camera.main.transform.position.x.ToString("F2"));
        foreach (GameObject bird in new[] { target1, target2, targetBed, targetEagle })
        {
            // Prints on/off from the bird's own active flag. Prints "-" when there is no Animator
            // or no state has been played yet.
            parts.Add(bird.name + " " + Position(bird) + (bird.activeSelf ? " on " : " off ") + (bird.GetComponent<Animator>()?.state ?? "-"));
        }
        return string.Join(" | ", parts);
    }

    /// <summary>
    /// A Text prints its text. An enabled Image prints its sprite's name, or nothing without a
    /// sprite. A disabled Image prints "hidden".
    /// </summary>
    static string Show(Component element) => element.gameObject.name + "=" +
        (element is Text text ? text.text : ((Image)element).enabled ? ((Image)element).sprite?.name : "hidden");

    /// <summary>
    /// Prints x and y to two decimals, for example "7.67,-0.26" for target1 at start.
    /// </summary>
    static string Position(GameObject obj) => obj.transform.position.x.ToString("F2") + "," + obj.transform.position.y.ToString("F2");
}
