// The start: plays Unity's part for the game's scripts. It builds the menu and battle scenes in code
// with the wiring a scene would hold, hands the animators their clips, runs the stand-in engine's
// player loop on typed input (one command a line) and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu, Fighters, Huds and View are the live scene's handles: StartMenu and Fight replace them,
/// State reads them, and State shows the menu printout whenever Fighters is null.
/// </summary>
public static class Game
{
    // Placeholder clips (art the commit lacks). Each event is a time in seconds, then what happens:
    // hitbox / -hitbox turns the fighter's hitbox on or off, name=value keys a field, name(n) calls
    // the scripts' animation-event method.
    static readonly Dictionary<string, string> ClipTable = new Dictionary<string, string>
    {
        ["Cancel"] = "0 -hitbox canmove=true",
        ["jump"] = "0.06 jump() | 0.1 canmove=true",
        ["jab"] = "0.06 hitbox attackDamage=4 attackHitstun=1 attackKBX=1 attackKBY=2 hitSound=10 | 0.16 -hitbox specialScriptTwo(3) | 0.24 canmove=true",
        ["ftilt"] = "0.08 hitbox attackDamage=6 attackHitstun=1 attackKBX=2 attackKBY=2 hitSound=11 | 0.18 -hitbox specialScriptTwo(3) | 0.3 canmove=true",
        ["dtilt"] = "0.06 hitbox attackDamage=5 attackHitstun=0.8 attackKBX=0.5 attackKBY=3 hitSound=12 | 0.16 -hitbox specialScriptTwo(3) | 0.26 canmove=true",
        ["btilt"] = "0.1 hitbox attackDamage=8 attackHitstun=-0.6 attackKBX=-2 attackKBY=2 hitSound=17 | 0.2 -hitbox specialScriptTwo(3) | 0.34 canmove=true",
        ["airdashF"] = "0 forcedMomentum=true FMX=2.5 FMY=0 | 0.2 forcedMomentum=false canmove=true",
        ["airdashB"] = "0 forcedMomentum=true FMX=-1.5 FMY=0 | 0.2 forcedMomentum=false canmove=true",
        ["nspec"] = "0 CheckAirOk(0) | 0.1 specialScript(0)",
        ["fspec"] = "0 CheckAirOk(1) | 0.1 specialScript(1)",
        ["dspec"] = "0 CheckAirOk(2) | 0.1 specialScript(2)",
        ["bspec"] = "0 CheckAirOk(3)",
        ["TrapTrigger"] = "0.3 deleteThis()",
        ["Effect"] = "0.3 deleteThis()",
    };

    /// <summary>
    /// These are the axis and button names a typed line may hold. A bare name is held at 1,
    /// name=value is held at that value, and any other word is echoed back as unknown.
    /// </summary>
    static readonly string[] Inputs = { "Horizontal", "Vertical", "Horizontal2", "Vertical2", "Normal1", "Special1", "Shield1", "Normal2", "Special2", "Shield2" };
    /// <summary>
    /// Each name is both a private field of BattleHUDScript, keyed in Fight, and a printed label.
    /// State pairs these names with the Huds images by index, so this order must match the order of
    /// the images.
    /// </summary>
    static readonly string[] Bars = { "breakBar", "hitstunBar", "invulBar", "blockBar", "iceBar", "iceBarTwo" };
    /// <summary>
    /// State indexes this by the fighter's characterID, so only IDs 0 and 1 can be printed, and any
    /// other index throws.
    /// </summary>
    static readonly string[] Names = { "Crimson", "Cobalt" };

    public static MainMenuScript Menu;
    public static PlayerScript[] Fighters;
    /// <summary>
    /// Holds one row per fighter, each with one Image per entry of Bars, in the same order.
    /// </summary>
    public static Image[][] Huds;
    public static Camera View;
    /// <summary>
    /// Parsed from ClipTable at the start of each fight and handed to every animator, fighters and
    /// prefabs alike, which all hold this one dictionary.
    /// </summary>
    static Dictionary<string, (float, Action<GameObject>)[]> clips;

    /// <summary>
    /// StartMenu runs before the first line is read because State reads Menu; the loop ends when
    /// input ends.
    /// </summary>
    static void Main()
    {
        StartMenu();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Run(line));
    }

    // The menu scene: the window, the kept character picks and the select screen's two labels.
    public static void StartMenu()
    {
        // Reset removes every object, kept ones too, so a second visit to the menu starts without
        // the CharacterManagerScript of the previous round.
        Host.Reset();
        // Null sends State back to the menu printout.
        Fighters = null;
        new GameObject("Game").AddComponent<InitialGame>();
        new GameObject("Characters").AddComponent<CharacterManagerScript>();
        Menu = new GameObject("Menu").AddComponent<MainMenuScript>();
        // Both labels are set after AddComponent has already run MainMenuScript's Awake and
        // OnEnable, so the script sees them only from its Start on, at the first frame.
        Menu.textOne = new GameObject("PortOneText").AddComponent<Text>();
        Menu.textTwo = new GameObject("PortTwoText").AddComponent<Text>();
    }

    // The battle scene, fought with the picks kept from the menu.
    public static void Fight()
    {
        Host.LoadScene();
        // Each clip becomes an array of (time, action) events in written order; "jab", for one,
        // gives three events, at 0.06, 0.16 and 0.24 seconds. This is built before any animator
        // below receives it.
        clips = ClipTable.ToDictionary(c => c.Key, c => c.Value.Split('|').Select(Event).ToArray());
        // The floor's top lies at y -1 (centre -1.5, height 1), so a fighter placed at y -0.5 with
        // height 0.8 starts 0.1 above it.
        Box(new GameObject("Floor"), new Vector3(0f, -1.5f, 0f), new Vector2(8f, 1f), false).tag = "floor";
        // This trigger is 40 wide, and its top edge is at y -4 (centre -9, height 10).
        Box(new GameObject("LosingBoundary"), new Vector3(0f, -9f, 0f), new Vector2(40f, 10f), true).tag = "losingBoundary";
        // One TimeScript is given to both fighters as their hitlag.
        TimeScript hitlag = new GameObject("Time").AddComponent<TimeScript>();
        AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
        music.clip = (AudioClip)Resources.Load("Sounds/Music/Battle1");
        music.Play();
        SpriteRenderer exBackground = new GameObject("EXBackground").AddComponent<SpriteRenderer>();
        // The renderer starts hidden; the camera and SpecialScript both receive it.
        exBackground.enabled = false;
        GameObject background = new GameObject("Background");
        background.AddComponent<SpriteRenderer>();

        int[] picks = { CharacterManagerScript.Instance.portOne, CharacterManagerScript.Instance.portTwo };
        // Port 1 is the first fighter, at x -1.25, and port -1 the second, at x 1.25; the index i
        // pairs each with its pick.
        Fighters = new[] { 1f, -1f }.Select((port, i) => Fighter(port, picks[i], hitlag, music, exBackground)).ToArray();
        // Opponents are keyed only once both fighters exist, since each needs the other.
        Host.Key(Fighters[0], "opponent", Fighters[1]);
        Host.Key(Fighters[1], "opponent", Fighters[0]);

        GameObject eye = new GameObject("Camera");
        eye.transform.position = new Vector3(0f, 0.2f, -10f);
        View = eye.AddComponent<Camera>();
        CameraScript follow = eye.AddComponent<CameraScript>();
        // Key sets these private fields by name and throws MissingFieldException if a script lacks
        // one.
        Host.Key(follow, "playerOne", Fighters[0].GetComponent<Rigidbody2D>());
        Host.Key(follow, "playerTwo", Fighters[1].GetComponent<Rigidbody2D>());
        Host.Key(follow, "background", exBackground.gameObject);
        Host.Key(follow, "regbackground", background);
        Host.Key(follow, "cam", View);

        Huds = Fighters.Select(fighter =>
        {
            BattleHUDScript hud = new GameObject("HUD").AddComponent<BattleHUDScript>();
            Host.Key(hud, "player", fighter);
            return Bars.Select(bar =>
            {
                // Every bar is an Image on the one HUD object, so only the keyed fields tell them
                // apart.
                Image image = hud.gameObject.AddComponent<Image>();
                Host.Key(hud, bar, image);
                return image;
            }).ToArray();
        }).ToArray();
    }

    /// <summary>
    /// Components added before PlayerScript already exist when AddComponent runs its Awake and
    /// OnEnable. The fields keyed after it are set only later, before its Start on the first frame.
    /// </summary>
    static PlayerScript Fighter(float port, int character, TimeScript hitlag, AudioSource music, SpriteRenderer exBackground)
    {
        GameObject body = Box(new GameObject(port == 1f ? "Fighter1" : "Fighter2"), new Vector3(-1.25f * port, -0.5f, 0f), new Vector2(0.4f, 0.8f), false);
        body.tag = "Player";
        Rigidbody2D rigidbody = body.AddComponent<Rigidbody2D>();
        Animator anim = body.AddComponent<Animator>();
        anim.clips = clips;
        body.AddComponent<AudioSource>();

        // The hitbox must be the body's first child, because clip events switch it through
        // GetChild(0).
        GameObject hitbox = Box(new GameObject("Hitbox"), new Vector3(), new Vector2(0.4f, 0.4f), true);
        hitbox.transform.parent = body.transform;
        // 0.35 × port puts the hitbox on the side facing the opponent at the start: +0.35 for port
        // 1 and -0.35 for port -1.
        hitbox.transform.localPosition = new Vector3(0.35f * port, 0f, 0f);
        hitbox.AddComponent<hitboxScript>();
        // The hitbox is switched off after hitboxScript was added, so that script's Awake and
        // OnEnable have already run; a clip's hitbox event turns it back on.
        hitbox.SetActive(false);

        PlayerScript player = body.AddComponent<PlayerScript>();
        SpecialScript special = body.AddComponent<SpecialScript>();
        // Its Awake and OnEnable already ran in AddComponent; once disabled, it is skipped by the
        // frame loop's Start and Update calls.
        special.enabled = false;
        player.uniqueScript = special;
        player.playerPort = port;
        player.hitlag = hitlag;
        Host.Key(player, "player", rigidbody);
        Host.Key(player, "anim", anim);
        Host.Key(player, "hitbox", hitbox);
        Host.Key(player, "effects", EffectPrefab());
        Host.Key(player, "canmove", true);
        special.characterScript = player;
        special.backgroundAudioChange = music;
        special.background = exBackground;
        // Character 0 fires shots; every other pick lays traps.
        special.projectile = character == 0 ? ShotPrefab() : TrapPrefab();
        // This message is sent last, once every field is set, to each script on the body that has
        // a setCharacterID method.
        body.SendMessage("setCharacterID", character);
        return player;
    }

    /// <summary>
    /// Prefabs stay outside the scene; Instantiate repoints the script's projectile field at each
    /// clone's own Rigidbody2D.
    /// </summary>
    static Rigidbody2D ShotPrefab()
    {
        GameObject shot = Box(Host.Prefab("Shot"), new Vector3(), new Vector2(0.2f, 0.1f), true);
        Rigidbody2D rigidbody = shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<SpriteRenderer>();
        Host.Key(shot.AddComponent<IxvatecShotScript>(), "projectile", rigidbody);
        return rigidbody;
    }

    static Rigidbody2D TrapPrefab()
    {
        GameObject trap = Box(Host.Prefab("Trap"), new Vector3(), new Vector2(0.5f, 0.4f), true);
        Rigidbody2D rigidbody = trap.AddComponent<Rigidbody2D>();
        Animator anim = trap.AddComponent<Animator>();
        anim.clips = clips;
        CobaltTrapScript script = trap.AddComponent<CobaltTrapScript>();
        Host.Key(script, "projAnimator", anim);
        Host.Key(script, "projectile", rigidbody);
        return rigidbody;
    }

    /// <summary>
    /// The entry clip "Effect" calls deleteThis 0.3 seconds after the animator starts.
    /// </summary>
    static EffectScript EffectPrefab()
    {
        GameObject effect = Host.Prefab("Effect");
        Animator anim = effect.AddComponent<Animator>();
        anim.clips = clips;
        anim.entryClip = "Effect";
        effect.AddComponent<SpriteRenderer>();
        return effect.AddComponent<EffectScript>();
    }

    /// <summary>
    /// Returns the same object so callers can tag it or keep building on it.
    /// </summary>
    static GameObject Box(GameObject item, Vector3 position, Vector2 size, bool trigger)
    {
        item.transform.position = position;
        BoxCollider2D box = item.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return item;
    }

    // One event of the clip table, run on the object whose animator plays it.
    static (float, Action<GameObject>) Event(string text)
    {
        string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // An empty start lets each word's action be chained with +=, so the actions run in written
        // order.
        Action<GameObject> action = item => { };
        foreach (string word in words.Skip(1))
        {
            // Each closure keeps its own word and parts, since foreach makes a fresh variable on
            // each pass.
            string[] parts = word.Split('=', '(', ')');
            // TrimStart catches both hitbox and -hitbox; only the bare word turns the hitbox on.
            if (word.TrimStart('-') == "hitbox")
                action += item => item.transform.GetChild(0).gameObject.SetActive(word == "hitbox");
            else if (word.Contains('='))
                action += item => Host.Key(item, parts[0], parts[1]);
            else
                action += item => item.SendMessage(parts[0], parts[1] == "" ? null : (object)int.Parse(parts[1]));
        }
        // Invariant culture reads 0.06 with a decimal point whatever the machine's locale.
        return (float.Parse(words[0], CultureInfo.InvariantCulture), action);
    }

    // One typed line: "[N] NAME[=VALUE] ...", "portOneSet N", "portTwoSet N" or "fight".
    public static string Run(string line)
    {
        var output = new StringBuilder();
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // This needs exactly two words and an integer. The message runs the same-named method on
        // the character manager's scripts, and no frame is stepped.
        if (words.Length == 2 && (words[0] == "portOneSet" || words[0] == "portTwoSet") && int.TryParse(words[1], out int pick))
            CharacterManagerScript.Instance.gameObject.SendMessage(words[0], pick);
        else if (words.Length == 1 && words[0] == "fight")
            Fight();
        else
        {
            // For "30 Horizontal=-1 Normal1" this gives 30 frames with Horizontal held at -1 and
            // Normal1 at 1.
            int frames = 0;
            var held = new Dictionary<string, float>();
            foreach (string word in words)
            {
                string[] parts = word.Split('=');
                float value = 1f;
                // A number counts as a frame count only as the first word.
                if (word == words[0] && int.TryParse(word, out int count))
                    frames = count;
                else if (Inputs.Contains(parts[0]) && (parts.Length == 1 || float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value)))
                    held[parts[0]] = value;
                else
                    output.AppendLine("unknown: " + word);
            }
            // A line with nothing usable, an empty one included, steps no frame and prints only
            // its unknown words.
            if (frames == 0 && held.Count == 0)
                return output.ToString();
            // At least one frame runs: inputs with no count, or with a count of zero or less, step
            // once.
            for (int i = 0; i < Math.Max(frames, 1); i++)
                Host.Frame(held);
        }
        return output.Append(State()).ToString();
    }

    /// <summary>
    /// Reads the private field grounded that PhysicsObject declares, so the fighter must be a
    /// PhysicsObject or GetValue throws.
    /// </summary>
    public static bool Grounded(PlayerScript fighter)
    {
        return (bool)typeof(PhysicsObject).GetField("grounded", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fighter);
    }

    static string State()
    {
        var text = new StringBuilder();
        // Fighters is null only in the menu scene.
        if (Fighters == null)
        {
            text.AppendLine($"window {Screen.width}x{Screen.height} {(Screen.fullScreen ? "fullscreen" : "windowed")}");
            return text.AppendLine($"port one: {Menu.textOne.text}  port two: {Menu.textTwo.text}").ToString();
        }
        for (int i = 0; i < 2; i++)
        {
            PlayerScript p = Fighters[i];
            Vector3 at = p.transform.position;
            text.Append(Invariant($"P{i + 1} {Names[p.uniqueScript.characterID]} at ({at.x:0.00}, {at.y:0.00}) {(Grounded(p) ? "grounded" : "airborne")}"));
            text.Append(Invariant($" hitstun {p.getHitstun():0.00} break {p.getBreak():0} shield {p.getBlockTimer():0.00}{(p.isBlocking() ? " blocking" : "")}"));
            // Character 1 shows all six bars and any other character the first four, so iceBar and
            // iceBarTwo appear only for character 1.
            text.AppendLine(" | HUD " + string.Join(" ", Huds[i].Take(p.uniqueScript.characterID == 1 ? 6 : 4).Select((bar, b) => Invariant($"{Bars[b]} {bar.fillAmount:0.00}"))));
        }
        // Scene lists only active scene objects, so prefabs never show; the snapshot is taken once
        // for the three lists below.
        var scene = Host.Scene.ToList();
        string Where<T>() => string.Join(" ", scene.Where(g => g.GetComponent<T>() != null).Select(g => Invariant($"({g.transform.position.x:0.00}, {g.transform.position.y:0.00})")));
        text.AppendLine(Invariant($"camera x {View.transform.position.x:0.00}  time scale {Time.timeScale:0.##}  shots [{Where<IxvatecShotScript>()}]  traps [{Where<CobaltTrapScript>()}]  effects [{Where<EffectScript>()}]"));
        text.AppendLine("heard: " + string.Join(", ", Host.Heard));
        // Cleared after printing, so each report lists only the sounds since the last one.
        Host.Heard.Clear();
        return text.ToString();
    }

    /// <summary>
    /// Fixes the decimal point to a full stop in every printed number.
    /// </summary>
    static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);
}
