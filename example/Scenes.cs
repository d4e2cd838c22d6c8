// The scenes, built in code by build index with their fields wired as a Unity scene would have them.
// Art is not written: sprites, textures and materials are blank placeholders, and one sample layout
// stands in for every level.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps a build index to its builder: 0 is the main menu, 1 settings, 2 about and 3 world
    /// select. From 4 up to the first level scene come level selects for island group n - 4, and
    /// every index from there on gets the one LevelScene. For example, n = 5 gives island group 1,
    /// whose buttons read 11 to 20.
    /// </summary>
    public static Action Builder(int n)
    {
        if (n == 0) return MainMenuScene;
        if (n == 1) return SettingsScene;
        if (n == 2) return AboutScene;
        if (n == 3) return () => LevelSelectScene(true, 0);
        // The lambda captures n, so each builder keeps its own island group.
        if (n < Constants.GetLevelSceneStart()) return () => LevelSelectScene(false, n - 4);
        return LevelScene;
    }

    /// <summary>
    /// Positions are local, so x and y are offsets from the parent when one is given; z is always
    /// 0.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Listeners are added in argument order, so the Play button gets menu.Play before the listener
    /// that shows the loading canvas.
    /// </summary>
    static GameObject MakeButton(string name, GameObject parent, params Action[] listeners)
    {
        GameObject go = Make(name, parent: parent);
        Button button = go.AddComponent<Button>();
        foreach (Action listener in listeners)
        {
            button.onClick.AddListener(listener);
        }
        return go;
    }

    /// <summary>
    /// The slider's new value is dropped; the callback takes no argument.
    /// </summary>
    static Slider MakeSlider(string name, Action changed)
    {
        Slider slider = Make(name).AddComponent<Slider>();
        slider.onValueChanged.AddListener(value => changed());
        return slider;
    }

    /// <summary>
    /// Every scene builder calls this, since Load removes the previous scene's root objects unless
    /// they are marked kept.
    /// </summary>
    static EventSystem MakeEventSystem()
    {
        GameObject go = Make("EventSystem");
        go.AddComponent<StandaloneInputModule>();
        return go.AddComponent<EventSystem>();
    }

    /// <summary>
    /// The lookup happens when this is called, not when the scene is built. Among these builders,
    /// only MainMenuScene makes an object with this tag.
    /// </summary>
    static SceneTransition Transition()
    {
        return GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();
    }

    static void MainMenuScene()
    {
        MakeEventSystem();
        Make("AdManager", tag: "AdManager").AddComponent<AdManager>();

        GameObject transitionObject = Make("SceneTransition", tag: "SceneTransition");
        SceneTransition transition = transitionObject.AddComponent<SceneTransition>();
        // Three icons sit at x -1, 0 and 1 under the transition object, with alpha 0, 0.35 and
        // 0.7, all hidden at first.
        GameObject[] icons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            icons[i] = Make("Icon" + (i + 1), i - 1, 0, transitionObject);
            icons[i].AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.35f * i);
            icons[i].SetActive(false);
        }
        transition.icon1 = icons[0];
        transition.icon2 = icons[1];
        transition.icon3 = icons[2];

        GameObject manager = Make("SoundEffectsManager", tag: "SoundEffectsManager");
        manager.AddComponent<SoundEffectsManager>();
        // The music source is a child of the sound manager and is tagged Music.
        Make("BackgroundMusic", parent: manager, tag: "Music").AddComponent<AudioSource>();

        ImageMovement clouds = Make("Clouds", 0, 3).AddComponent<ImageMovement>();
        clouds.verticalSpeed = 0.002f;
        clouds.verticalTime = 100;
        clouds.horizontalSpeed = 0.004f;
        clouds.horizontalTime = 150;

        GameObject loadingCanvas = Make("LoadingCanvas");
        // The circle gets a RectTransform and holds a reference to the canvas it belongs to.
        GameObject circle = new GameObject("LoadingCircle", typeof(RectTransform));
        circle.transform.parent = loadingCanvas.transform;
        circle.AddComponent<LoadingCircle>().loadingCanvas = loadingCanvas;

        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        // The Play button also shows the loading canvas, and its Button is handed to the menu as
        // startButton.
        menu.startButton = MakeButton("Play", null, menu.Play, () => loadingCanvas.SetActive(true)).GetComponent<Button>();
        MakeButton("Settings", null, menu.Settings);
        MakeButton("About", null, menu.About);
    }

    static void SettingsScene()
    {
        MakeEventSystem();
        Settings settings = Make("SettingsMenu").AddComponent<Settings>();
        // Each slider calls its settings toggle whenever its value changes.
        settings.musicSlider = MakeSlider("Music", settings.MusicToggle);
        settings.effectsSlider = MakeSlider("Effects", settings.SoundEffectsToggle);
        settings.buttonSound = Make("ButtonSound", tag: "SoundEffect").AddComponent<AudioSource>();
        MakeButton("Back", null, settings.MainMenu);
    }

    static void AboutScene()
    {
        MakeEventSystem();
        Make("AboutText").AddComponent<TextMesh>().text = "Draw a path for each boat through the cargo ports to a dock.";
        GameObject panel = Make("Panel");
        Make("PanelText", parent: panel).AddComponent<TextMesh>().text = "Thanks for playing!";
        // The Close button destroys the panel. Its DestroyObj listener can only be added once the
        // component exists, so MakeButton is given no listeners here.
        DestroyObject close = MakeButton("Close", panel).AddComponent<DestroyObject>();
        close.obj = panel;
        close.GetComponent<Button>().onClick.AddListener(close.DestroyObj);
        // Back returns to build index 0 through the scene transition.
        MakeButton("Back", null, () => Transition().LoadScene(0));
    }

    static void LevelSelectScene(bool worldSelectMenu, int islandGroup)
    {
        MakeEventSystem();
        LevelSelectSetup setup = Make("LevelSelectSetup").AddComponent<LevelSelectSetup>();
        setup.worldSelectMenu = worldSelectMenu;
        setup.islandGroup = islandGroup;
        // World select gets 3 buttons 3 units apart, at x 0, 3 and 6; level select gets 10 buttons
        // at x 0 to 9.
        setup.buttons = new GameObject[worldSelectMenu ? 3 : 10];
        setup.worldSelectSprites = new Sprite[12];
        for (int i = 0; i < 12; i++)
        {
            setup.worldSelectSprites[i] = new Sprite { name = "WorldSprite" + i };
        }
        for (int n = 0; n < setup.buttons.Length; n++)
        {
            GameObject button = Make((worldSelectMenu ? "World" : "Level") + (n + 1), worldSelectMenu ? 3 * n : n, 0);
            button.AddComponent<LevelSelectButton>();
            // The BoxCollider lets the engine's mouse messages reach this button's scripts.
            button.AddComponent<BoxCollider>();
            button.AddComponent<SpriteRenderer>();
            if (!worldSelectMenu)
            {
                // Labels carry the level's overall number: group 2 with n = 3 reads 2 * 10 + 3 + 1
                // = 24.
                Make("Number", parent: button).AddComponent<TextMesh>().text = (islandGroup * 10 + n + 1).ToString();
            }
            setup.buttons[n] = button;
        }
        MakeButton("Back", null, setup.Back);
    }

    static void LevelScene()
    {
        // Kept so the path tool at the end can be given this scene's event system.
        EventSystem events = MakeEventSystem();

        SceneSetup look = Make("SceneSetup").AddComponent<SceneSetup>();
        look.waterMesh = Make("Water").AddComponent<MeshRenderer>();
        look.landMesh = Make("Land").AddComponent<MeshRenderer>();
        look.water = new Texture { name = "WaterMask" };
        look.land = new Texture { name = "LandTexture" };
        look.waterMaterial1 = new Material { name = "Water1" };
        look.landMaterial1 = new Material { name = "Land1" };
        look.waterMaterial2 = new Material { name = "Water2" };
        look.landMaterial2 = new Material { name = "Land2" };
        look.waterMaterial3 = new Material { name = "Water3" };
        look.landMaterial3 = new Material { name = "Land3" };

        WinCondition win = Make("WinCondition", tag: "WinCondition").AddComponent<WinCondition>();
        win.winCanvas = Make("WinCanvas");
        // Hidden until WinCondition shows it on a win.
        win.winCanvas.SetActive(false);

        GameObject ui = Make("UICanvas", tag: "UIScript");
        InGameButtons buttons = ui.AddComponent<InGameButtons>();
        buttons.thisCanvas = ui;
        buttons.playImage = new Sprite { name = "PlaySprite" };
        buttons.pauseImage = new Sprite { name = "PauseSprite" };
        buttons.startButton = MakeButton("Go", ui, buttons.Go);
        // The Go button starts out showing the play sprite.
        buttons.startButton.AddComponent<Image>().sprite = buttons.playImage;
        MakeButton("Pause", ui, buttons.Settings);

        GameObject pauseCanvas = Make("PauseCanvas");
        Pause pause = pauseCanvas.AddComponent<Pause>();
        pause.pauseCanvas = pauseCanvas;
        pause.UICanvas = ui;
        pause.UIScript = buttons;
        // Pause and the in-game buttons share the same pause canvas.
        buttons.pauseCanvas = pauseCanvas;
        MakeButton("Resume", pauseCanvas, pause.Resume);
        MakeButton("Reset", pauseCanvas, pause.Reset);
        MakeButton("Home", pauseCanvas, pause.Home);

        Make("SwipeColor").AddComponent<SetSwipeColor>();

        // A prefab kept out of the scene; FollowPath2D places a copy of it under the WinCondition
        // object at each crash.
        GameObject redX = Engine.Prefab("RedX");
        redX.AddComponent<RedX>();
        redX.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0, 1);
        // Both boats share that prefab and start 3 units apart, at (0, 0) and (0, -3).
        Boat("BoatA", 0, 0, redX);
        Boat("BoatB", 0, -3, redX);

        Port("RedPort", 2, 0).red = true;
        Port("BluePort", 4, 0).blue = true;
        Port("YellowPort", 3, -3).yellow = true;
        // The arguments are red, blue, yellow. DockA needs one red and one blue crate and DockB
        // one yellow. Boat A can fill DockA through the red and blue ports on y = 0, and boat B
        // can fill DockB through the yellow port on y = -3.
        Dock("DockA", 6, 0, 1, 1, 0);
        Dock("DockB", 6, -3, 0, 0, 1);

        GameObject rock = Engine.Prefab("Rock");
        // The Obstacle tag makes FollowPath2D treat contact with a rock as a crash.
        rock.tag = "Obstacle";
        rock.AddComponent<CircleCollider2D>().radius = 0.3f;
        rock.AddComponent<SpriteRenderer>();

        GameObject loop = Make("ObstacleLoop", 3, 3);
        // Four points one unit from the loop's centre (3, 3) form a diamond, which two rocks
        // follow.
        Line(loop, new Vector3(3, 4, 0), new Vector3(4, 3, 0), new Vector3(3, 2, 0), new Vector3(2, 3, 0));
        ObstacleLoop obstacleLoop = loop.AddComponent<ObstacleLoop>();
        obstacleLoop.numFollowers = 2;
        obstacleLoop.follower = rock;

        GameObject line = Make("ObstacleTeleport");
        // A straight line along y = -5, from x = -4 to 4.
        Line(line, new Vector3(-4, -5, 0), new Vector3(0, -5, 0), new Vector3(4, -5, 0));
        ObstacleTeleport teleport = line.AddComponent<ObstacleTeleport>();
        teleport.extraPoints = 4;
        teleport.speed = 1;
        teleport.spawns = 4;
        teleport.spawnPrefab = rock;
        // The barge sits at the line's start and is tagged Obstacle like the rocks.
        GameObject barge = Make("Barge", -4, -5, line, "Obstacle");
        barge.AddComponent<CircleCollider2D>().radius = 0.3f;
        barge.AddComponent<TrailRenderer>();

        // The tool sits at x = 10, apart from the layout, with its line renderer and collider on
        // its own object.
        DrawObstaclePath tool = Make("ObstaclePathTool", 10, 0).AddComponent<DrawObstaclePath>();
        tool.lineRenderer = tool.gameObject.AddComponent<LineRenderer>();
        tool.thisCollider = tool.gameObject.AddComponent<BoxCollider>();
        tool.events = events;
    }

    static void Line(GameObject go, params Vector3[] points)
    {
        LineRenderer line = go.AddComponent<LineRenderer>();
        // The count is set first so that SetPositions fills every point.
        line.positionCount = points.Length;
        line.SetPositions(points);
    }

    // The pen comes first, so that a double-tap's reset on the boat comes after the pen's press.
    static void Boat(string name, float x, float y, GameObject redX)
    {
        // The pen starts where its boat starts. Its BoxCollider lets OnMouseOver reach
        // SwipeTrail2D, so a press over the pen begins a path.
        GameObject pen = Make(name + "Pen", x, y, tag: "SwipeTrail");
        SwipeTrail2D trail = pen.AddComponent<SwipeTrail2D>();
        trail.lineRenderer = pen.AddComponent<LineRenderer>();
        pen.AddComponent<BoxCollider>();

        GameObject boat = Make(name, x, y, tag: "Boat");
        boat.AddComponent<CircleCollider2D>().radius = 0.4f;
        FollowPath2D follow = boat.AddComponent<FollowPath2D>();
        // The boat and its ResetPath share the pen's trail, so both read and clear the same path.
        follow.trail = trail;
        follow.redX = redX;
        boat.AddComponent<ResetPath>().path = trail;
        // A smaller trigger circle of radius 0.2 rides along as the boat's child.
        Make("BoatTrigger", parent: boat, tag: "BoatTrigger").AddComponent<CircleCollider2D>().radius = 0.2f;
    }

    static CargoPort2D Port(string name, float x, float y)
    {
        GameObject port = Make(name, x, y);
        port.AddComponent<CircleCollider2D>();
        port.AddComponent<CargoPort2DTrigger>();
        // Returned so the caller can set the port's colour flag.
        return port.AddComponent<CargoPort2D>();
    }

    static void Dock(string name, float x, float y, int red, int blue, int yellow)
    {
        GameObject dock = Make(name, x, y, tag: "Dock");
        dock.AddComponent<CircleCollider2D>();
        dock.AddComponent<Dock2DTrigger>();
        Dock2D dock2D = dock.AddComponent<Dock2D>();
        dock2D.red = red;
        dock2D.blue = blue;
        dock2D.yellow = yellow;
        // The dock's sound comes from its own child object, tagged SoundEffect.
        dock2D.dockSound = Make("DockSound", parent: dock, tag: "SoundEffect").AddComponent<AudioSource>();

        GameObject popUp = Make("DockPopUp", 0, 1.2f, dock, "DockPopUp");
        // The Rigidbody2D lets the engine move the pop-up by its velocity each frame.
        popUp.AddComponent<Rigidbody2D>();
        popUp.AddComponent<DockPopUpMovement>();
        for (int i = 1; i <= 3; i++)
        {
            // Rows for i = 1 to 3 sit at y 0.3, 0 and -0.3. The info text is on the right at x 0.3
            // and the crate sprite on the left at x -0.3.
            Make("Info" + i, 0.3f, 0.6f - 0.3f * i, popUp).AddComponent<TextMesh>();
            Make("Crate" + i, -0.3f, 0.6f - 0.3f * i, popUp).AddComponent<SpriteRenderer>();
        }
    }
}
