using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built as the engine would load it, with its buttons wired; the player and the
/// tests both run it.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Public so the player and the tests can read what the scripts switch on and off; each is set
    /// once, in the constructor.
    /// </summary>
    public GameObject StartButton, InfoText, XboxUI, Menu, ShipMenu, BackgroundMenu, YouLose, SpaceShip;
    public Text ScoreText, HighestScoreText, LivesText;
    public SpriteRenderer ShipRenderer, BackgroundRenderer;
    public AudioSource Music, Death;
    public GameManager GameManager;
    public SpeedManager SpeedManager;

    // Each button by its command, with the object that must be on screen to click it.
    Dictionary<string, (GameObject Button, Action Click)> Buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>
    /// Active false clears only this object's own flag; its children keep theirs but count as
    /// inactive in the hierarchy, so the engine neither runs nor finds their scripts, which the
    /// bullet and meteor templates rely on.
    /// </summary>
    GameObject Make(string Name, GameObject Parent = null, bool Active = true)
    {
        var Object = new GameObject(Name);
        Object.transform.parent = Parent?.transform;
        Object.SetActive(Active);
        return Object;
    }

    Text Label(string Name, string Words)
    {
        Text Label = Make(Name).AddComponent<Text>();
        Label.text = Words;
        return Label;
    }

    /// <summary>
    /// A second button with the same command replaces the first. The object has no parts, so
    /// whether it can be clicked depends only on it and its parents being active.
    /// </summary>
    void Button(string Command, GameObject Parent, Action Click)
    {
        Buttons[Command] = (Make(Command, Parent), Click);
    }

    /// <summary>
    /// Sprites are blanks told apart by name, which Show prints and the tests compare.
    /// </summary>
    static Sprite Sprite(string Name)
    {
        return new Sprite { name = Name };
    }

    // Loads the scene over a cleared engine and runs its first frame.
    public GameScene(string PrefsPath)
    {
        // The engine's lists and clock are static, so clearing first keeps objects and time from
        // an earlier scene out of this one.
        Engine.Clear();
        // Set before the closing frame, where the scripts first run and may read stored values.
        Engine.PrefsPath = PrefsPath;
        // The stub camera's orthographic size is 5 on a 1080 by 1920 screen, so the view spans x
        // ±2.8125 and y ±5 around this position; pixel (540, 400) maps to y = (400 / 1920 × 2 - 1)
        // × 5 ≈ -2.917.
        Make("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);

        GameObject Manager = Make("GameManager");
        GameManager = Manager.AddComponent<GameManager>();
        SpeedManager = Manager.AddComponent<SpeedManager>();
        ScoreManager Score = Manager.AddComponent<ScoreManager>();
        MainMenuHandler MainMenu = Manager.AddComponent<MainMenuHandler>();
        SpawnObjects Spawner = Manager.AddComponent<SpawnObjects>();

        StartButton = Make("StartButton");
        // Added without Button because the same object is also handed to GameManager and MainMenu
        // below, which show and hide it.
        Buttons["start"] = (StartButton, GameManager.StartGame);
        InfoText = Make("InfoText");
        XboxUI = Make("XboxUI", null, false);
        // These three sit at the root, so no hidden menu can block them.
        Button("menu", null, MainMenu.ShowAndCloseMainMenu);
        Button("xbox", null, GameManager.ChangeToXboxVersion);
        Button("pc", null, GameManager.ChangeToPcVerison);
        Menu = Make("Menu");
        Button("continue", Menu, MainMenu.ContinueGame);
        Button("music", Menu, MainMenu.DisableAndEnableMusic);
        Button("ships", Menu, MainMenu.ShipSelectMenu);
        Button("backgrounds", Menu, MainMenu.BackgroundSelectMenu);
        Button("resetscore", Menu, MainMenu.ResetScore);
        Button("exit", Menu, MainMenu.ExitGame);
        Text MusicButtonText = Label("MusicButtonText", "Disable Music");
        // Reparented after creation; the parent setter keeps the label's world position.
        MusicButtonText.transform.parent = Buttons["music"].Button.transform;

        SpaceShip = Make("SpaceShip");
        SpaceShip.transform.position = new Vector3(0, -4.5f, 0);
        ShipRenderer = SpaceShip.AddComponent<SpriteRenderer>();
        GameObject Background = Make("Background");
        BackgroundRenderer = Background.AddComponent<SpriteRenderer>();

        ShipMenu = Make("ShipMenu");
        ShipMenuHandler Ships = ShipMenu.AddComponent<ShipMenuHandler>();
        Ships.SpaceShips = new[] { Sprite("Ship1"), Sprite("Ship2"), Sprite("Ship3") };
        Ships.SpaceShipSpriteRenderer = ShipRenderer;
        for (int i = 0; i < 3; i++)
        {
            // A copy per pass: otherwise the lambdas would share the loop variable and all pass 3.
            int Number = i;
            Button("ship " + i, ShipMenu, () => Ships.ShipSelected(Number));
        }
        BackgroundMenu = Make("BackgroundMenu");
        BackGroundMenuHandler Backgrounds = BackgroundMenu.AddComponent<BackGroundMenuHandler>();
        Backgrounds.BackGround1 = Sprite("BackGround1");
        Backgrounds.BackGround2 = Sprite("BackGround2");
        Backgrounds.BackGroundSpriteRenderer = BackgroundRenderer;
        Button("background 0", BackgroundMenu, () => Backgrounds.BackGroundSelected(0));
        Button("background 1", BackgroundMenu, () => Backgrounds.BackGroundSelected(1));

        ScoreText = Label("ScoreText", "Your Score: 0");
        HighestScoreText = Label("HighestScoreText", "");
        LivesText = Label("LivesText", "Lives: 3");
        // Parsed by the stub straight into the label's colour field; Show prints it back as hex,
        // and a test keeps it to compare after a lost round.
        ColorUtility.TryParseHtmlString("#3FE73A", out LivesText.color);
        YouLose = Make("YouLose", null, false);
        Music = Make("Music").AddComponent<AudioSource>();
        AudioSource Damage = Make("Damage").AddComponent<AudioSource>();
        // In the stub an enabled AudioSource counts as playing, so these begin silent.
        Damage.enabled = false;
        Death = Make("Death").AddComponent<AudioSource>();
        Death.enabled = false;

        // All wiring happens here, after every object exists and before the one frame in which
        // Awake and Start run.
        GameManager.StartButton = StartButton;
        GameManager.InfoText = InfoText;
        GameManager.XboxUI = XboxUI;
        MainMenu.Menu = Menu;
        MainMenu.ShipMenu = ShipMenu;
        MainMenu.StartButton = StartButton;
        MainMenu.BackgroundMenu = BackgroundMenu;
        MainMenu.MusicButtonText = MusicButtonText;
        MainMenu.MusicAudio = Music;
        Score.ScoreText = ScoreText;
        Score.HighestScoreText = HighestScoreText;

        // The ship has no Rigidbody; its trigger with a meteor fires because each meteor carries
        // one, and the stub needs a body on either side.
        SpaceShip.AddComponent<BoxCollider>();
        PlayerControls Controls = SpaceShip.AddComponent<PlayerControls>();
        LivesManager Lives = SpaceShip.AddComponent<LivesManager>();
        Lives.LivesText = LivesText;
        Lives.YouLose = YouLose;
        Lives.Damage = Damage;
        Lives.Death = Death;

        // The template sits inactive at the root; its child carries the script and a box scaled to
        // half-sizes 0.05 by 0.15.
        Controls.Bullet = Make("Bullet", null, false);
        GameObject CubeBullet = Make("CubeBullet", Controls.Bullet);
        CubeBullet.transform.localScale = new Vector3(0.1f, 0.3f, 0.1f);
        CubeBullet.AddComponent<Bullet_Script>();
        CubeBullet.AddComponent<BoxCollider>();

        Spawner.Meteors = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            // Each template parent is inactive, so the script on its child stays out of frames and
            // FindObjectsOfType until a copy is made; the stub's Instantiate activates copies.
            Spawner.Meteors[i] = Make("Meteor" + (i + 1), null, false);
            GameObject Meteor = Make("Meteor", Spawner.Meteors[i]);
            // Scale 0.5 gives the meteor's box a half-size of 0.25.
            Meteor.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            Meteor_Script Script = Meteor.AddComponent<Meteor_Script>();
            Script.ExplosionSprite = Sprite("Explosion");
            Script.SpriteRenderer = Meteor.AddComponent<SpriteRenderer>();
            Script.SpriteRenderer.sprite = Sprite("Meteor" + (i + 1));
            Script.MeteorBody = Make("Body", Meteor);
            Meteor.AddComponent<BoxCollider>();
            Meteor.AddComponent<AudioSource>().enabled = false;
            Meteor.AddComponent<Rigidbody>();
        }
        // Runs Awake and Start on active objects and advances Time.time to 0.02.
        Engine.Frame();
    }

    public void Wait(float Seconds)
    {
        // Runs Seconds / deltaTime frames, rounded to the nearest count with midpoints going to
        // the even one: Wait(0.5) runs 25 frames and Wait(0.01) runs none.
        for (int i = 0; i < Math.Round(Seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
    }

    // Clicks a button by its command; says why when it can't.
    public string Click(string Command)
    {
        if (!Buttons.TryGetValue(Command, out var Button))
        {
            return "no button " + Command + "; buttons: " + string.Join(", ", Buttons.Keys);
        }
        // A hidden button refuses rather than acting, so a test that clicks into a closed menu
        // fails here.
        if (!Button.Button.activeInHierarchy)
        {
            return Command + " is not on screen";
        }
        // The action runs at once, with no frame; anything it leaves to Update shows only after
        // the next Engine.Frame.
        Button.Click();
        return null;
    }

    /// <summary>
    /// Only active objects count, so the inactive templates are left out and only spawned copies
    /// appear.
    /// </summary>
    public Meteor_Script[] Meteors => UnityEngine.Object.FindObjectsOfType<Meteor_Script>();

    public int Bullets => UnityEngine.Object.FindObjectsOfType<Bullet_Script>().Length;

    static string At(Vector3 Position) => $"({Position.x:0.00}, {Position.y:0.00})";

    // What the screen shows, in a few plain lines.
    public string Show()
    {
        // Each channel from 0 to 1 is scaled to 0 to 255 and rounded, so Color.red prints as
        // #FF0000.
        Color Colour = LivesText.color;
        var Shown = new[] { StartButton, InfoText, Menu, ShipMenu, BackgroundMenu, YouLose, XboxUI }.Where(Object => Object.activeInHierarchy);
        // Only meteors with |y| under 5.5 are listed; one spawned at y 6 appears once it falls
        // below 5.5.
        var OnScreen = Meteors.Where(Meteor => Math.Abs(Meteor.transform.position.y) < 5.5f)
            .Select(Meteor => At(Meteor.transform.position) + (Meteor.SpriteRenderer.sprite == Meteor.ExplosionSprite ? " exploding" : ""));
        return $"time {Time.time:0.00}s\n"
            + $"{ScoreText.text} | {HighestScoreText.text} | {LivesText.text} #{(int)Math.Round(Colour.r * 255):X2}{(int)Math.Round(Colour.g * 255):X2}{(int)Math.Round(Colour.b * 255):X2}\n"
            + $"shown: {string.Join(" ", Shown.Select(Object => Object.name))}\n"
            + $"ship {ShipRenderer.sprite.name} at {At(SpaceShip.transform.position)} | backdrop {BackgroundRenderer.sprite.name} | music {(Music.enabled ? "on" : "off")} | speed bonus {SpeedManager.Speed}\n"
            + $"meteors: {string.Join(", ", OnScreen)}\n"
            + $"bullets: {Bullets}";
    }
}
