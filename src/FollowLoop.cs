/*
 * Moves this object around a closed loop of points, wrapping from the last point to index 0
 * without a jump, so it circles indefinitely. SetPositions supplies the points, the start index
 * and whether to spin; the speed stays at 0.4 units per second.
 */
using UnityEngine;

public class FollowLoop : MonoBehaviour
{

    private Vector3[] positions;
    private int counter;
    private float speed = 0.4f;
    private bool randomRotation;
    private Vector3 destination;

    bool startUpdate;

    // Update is called once per frame
    void Update()
    {

        if (startUpdate)
        {

            // The index advances only when the object sits exactly on the current point, which
            // MoveTowards gives on the step that reaches it. Each point therefore costs one frame
            // of standing still.
            if (transform.position.x == positions[counter].x)
            {
                if (transform.position.y == positions[counter].y)
                {
                    if (counter < positions.Length - 1)
                    {
                        counter++;
                    }
                    else
                    {
                        counter = 0;
                    }
                }
            }

            Vector3 differenceVector = positions[counter] - transform.position;
            if (randomRotation)
            {
                // Spinning uses a fixed 15 degrees per second; otherwise local up is eased toward
                // the next point by Slerp at rate 6.
                transform.Rotate(Vector3.forward * Time.deltaTime * 15.0f);
            }
            else
            {
                float angle = -Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg + 90;
                Quaternion angleAxis = Quaternion.AngleAxis(angle, Vector3.back);
                transform.rotation = Quaternion.Slerp(transform.rotation, angleAxis, Time.deltaTime * 6);
            }

            destination = new Vector3(positions[counter].x, positions[counter].y, 0);

            transform.position =
                Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);

        }

    }

    public void SetPositions(Vector3[] pos, int count, bool rot)
    {
        positions = pos;
        counter = count;
        randomRotation = rot;
        startUpdate = true;
    }
}
