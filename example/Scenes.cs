// The scenes, built in code as the engine builds a loaded scene: objects, inspector values and
// button wiring. Art is blank: sprites have sizes only.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder runs while EngineHost loads the scene: every new GameObject joins the scene at
/// once, and fields are set here as the inspector would set them. Awake is sent only after the
/// builder returns, so those fields are already in place when it runs.
/// </summary>
public static class Scenes
{
    /// <summary>Held controls: what pressing and letting go of each does.</summary>
    public static readonly Dictionary<GameObject, (UnityAction press, UnityAction release)> held =
        new Dictionary<GameObject, (UnityAction, UnityAction)>();

    /// <summary>
    /// The keys are the GameConstants scene names the game loads; the win and game-over scenes
    /// share one builder and differ only in its flag.
    /// </summary>
    public static void Register()
    {
        EngineHost.Register(GameConstants.SCENE_MAIN_MENU, MainMenu);
        EngineHost.Register(GameConstants.SCENE_HOW_TO, HowTo);
        EngineHost.Register(GameConstants.SCENE_LEVEL, LevelScene);
        EngineHost.Register(GameConstants.SCENE_GAME_PLAY, SmoothLanding);
        EngineHost.Register(GameConstants.SCENE_TRANSITION, () => Results(true));
        EngineHost.Register(GameConstants.SCENE_GAME_OVER, () => Results(false));
    }

    static void MainMenu()
    {
        var menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
        // Each Button call adds the script's method as the click listener; the Sound button itself
        // is stored in the script's soundButton field.
        Button("Play", "Play", menu.GoToPlayGame);
        Button("HowTo", "How to play", menu.GoToHowTo);
        menu.soundButton = Button("Sound", "V Sound", menu.SetSound);
        Button("Quit", "Quit", menu.QuitGame);
    }

    static void HowTo()
    {
        var menu = new GameObject("HowTo").AddComponent<MainMenuScript>();
        Label("HowToText", "Hold Up and Down to change thrust, Left and Right to tilt. Land on the finish pad without touching a wall, the floor or the ceiling.");
        Button("Back", "Back", menu.GoToMainMenu);
    }

    static void LevelScene()
    {
        var chooser = new GameObject("LevelChooser").AddComponent<LevelChooserScript>();
        // The label starts empty and is handed to the chooser through its levelText field.
        chooser.levelText = Label("LevelText", "");
        Button("Prev", "<", chooser.PrevLevel);
        Button("Next", ">", chooser.NextLevel);
        Button("Go", "Go", chooser.Go);
    }

    static void Results(bool won)
    {
        var results = new GameObject("Results").AddComponent<WinScript>();
        Label("Title", won ? "Level complete" : "Game over");
        if (won)
        {
            Button("Next", "Next level", results.NextLevel);
        }
        Button("Retry", "Retry", results.TryAgain);
        Button("Menu", "Menu", results.QuitToMainMenu);
        Button("SoundOn", "Sound on", results.SoundOn);
        Button("SoundOff", "Sound off", results.SoundOff);
        Button("Quit", "Quit", results.Quit);
        if (!won)
        {
            new GameObject("Ads").AddComponent<AdsController>();
        }
    }

    static void SmoothLanding()
    {
        // Clearing drops hold entries left over from an earlier play of this scene, whose objects
        // were removed at the load.
        held.Clear();
        var camera = new GameObject("Camera").AddComponent<Camera>();
        // The MainCamera tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        // With size 10 and aspect 1.6, the view is 32 units wide and 20 high.
        camera.orthographicSize = 10;
        camera.aspect = 1.6f;
        camera.transform.position = new Vector3(0, 0, -10);
        GameObject background = Thing("Background", 0, 0, Resources.Load<Sprite>("bg_1_1"));
        // With worldPositionStays false, the local position stays (0, 0), so the background sits
        // at the camera's position wherever the camera moves.
        background.transform.SetParent(camera.transform, false);
        background.AddComponent<BGScaler>();

        // A second copy of the same sprite, stretched to twice the height, becomes the first room
        // the generator is given.
        GameObject room = Thing("Room", 0, 0, Resources.Load<Sprite>("bg_1_1"));
        room.transform.localScale = new Vector3(1, 2, 1);
        room.AddComponent<BackgroundScript>();
        // The floor spans y -11 to -9 and the ceiling y 9 to 11, so a view from y -10 to 10 shows
        // the edge of both.
        Solid("Floor", GameConstants.TAG_FLOOR, 0, -10, 10000, 2);
        Solid("Ceiling", GameConstants.TAG_CEALING, 0, 10, 10000, 2);
        // The left wall spans x -11 to -9; the scene holds no right wall, since WallRight below
        // becomes a template.
        Solid("LeftWall", GameConstants.TAG_WALL, -10, 0, 2, 40);
        Solid("Platform", GameConstants.TAG_PLATFORM, -6, GameConstants.PLATFORM_Y, 3, 0.5f);

        // The rocket starts at x -6, the platform's x, with its 2-high box spanning y -7.8 to
        // -5.8.
        GameObject rocket = Solid("Rocket", GameConstants.TAG_ROCKET, -6, -6.8f, 1, 2);
        rocket.AddComponent<Rigidbody2D>();
        rocket.AddComponent<Animator>();
        rocket.AddComponent<AudioSource>().clip = new AudioClip { name = "engine" };
        var controller = rocket.AddComponent<RocketController>();
        controller.rotateSpeed = 1;
        controller.dieClip = new AudioClip { name = "die" };
        controller.engineSound = rocket.GetComponent<AudioSource>().clip;
        var generator = rocket.AddComponent<GeneratorScript>();
        generator.currentRooms = new List<GameObject> { room };
        // Prefab takes these templates out of the scene, so no find, frame or look reaches them;
        // copies made with Instantiate join the scene.
        generator.wallRight = EngineHost.Prefab(Solid("WallRight", GameConstants.TAG_WALL, 0, 0, 2, 20));
        generator.platformRight = EngineHost.Prefab(Solid("FinishPad", GameConstants.TAG_PLATFORM, 0, 0, 3, 0.5f));
        generator.volkano1 = Volcano(1);
        generator.volkano2 = Volcano(2);
        generator.volkano3 = Volcano(3);
        // The small asteroid is 0.5 units wide with mass 8 and type 1; the big one is 1 unit wide
        // with mass 12 and type 2.
        generator.asteroid = Asteroid("Asteroid", 0.5f, 8, 1);
        generator.asteroid_big = Asteroid("BigAsteroid", 1, 12, 2);
        camera.gameObject.AddComponent<CameraFollow>().targetObject = rocket;

        var particles = new GameObject("Particles");
        // A child's position is its parent's plus its local one, so the particles follow the
        // rocket one unit below its centre.
        particles.transform.SetParent(rocket.transform, false);
        particles.transform.localPosition = new Vector3(0, -1);
        particles.AddComponent<ParticleSystem>();
        particles.AddComponent<Renderer>();
        particles.AddComponent<ParticleSortingLayerFix>();

        var game = new GameObject("GameController").AddComponent<GameController>();
        game.lvelText = Label("LevelText", "");
        Label("FuelText", "").tag = GameConstants.TAG_FUEL_TEXT;
        game.fuelImage = Ui("Battery").AddComponent<Image>();
        game.fuelImage.sprite = Resources.Load<Sprite>("battery4");
        Label("AngleText", "", Ui("Angle").AddComponent<AngleTextScript>().transform);
        Ui("AngleArrow").AddComponent<AngleArrowScript>();
        Label("EngineText", "", Ui("Engine").AddComponent<EngineTextScript>().transform);
        Ui("EngineArrow").AddComponent<EngineArrowScript>();
        // The pause button gets no click listener here; PauseButtonScript is added to the same
        // object.
        Button("Pause", "II", null).gameObject.AddComponent<PauseButtonScript>();
        // These controls are not buttons: Program's hold and release commands call each pair
        // through the held table.
        Hold("Up", controller.OnPressedUp, controller.OnPressedUpStop);
        Hold("Down", controller.OnPressedDown, controller.OnPressedDownStop);
        Hold("Left", controller.OnPressedLeft, controller.OnPressedLeftStop);
        Hold("Right", controller.OnPressedRight, controller.OnPressedRightStop);

        GameObject panel = Ui("PausePanel");
        // The tag lets FindGameObjectWithTag find the panel, and the far position keeps it and its
        // children off screen for Program.
        panel.tag = "pause_panel";
        panel.transform.position = new Vector3(0, -10000);
        Label("Paused", "Paused", panel.transform);
        Button("Resume", "Resume", game.HidePausePanel, panel.transform);
        game.soundButton = Button("Sound", "V Sound", game.SetSound, panel.transform);
        Button("Menu", "Menu", game.QuitGame, panel.transform);
    }

    static GameObject Thing(string name, float x, float y, Sprite sprite)
    {
        var thing = new GameObject(name);
        thing.transform.position = new Vector3(x, y);
        thing.AddComponent<SpriteRenderer>().sprite = sprite;
        return thing;
    }

    static GameObject Solid(string name, string tag, float x, float y, float width, float height)
    {
        // The sprite and the collider get the same width and height, so the size Program lists
        // matches the collision box.
        GameObject solid = Thing(name, x, y, new Sprite(width, height));
        solid.tag = tag;
        solid.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return solid;
    }

    static GameObject Volcano(int type)
    {
        GameObject volcano = Thing("Volcano" + type, 0, 0, new Sprite(2, 1));
        volcano.AddComponent<Volcano>().type = type;
        return EngineHost.Prefab(volcano);
    }

    static GameObject Asteroid(string name, float size, float mass, int type)
    {
        GameObject asteroid = Solid(name, GameConstants.TAG_ASTEROID, 0, 0, size, size);
        asteroid.AddComponent<Rigidbody2D>().mass = mass;
        asteroid.AddComponent<Animator>();
        asteroid.AddComponent<AudioSource>();
        asteroid.AddComponent<Asteroid>().type = type;
        return EngineHost.Prefab(asteroid);
    }

    static GameObject Ui(string name, Transform parent = null)
    {
        // Passing RectTransform here replaces the plain Transform; a null parent leaves the
        // element at the root.
        var element = new GameObject(name, typeof(RectTransform));
        element.transform.SetParent(parent, false);
        return element;
    }

    static Text Label(string name, string text, Transform parent = null)
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, string label, UnityAction click, Transform parent = null)
    {
        var button = Ui(name, parent).AddComponent<Button>();
        // Every button's text is a child named Label, which Program lists under the button's own
        // name.
        Label("Label", label, button.transform);
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        return button;
    }

    static void Hold(string name, UnityAction press, UnityAction release)
    {
        GameObject control = Ui(name);
        control.AddComponent<Image>();
        // The Image is what Program searches in order to list hold controls.
        held[control] = (press, release);
    }
}
