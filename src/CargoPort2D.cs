/*
 * Marks a cargo pickup point and hands its position to swipe trails. Awake caches the world
 * position, and Start collects the SwipeTrail2D from every object tagged SwipeTrail. When the
 * cursor enters the collider, each trail is told the mouse is inside. A trail that answers true
 * while the left button is held is given this position as cargo. Leaving the collider clears the
 * flag on all trails.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CargoPort2D : MonoBehaviour
{

    Vector3 cargoPortPosition;
    SwipeTrail2D[] trails;
    int numTrails;

    [Header("Cargo color: Only pick one")]
    public bool red;
    public bool blue;
    public bool yellow;

    public Vector3 GetPosition()
    {
        return cargoPortPosition;
    }

    /// <summary>
    /// Yellow is checked before blue, so if several flags are ticked, yellow wins over blue and
    /// blue over red; with no flag ticked the result is 1, the same as red.
    /// </summary>
    public int GetColor()
    {
        if (yellow)
        {
            return 3;
        }
        else if (blue)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    private void Awake()
    {
        cargoPortPosition = transform.position;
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
    }

    private void OnMouseEnter()
    {
        for (int i = 0; i < numTrails; i++)
        {
            bool b = trails[i].SetMouseInCargo(true);
            if (b && Input.GetMouseButton(0))
            {
                trails[i].SetupCargo(cargoPortPosition);
            }
        }
    }

    private void OnMouseExit()
    {
        for (int i = 0; i < numTrails; i++)
        {
            trails[i].SetMouseInCargo(false);
        }
    }

}
