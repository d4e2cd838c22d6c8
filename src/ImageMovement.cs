/*
 * Makes an object drift back and forth along its local x and y axes by fixed steps per physics
 * tick, with each axis running on its own counter.
 */
using UnityEngine;

public class ImageMovement : MonoBehaviour
{

    Transform thisTransform;

    /// <summary>
    /// Distances per FixedUpdate tick in local units, so the rate follows the physics timestep
    /// rather than the frame rate.
    /// </summary>
    public float verticalSpeed;
    public int verticalTime;
    public float horizontalSpeed;
    public int horizontalTime;

    int verticalCounter;
    int horizontalCounter;

    bool verticalFlip;
    bool horizontalFlip;

    // Start is called before the first frame update
    void Start()
    {
        thisTransform = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {

        // Each axis counts ticks and reverses once its count exceeds its time, so every leg lasts
        // time + 1 ticks. Example: verticalTime 3 and verticalSpeed 0.01 move the object down 0.04
        // over 4 ticks, then up 0.04 back to the start. The first legs go down and left, so the
        // object swings between its start and an offset below and left of it.
        verticalCounter++;

        if (verticalFlip)
        {
            thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y + verticalSpeed, thisTransform.localPosition.z);
            if (verticalCounter > verticalTime)
            {
                verticalCounter = 0;
                verticalFlip = !verticalFlip;
            }
        }
        else
        {
            thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y - verticalSpeed, thisTransform.localPosition.z);
            if (verticalCounter > verticalTime)
            {
                verticalCounter = 0;
                verticalFlip = !verticalFlip;
            }
        }

        horizontalCounter++;

        if (horizontalFlip)
        {
            thisTransform.localPosition = new Vector3(thisTransform.localPosition.x + horizontalSpeed, thisTransform.localPosition.y, thisTransform.localPosition.z);
            if (horizontalCounter > horizontalTime)
            {
                horizontalCounter = 0;
                horizontalFlip = !horizontalFlip;
            }
        }
        else
        {
            thisTransform.localPosition = new Vector3(thisTransform.localPosition.x - horizontalSpeed, thisTransform.localPosition.y, thisTransform.localPosition.z);
            if (horizontalCounter > horizontalTime)
            {
                horizontalCounter = 0;
                horizontalFlip = !horizontalFlip;
            }
        }
    }
}
