/*
 * Moves a boat along the points of its SwipeTrail2D and settles the cargo it carried. Go takes the
 * trail's finished positions, and Update moves the boat toward one point at a time, turning it to
 * face that point, until the last point is reached. SetCargo counts one crate for the port nearest
 * a position, and SetDocked hands the counts to the nearest dock and stops the boat. Touching an
 * Obstacle or Boat stops the boat and puts a red X under the WinCondition found in Start; Reset
 * restores the start pose and clears the counts.
 */
using UnityEngine;

public class FollowPath2D : MonoBehaviour
{

    public SwipeTrail2D trail;
    public GameObject redX;
    public float speed = 2f;

    private Vector3[] positions;
    private int counter;
    private bool sailing;
    private bool crashed;
    private Vector3 startPosition;
    private Quaternion startRotation;

    /// <summary>
    /// Crates taken on since the last docking, counted by colour.
    /// </summary>
    private int red;
    private int blue;
    private int yellow;

    WinCondition winCondition;

    // Start is called before the first frame update
    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
        winCondition = GameObject.FindGameObjectWithTag("WinCondition").GetComponent<WinCondition>();
    }

    // Update is called once per frame
    void Update()
    {
        if (sailing)
        {
            Vector3 destination = new Vector3(positions[counter].x, positions[counter].y, 0);
            Vector3 differenceVector = destination - transform.position;

            if (differenceVector != Vector3.zero)
            {
                // The heading is measured from +y and turned about -z. Moving right, (1, 0), gives
                // -0 + 90 = 90 degrees, a quarter turn clockwise.
                float angle = -Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg + 90;
                Quaternion angleAxis = Quaternion.AngleAxis(angle, Vector3.back);
                // Eases part of the turn each frame: 0.02 s × 6 = 0.12 of the way.
                transform.rotation = Quaternion.Slerp(transform.rotation, angleAxis, Time.deltaTime * 6);
            }

            transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);

            // Exact equality holds because MoveTowards lands on the point once it is within one
            // step.
            if (transform.position == destination)
            {
                if (counter < positions.Length - 1)
                {
                    counter++;
                }
                else
                {
                    sailing = false;
                }
            }
        }
    }

    public void Go()
    {
        positions = trail.GetPositionsArray();
        counter = 0;
        // A trail with no finished path gives null or an empty array, and the boat stays put.
        sailing = positions != null && positions.Length > 0;
    }

    public void Reset()
    {
        sailing = false;
        crashed = false;
        transform.position = startPosition;
        transform.rotation = startRotation;
        red = 0;
        blue = 0;
        yellow = 0;
    }

    public void ResetPath()
    {
        trail.ResetPath();
    }

    public void SetCargo(Vector3 position)
    {
        CargoPort2D nearest = null;
        foreach (CargoPort2D port in FindObjectsOfType<CargoPort2D>())
        {
            if (nearest == null || Vector3.Distance(port.GetPosition(), position) < Vector3.Distance(nearest.GetPosition(), position))
            {
                nearest = port;
            }
        }

        // Colour 1 counts as red, 2 as blue, and any other value as yellow.
        int color = nearest.GetColor();
        if (color == 1)
        {
            red++;
        }
        else if (color == 2)
        {
            blue++;
        }
        else
        {
            yellow++;
        }
    }

    public void SetDocked(Vector3 position)
    {
        Dock2D nearest = null;
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("Dock"))
        {
            Dock2D dock = obj.GetComponent<Dock2D>();
            if (nearest == null || Vector3.Distance(dock.GetPosition(), position) < Vector3.Distance(nearest.GetPosition(), position))
            {
                nearest = dock;
            }
        }

        nearest.LowerCargoRequirements(red, blue, yellow);
        nearest.PlayDockSound();
        red = 0;
        blue = 0;
        yellow = 0;
        sailing = false;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // The crashed flag allows one red X per crash until Reset.
        if ((col.gameObject.tag == "Obstacle" || col.gameObject.tag == "Boat") && !crashed)
        {
            sailing = false;
            crashed = true;
            Instantiate(redX, transform.position, Quaternion.identity, winCondition.transform);
        }
    }

}
