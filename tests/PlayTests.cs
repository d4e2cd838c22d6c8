/*
 * Drives the example game end to end through text commands that Host turns into button clicks,
 * touches, slider moves and waits, then checks scenes, saved preferences, audio volumes, line
 * renderers and object positions. xUnit builds a new class instance for each test, so the
 * constructor calls Host.Start before every test. Parallel runs are turned off for the assembly
 * because all tests read the same static scene, PlayerPrefs and Time state. Run splits a script on
 * semicolons and hands each piece to Host.Command in order. The helpers look objects up by name,
 * and a null from Find is how a test checks that something was hidden or removed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Commands typed into the example's scenes, as a player would.
public class PlayTests
{
    /// <summary>
    /// Play opens world select (scene 3). A tap at the origin picks world 1, and a second tap at
    /// the origin opens its level 1, which is scene 7.
    /// </summary>
    const string ToLevel1 = "click Play; down 0 0; up; down 0 0; up";
    /// <summary>
    /// Starts on boat A at the origin, passes the port at (2, 0) and ends on the dock at (6, 0).
    /// PathB starts on boat B at (0, -3).
    /// </summary>
    const string PathA = "down 0 0; move 2 0; move 4 0; move 6 0; up";
    const string PathB = "down 0 -3; move 3 -3; move 6 -3; up";

    public PlayTests() { Host.Start(); }

    static void Run(string commands)
    {
        // Pieces keep the spaces around each semicolon, and an empty script still sends one empty
        // command, because Split returns a single empty string.
        foreach (string line in commands.Split(';')) Host.Command(line);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static Vector3 At(string name) => Find(name).transform.position;
    static int Points(string pen) => Get<LineRenderer>(pen).positionCount;
    static string Count(string dock, int line) => Find(dock).transform.GetChild(1).GetChild(2 * line - 2).GetComponent<TextMesh>().text;

    [Fact]
    public void MainMenuSetsDefaultsAndOpensEachMenu()
    {
        // These four keys read 1 on a fresh start, and music starts at half volume.
        Assert.All(new[] { "CurrentLevel", "LevelProgress", "BackgroundMusic", "SoundEffects" }, key => Assert.Equal(1, PlayerPrefs.GetInt(key)));
        Assert.Equal(0.5f, Get<AudioSource>("BackgroundMusic").volume);
        Run("click Settings");
        Assert.Equal(1, Scene);
        Run("click Back; click About");
        Assert.Equal(2, Scene);
        Run("click Back; click Play");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void SettingsSlidersSetVolumesAndSaveThem()
    {
        // A music slider at its top value still gives 0.5, so the slider's range maps onto a lower
        // volume.
        Run("click Settings; slide Music 1");
        Assert.Equal(0.5f, Get<AudioSource>("BackgroundMusic").volume);
        Run("slide Music 0; slide Effects 0");
        Assert.Equal(0f, Get<AudioSource>("BackgroundMusic").volume);
        Assert.Equal(0f, Get<AudioSource>("ButtonSound").volume);
        Assert.Equal(0, PlayerPrefs.GetInt("BackgroundMusic") + PlayerPrefs.GetInt("SoundEffects"));
        Run("click Back");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void SoundEffectsAreMutedOnEachLoadWhenOff()
    {
        Run("click Settings");
        // Effects start at full volume. After the slider is saved at 0, reopening Settings must
        // mute the button sound again on load.
        Assert.Equal(1f, Get<AudioSource>("ButtonSound").volume);
        Run("slide Effects 0; click Back; click Settings");
        Assert.Equal(0f, Get<AudioSource>("ButtonSound").volume);
        Assert.True(Get<StandaloneInputModule>("EventSystem").forceModuleActive);
        Assert.Equal(45, Get<EventSystem>("EventSystem").pixelDragThreshold);
        Run("click Back");
        // Returning to the menu must not leave a second sound effects manager behind.
        Assert.Single(GameObject.FindGameObjectsWithTag("SoundEffectsManager"));
    }

    [Fact]
    public void TransitionShowsIconsWhileLoadingAndIgnoresASecondCall()
    {
        SceneTransition transition = Get<SceneTransition>("SceneTransition");
        transition.LoadScene(1);
        // The icons show as soon as loading starts, before any frame runs.
        Assert.True(transition.icon1.activeSelf && transition.icon2.activeSelf && transition.icon3.activeSelf);
        // This second call comes while the first load is still running and must be ignored, so
        // scene 1 loads and not scene 2.
        transition.LoadScene(2);
        Run("wait 0.1");
        Assert.Equal(1, Scene);
        Assert.False(transition.icon1.activeSelf || transition.icon2.activeSelf || transition.icon3.activeSelf);
        Run("click Back");
        // The same transition object must survive the scene change, with no copy made by the new
        // scene.
        Assert.Same(transition, GameObject.FindGameObjectsWithTag("SceneTransition").Single().GetComponent<SceneTransition>());
    }

    [Fact]
    public void WorldSelectOpensWorldsByProgress()
    {
        // At progress 12, world 2 is open and world 3 is not.
        PlayerPrefs.SetInt("LevelProgress", 12);
        Run("click Play");
        Assert.Equal("WorldSprite11", Get<SpriteRenderer>("World1").sprite.name);
        Assert.Equal("WorldSprite2", Get<SpriteRenderer>("World2").sprite.name);
        // The tap on world 3 at x = 6 does nothing and stays in scene 3. The tap on world 2 at x =
        // 3 opens scene 5.
        Run("down 6 0; up");
        Assert.Equal(3, Scene);
        Run("down 3 0; up");
        Assert.Equal(5, Scene);
        Run("click Back; click Back");
        Assert.Equal(0, Scene);
    }

    [Fact]
    public void LevelSelectOpensOnlyReachedLevels()
    {
        Run("click Play; down 0 0; up");
        // At the default progress of 1, level 2 is shown at half grey and a tap on it keeps the
        // player in scene 4.
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Get<SpriteRenderer>("Level2").color);
        Run("down 1 0; up");
        Assert.Equal(4, Scene);
        Run("click Back");
        Assert.Equal(3, Scene);
        Run("down 0 0; up; down 0 0; up");
        Assert.Equal(7, Scene);
    }

    [Fact]
    public void DrawingAPathGoesThroughPortsAndEndsAtADock()
    {
        Run(ToLevel1 + "; down 0 0; move 2 0; move 4 0");
        LineRenderer line = Get<LineRenderer>("BoatAPen");
        // Contains compares with Vector3.Equals, which uses the approximate ==. Drawn points sit
        // at z = 0.1.
        Assert.Contains(new Vector3(2, 0, 0.1f), Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
        Assert.Equal(new Vector3(4, 0, 0.1f), At("BoatAPen"));
        int raw = line.positionCount;
        Run("move 6 0");
        int smoothed = line.positionCount;
        // Reaching the dock at (6, 0) replaces the raw points with a smoothed curve of more than
        // four times as many points, ending on the dock.
        Assert.True(smoothed > 4 * raw);
        Assert.Equal(new Vector3(6, 0, 0.1f), line.GetPosition(smoothed - 1));
        Run("up; down 6 0; move 8 0; up");
        // A drag started on the finished path's end adds no points.
        Assert.Equal(smoothed, line.positionCount);
        // The cast turns the bytes into 0-1 channels by dividing by 255, for example 142 becomes
        // about 0.557, and then compares them approximately.
        Assert.Equal((Color)new Color32(142, 242, 197, 255), Get<LineRenderer>("BoatBPen").endColor);
    }

    [Fact]
    public void SailingLoadsAndUnloadsCargoAndWinsTheLevel()
    {
        Run(ToLevel1 + "; " + PathA + "; " + PathB + "; click Go");
        Assert.Equal("PauseSprite", Get<Image>("Go").sprite.name);
        Run("wait 5");
        // After 5 seconds both boats have delivered everything: each shown count reads "0", and
        // the dock plays its sound.
        Assert.Equal(new[] { "0", "0", "0" }, new[] { Count("DockA", 1), Count("DockA", 2), Count("DockB", 2) });
        Assert.True(Find("DockB").transform.GetChild(0).GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Find("WinCanvas"));
        // Winning level 1 raises the saved progress from 1 to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelProgress"));
    }

    [Fact]
    public void StopBringsBoatsAndDocksBackAndKeepsPaths()
    {
        Run(ToLevel1 + "; " + PathA + "; click Go; wait 5; click Go");
        // Pressing Go a second time stops play: the boat returns to the origin and the dock count
        // is restored to "1". The drawn path is kept, so a new run delivers again.
        Assert.Equal(Vector3.zero, At("BoatA"));
        Assert.Equal("1", Count("DockA", 1));
        Assert.Equal("PlaySprite", Get<Image>("Go").sprite.name);
        Run("click Go; wait 5");
        Assert.Equal("0", Count("DockA", 1));
    }

    [Fact]
    public void PauseMenuStopsTimeResumesResetsAndGoesHome()
    {
        Run(ToLevel1 + "; " + PathA + "; click Go; wait 1; click Pause");
        Vector3 boat = At("BoatA");
        Run("wait 1");
        // While paused, time stands still, so the boat must not move over a further second.
        Assert.Equal(boat, At("BoatA"));
        Assert.Null(Find("Go"));
        Run("click Resume; wait 1");
        Assert.NotEqual(boat, At("BoatA"));
        Run("click Pause; click Reset");
        Assert.Equal(Vector3.zero, At("BoatA"));
        // Reset clears the path as well as bringing the boat back, unlike stopping with Go.
        Assert.Equal(0, Points("BoatAPen"));
        Assert.Equal("PlaySprite", Get<Image>("Go").sprite.name);
        Assert.Null(Find("PauseCanvas"));
        Run("click Pause; click Home");
        Assert.Equal(0, Scene);
        // Going home from the pause menu must leave the clock running at normal speed.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DoubleTapOnABoatEmptiesItsPathAndStopsPlay()
    {
        // After PathB, this first tap on boat B during play keeps its path.
        Run(ToLevel1 + "; " + PathA + "; click Go; " + PathB + "; down 0 -3; up");
        Assert.NotEqual(0, Points("BoatBPen"));
        // A second tap on boat B clears only B's path, stops play and sends boat A back to the
        // origin.
        Run("down 0 -3; up");
        Assert.Equal(0, Points("BoatBPen"));
        Assert.NotEqual(0, Points("BoatAPen"));
        Assert.Equal("PlaySprite", Get<Image>("Go").sprite.name);
        Assert.Equal(Vector3.zero, At("BoatA"));
    }

    [Fact]
    public void BoatsThatMeetStopAndARedXGrowsUntilReset()
    {
        // Boat A's path runs straight down onto boat B at (0, -3). After 2 seconds boat A must
        // have stopped above y = -2.3.
        Run(ToLevel1 + "; down 0 0; move 0 -3; up; click Go; wait 2");
        Vector3 boat = At("BoatA");
        Assert.True(boat.y > -2.3f);
        Run("wait 1; click Go");
        // The red X marking the meeting point has grown to about 0.7 in the extra second.
        Assert.InRange(Find("RedX").transform.localScale.x, 0.7f, 0.72f);
        Run("click Pause; click Reset");
        Assert.Null(Find("RedX"));
    }

    [Fact]
    public void ObstaclesFollowTheirLoopAndLine()
    {
        Run(ToLevel1);
        // Only obstacles with a FollowLoop are taken. The first two start close to 2 units apart.
        GameObject[] rocks = GameObject.FindGameObjectsWithTag("Obstacle").Where(o => o.GetComponent<FollowLoop>() != null).ToArray();
        Assert.InRange(Vector3.Distance(rocks[0].transform.position, rocks[1].transform.position), 1.9f, 2f);
        LineRenderer loop = Get<LineRenderer>("ObstacleLoop");
        Vector3 start = rocks[0].transform.position;
        Run("wait 4");
        // After 4 seconds each rock must lie within 0.1 of some point of the drawn loop, and the
        // first rock must have moved 1 to 2 units.
        Assert.All(rocks, rock => Assert.Contains(Enumerable.Range(0, loop.positionCount), i => Vector3.Distance(loop.GetPosition(i), rock.transform.position) < 0.1f));
        Assert.InRange(Vector3.Distance(start, rocks[0].transform.position), 1f, 2f);
        // The barge is near x = 0 at 4 seconds and between -4 and -2.5 at 9 seconds.
        Assert.InRange(At("Barge").x, -1f, 1f);
        Run("wait 5");
        Assert.InRange(At("Barge").x, -4f, -2.5f);

        // Level 1 is reloaded with the teleport in editor mode. After one frame the teleport holds
        // five children and the barge has no FollowLine.
        Engine.Load(7);
        Object.FindObjectsOfType<ObstacleTeleport>().Single().editor = true;
        Engine.Frame();
        Assert.Equal(5, Find("ObstacleTeleport").transform.Cast<Transform>().Count());
        Assert.Null(Get<FollowLine>("Barge"));
    }

    [Fact]
    public void EachWorldGetsItsMaterials()
    {
        // Progress 30 opens all three worlds. World n sits at x = 3(n - 1), for example world 3 at
        // x = 6.
        PlayerPrefs.SetInt("LevelProgress", 30);
        for (int world = 1; world <= 3; world++)
        {
            Run("click Play; down " + 3 * (world - 1) + " 0; up; down 0 0; up");
            Material water = Get<MeshRenderer>("Water").material, land = Get<MeshRenderer>("Land").material;
            Assert.Equal("Water" + world + " Land" + world, water.name + " " + land.name);
            Assert.Equal("WaterMask LandTexture", water.GetTexture("_IslandMask").name + " " + land.mainTexture.name);
            Run("click Pause; click Home");
        }
    }

    [Fact]
    public void SmallMotionsAndPanels()
    {
        Vector3 clouds = At("Clouds");
        Run("wait 1");
        Assert.NotEqual(clouds, At("Clouds"));
        Get<Button>("Play").onClick.Invoke();
        Transform circle = Find("LoadingCircle").transform;
        // The circle turns -36 degrees about z in one frame. The z part of that quaternion is
        // sin(-18°), about -0.309, which is compared to three decimals.
        Assert.Equal(0f, circle.rotation.z);
        Engine.Frame();
        Assert.Equal(Quaternion.Euler(0, 0, -36).z, circle.rotation.z, 3);

        Run("wait 0.1; click Back; click About; click Close");
        Assert.Null(Find("Panel"));

        Run("click Back; " + ToLevel1);
        Transform popUp = Find("DockPopUp").transform;
        float y = popUp.position.y;
        Run("wait 1");
        // The pop-up sinks during the first second and is back within 0.05 of its starting height
        // by 4 seconds.
        Assert.True(popUp.position.y < y);
        Run("wait 3");
        Assert.True(popUp.position.y > y - 0.05f);
    }

    [Fact]
    public void ObstaclePathToolDrawsSmoothsAndResets()
    {
        // A drag starting at x = 10, away from the boats, is drawn by the obstacle path tool.
        Run(ToLevel1 + "; down 10 0; move 12 0; move 12 2; up");
        DrawObstaclePath tool = Get<DrawObstaclePath>("ObstaclePathTool");
        Vector3[] path = tool.GetPositionsArray();
        Assert.Equal(tool.lineRenderer.positionCount, path.Length);
        Assert.Equal(new Vector3(10, 0, 0.1f), path[0]);
        Assert.True(path.Length >= 4 * 6);
        tool.ResetPath();
        Assert.Equal(0, tool.lineRenderer.positionCount);
    }

    [Fact]
    public void CurverMakesABezierCurveFromFirstToLastPoint()
    {
        // The curve is a quadratic Bezier sampled at t = i / 11 for 3 × 4 = 12 points. At i = 1, x
        // is 2(1/11)(10/11)·1 + (1/11)²·2 = 2/11 and y is 2(1/11)(10/11)·2 = 40/121.
        Vector3[] curve = Curver.MakeSmoothCurve(new[] { new Vector3(0, 0, 0), new Vector3(1, 2, 0), new Vector3(2, 0, 0) }, 4);
        Assert.Equal(12, curve.Length);
        Assert.Equal(new Vector3(2f / 11, 40f / 121, 0), curve[1]);
        Assert.Equal(new Vector3(2, 0, 0), curve[11]);
        // A factor below 1 still returns as many points as were given, here 3.
        Assert.Equal(3, Curver.MakeSmoothCurve(curve.Take(3).ToArray(), 0.5f).Length);
    }
}
