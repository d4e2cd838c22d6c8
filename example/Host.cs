// The host's part that Unity would play: it builds the scenes (Scenes.cs), loads scene 0,
// and turns typed commands, one a line, into the player's input and frames.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Runs the startup, then hands each line of standard input to Command until input ends.
    /// </summary>
    static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    /// <summary>
    /// Clears the engine and registers one builder for each build index, from 0 up to the first
    /// level scene plus the number of levels, minus one. It then loads scene 0 and runs one frame,
    /// so that scene's scripts get Start before the first command.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        for (int n = 0; n < Constants.GetLevelSceneStart() + Constants.GetTotalLevels(); n++)
        {
            Engine.scenes[n] = Scenes.Builder(n);
        }
        Engine.Load(0);
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // The build index before the command, compared at the end to notice that the command
        // loaded another scene.
        int scene = SceneManager.GetActiveScene().buildIndex;
        try
        {
            // The key joins the command word with the number of words, so "down 10 20" becomes
            // "down3". A known word with the wrong number of arguments falls to the default case.
            switch (words[0] + words.Length)
            {
                case "down3":
                    // This frame has the button held when it was not held the frame before, so
                    // GetMouseButtonDown is true during it.
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    Input.held = true;
                    Engine.Frame();
                    break;
                case "move3":
                    Vector3 target = new Vector3(Number(words[1]), Number(words[2]), 0);
                    // Steps the mouse 0.1 units per frame until it lands exactly on the target;
                    // from (0, 0) to (1, 0) takes ten frames. At least one frame runs even when
                    // the mouse is already there.
                    do
                    {
                        Input.mousePosition = Vector3.MoveTowards(Input.mousePosition, target, 0.1f);
                        Engine.Frame();
                    } while (Input.mousePosition != target);
                    break;
                case "up1":
                    Input.held = false;
                    Engine.Frame();
                    break;
                case "click2":
                    // Calls the button's onClick listeners directly, without moving the mouse,
                    // then runs one frame.
                    GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke();
                    Engine.Frame();
                    break;
                case "slide3":
                    Slider slider = GameObject.Find(words[1]).GetComponent<Slider>();
                    slider.value = Number(words[2]);
                    slider.onValueChanged.Invoke(slider.value);
                    Engine.Frame();
                    break;
                case "wait2":
                    // Seconds become frames at the 0.02 s step: 1 gives 1 / 0.02 = 50 frames, and
                    // anything under 0.01 rounds to none.
                    for (int i = Mathf.RoundToInt(Number(words[1]) / Time.fixedDeltaTime); i > 0; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "show1":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            // A bad number or a failing command skips only this line; Main keeps reading.
            Console.WriteLine("skipped \"" + line + "\": " + (e is NullReferenceException ? "nothing of that name here" : e.Message));
        }
        // As in Unity, a new scene runs its Start before the player can act on it.
        if (SceneManager.GetActiveScene().buildIndex != scene)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Parses with the invariant culture, so "0.5" reads the same whatever the system's locale.
    /// </summary>
    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints the scene index, then one line for each object active in the hierarchy, with its
    /// position and any text, colour and sprite it carries.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
        foreach (GameObject go in Engine.Active())
        {
            string line = go.name + " " + go.transform.position;
            TextMesh text = go.GetComponent<TextMesh>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Image image = go.GetComponent<Image>();
            if (text != null)
            {
                line += " text \"" + text.text + "\" " + text.color;
            }
            if (sprite != null)
            {
                line += " " + sprite.color + (sprite.sprite != null ? " sprite " + sprite.sprite.name : "");
            }
            if (image != null)
            {
                line += " sprite " + image.sprite.name;
            }
            Console.WriteLine(line);
        }
    }
}
