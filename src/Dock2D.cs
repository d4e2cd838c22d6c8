/*
 * Tracks how much cargo of each colour a dock still needs, shows the counts in a child pop-up, and
 * reports completion. Start gathers the swipe trails, the WinCondition object and the pop-up's
 * named children, records the starting counts, and then lays out the pop-up.
 * LowerCargoRequirements subtracts delivered cargo, refreshes the text, and tells WinCondition
 * whether every count is done, keyed by this component's instance ID. ResetDock restores the
 * starting counts. Mouse enter and exit let swipe trails end at this dock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dock2D : MonoBehaviour
{

    public int identifier;

    Vector3 dockPosition;
    SwipeTrail2D[] trails;
    int numTrails;

    [Header("Amount of cargo required for each color")]
    public int red;
    public int blue;
    public int yellow;

    /// <summary>
    /// Copies of the inspector counts taken in Start, so that ResetDock can undo
    /// LowerCargoRequirements.
    /// </summary>
    private int startRed;
    private int startBlue;
    private int startYellow;

    WinCondition winCondition;

    GameObject popUp;

    GameObject text1;
    GameObject text2;
    GameObject text3;

    GameObject sprite1;
    GameObject sprite2;
    GameObject sprite3;

    /// <summary>
    /// Colours assigned to the first two crate sprites during layout. SetDockPopUp matches them
    /// against the Constants colours to decide which count each text line shows.
    /// </summary>
    Color sprite1Color;
    Color sprite2Color;

    /// <summary>
    /// The number of colours that start with a positive requirement (0 to 3). It is set once in
    /// Start, so the layout does not change as the counts fall.
    /// </summary>
    int numCargoColors;

    public AudioSource dockSound;

    /// <summary>
    /// Fully transparent; used to hide unused lines and crates.
    /// </summary>
    Color blankColor = new Color(0, 0, 0, 0);

    public Vector3 GetPosition()
    {
        return dockPosition;
    }

    /// <summary>
    /// Returns a new array ordered red, blue, yellow.
    /// </summary>
    public int[] GetColor()
    {
        return new int[] { red, blue, yellow };
    }

    private void Awake()
    {
        dockPosition = transform.position;
    }

    // Start is called before the first frame update
    void Start()
    {
        GameObject[] trailsObjects = GameObject.FindGameObjectsWithTag("SwipeTrail");
        numTrails = trailsObjects.Length;
        trails = new SwipeTrail2D[numTrails];
        int index = 0;
        foreach (GameObject obj in trailsObjects)
        {
            trails[index] = obj.GetComponent<SwipeTrail2D>();
            index++;
        }

        winCondition = GameObject.FindGameObjectWithTag("WinCondition").GetComponent<WinCondition>();

        //get popup text object
        Transform popUpTransform = new GameObject().transform;
        foreach (Transform child in transform)
        {
            if (child.tag == "DockPopUp")
            {
                popUpTransform = child;
            }
        }
        popUp = popUpTransform.gameObject;

        //find specific child objects to get data on
        foreach (Transform child in popUpTransform)
        {
            if (child.name == "Info1")
            {
                text1 = child.gameObject;
            }
            else if (child.name == "Info2")
            {
                text2 = child.gameObject;
            }
            else if (child.name == "Info3")
            {
                text3 = child.gameObject;
            }
            else if (child.name == "Crate1")
            {
                sprite1 = child.gameObject;
            }
            else if (child.name == "Crate2")
            {
                sprite2 = child.gameObject;
            }
            else if (child.name == "Crate3")
            {
                sprite3 = child.gameObject;
            }
        }

        startRed = red;
        startBlue = blue;
        startYellow = yellow;

        SetUpDockPopUp();
    }

    public void PlayDockSound()
    {
        dockSound.Play();
    }

    /// <summary>
    /// Counts may go below zero, and the dock is treated as satisfied once all three are zero or
    /// less. WinCondition is told on every delivery, with false while any colour is still owed.
    /// Example: with red 2 and blue 1, delivering (2,0,0) leaves red 0 and blue 1, so false is
    /// relayed; a further (0,1,0) relays true.
    /// </summary>
    public void LowerCargoRequirements(int r, int b, int y)
    {
        red -= r;
        blue -= b;
        yellow -= y;

        SetDockPopUp();

        if (red <= 0 && blue <= 0 && yellow <= 0)
        {
            winCondition.RelayDocks(true, GetInstanceID());
        }
        else
        {
            winCondition.RelayDocks(false, GetInstanceID());
        }
    }

    /// <summary>
    /// Only trails whose SetMouseInDock call returns true, and only while the left button is held,
    /// are given this dock's position through SetupDock.
    /// </summary>
    private void OnMouseEnter()
    {
        for (int i = 0; i < numTrails; i++)
        {
            bool b = trails[i].SetMouseInDock(true);
            if (b && Input.GetMouseButton(0))
            {
                trails[i].SetupDock(dockPosition);
            }
        }

    }

    private void OnMouseExit()
    {
        for (int i = 0; i < numTrails; i++)
        {
            trails[i].SetMouseInDock(false);
        }
    }

    /// <summary>
    /// Runs once from Start. With no colour owed, the pop-up is destroyed. With one colour, only
    /// the middle line and crate stay visible. With two colours, lines one and two move to heights
    /// 0.2 and -0.1 and line three is hidden. With three colours, nothing is moved or recoloured
    /// here.
    /// </summary>
    private void SetUpDockPopUp()
    {

        numCargoColors = 0;

        //determine number of running cargo colors
        if (red > 0)
        {
            numCargoColors++;
        }
        if (blue > 0)
        {
            numCargoColors++;
        }
        if (yellow > 0)
        {
            numCargoColors++;
        }

        //set color and position of pop up text based on number of running cargo colors
        if (numCargoColors == 0)
        {
            Destroy(popUp);
        }
        else if (numCargoColors == 1)
        {

            //set colors
            text1.GetComponent<TextMesh>().color = blankColor;
            text3.GetComponent<TextMesh>().color = blankColor;

            sprite1.GetComponent<SpriteRenderer>().color = blankColor;
            sprite3.GetComponent<SpriteRenderer>().color = blankColor;

            if (red > 0)
            {
                sprite2.GetComponent<SpriteRenderer>().color = Constants.GetCargoRed();
            }
            else if (blue > 0)
            {
                sprite2.GetComponent<SpriteRenderer>().color = Constants.GetCargoBlue();
            }
            else
            {
                sprite2.GetComponent<SpriteRenderer>().color = Constants.GetCargoYellow();
            }
        }
        else if (numCargoColors == 2)
        {

            //pick two lines
            int i = 0;

            //set line positions
            text1.transform.localPosition = new Vector3(text1.transform.localPosition.x, 0.2f, text1.transform.localPosition.z);
            text2.transform.localPosition = new Vector3(text2.transform.localPosition.x, -0.1f, text2.transform.localPosition.z);
            sprite1.transform.localPosition = new Vector3(sprite1.transform.localPosition.x, 0.2f, sprite1.transform.localPosition.z);
            sprite2.transform.localPosition = new Vector3(sprite2.transform.localPosition.x, -0.1f, sprite2.transform.localPosition.z);

            //set last line color to invisible
            text3.GetComponent<TextMesh>().color = blankColor;
            sprite3.GetComponent<SpriteRenderer>().color = blankColor;

            //set line colors to cargo colors
            if (red > 0)
            {
                sprite1.GetComponent<SpriteRenderer>().color = Constants.GetCargoRed();
                i++;
            }
            if (blue > 0)
            {
                if (i == 0)
                {
                    sprite1.GetComponent<SpriteRenderer>().color = Constants.GetCargoBlue();
                }
                else
                {
                    sprite2.GetComponent<SpriteRenderer>().color = Constants.GetCargoBlue();
                }
                i++;
            }
            if (yellow > 0)
            {
                sprite2.GetComponent<SpriteRenderer>().color = Constants.GetCargoYellow();
            }
        }

        // Stored so that SetDockPopUp can later tell which count each line displays.
        sprite1Color = sprite1.GetComponent<SpriteRenderer>().color;
        sprite2Color = sprite2.GetComponent<SpriteRenderer>().color;

        SetDockPopUp();
    }

    private void SetDockPopUp()
    {

        if (numCargoColors == 1)
        {
            if (sprite2Color == Constants.GetCargoRed())
            {
                text2.GetComponent<TextMesh>().text = red.ToString();
            }
            else if (sprite2Color == Constants.GetCargoBlue())
            {
                text2.GetComponent<TextMesh>().text = blue.ToString();
            }
            else
            {
                text2.GetComponent<TextMesh>().text = yellow.ToString();
            }
        }
        else if (numCargoColors == 2)
        {
            if (sprite1Color == Constants.GetCargoRed())
            {
                text1.GetComponent<TextMesh>().text = red.ToString();
            }
            if (sprite1Color == Constants.GetCargoBlue())
            {
                text1.GetComponent<TextMesh>().text = blue.ToString();
            }
            if (sprite2Color == Constants.GetCargoBlue())
            {
                text2.GetComponent<TextMesh>().text = blue.ToString();
            }
            if (sprite2Color == Constants.GetCargoYellow())
            {
                text2.GetComponent<TextMesh>().text = yellow.ToString();
            }
        }
        else if (numCargoColors == 3)
        {
            text1.GetComponent<TextMesh>().text = red.ToString();
            text2.GetComponent<TextMesh>().text = blue.ToString();
            text3.GetComponent<TextMesh>().text = yellow.ToString();
        }
    }

    /// <summary>
    /// Restores the Start-time counts and refreshes the text; WinCondition is not notified here,
    /// and the layout is not rebuilt.
    /// </summary>
    public void ResetDock()
    {
        red = startRed;
        blue = startBlue;
        yellow = startYellow;
        SetDockPopUp();
    }

}
