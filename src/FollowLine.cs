/*
 * Moves this object along a given array of points at a set speed, either spinning at a fixed rate
 * or turning smoothly to face its next point. Nothing happens until SetPositions supplies the
 * points, the start index, the rotation rate, the speed and the loop flag. On reaching the final
 * point, the object jumps back to point 0 and heads for index 1. Unless looping is set, its trail
 * is cleared so the jump leaves no streak.
 */
using UnityEngine;

public class FollowLine : MonoBehaviour
{

    private Vector3[] positions;
    private int counter;
    private float speed = 0.4f;
    private float randomRotation;
    private bool looping;
    private Vector3 destination;

    bool startUpdate;
    bool reset;

    // Update is called once per frame
    void Update()
    {
        if (startUpdate)
        {

            // Exact equality can occur because MoveTowards lands exactly on the target on the step
            // that reaches it.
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
                        counter = 1;
                        transform.position = new Vector3(positions[0].x, positions[0].y, 0);
                        if (!looping)
                        {
                            gameObject.GetComponent<TrailRenderer>().Clear();
                        }
                        reset = true;
                    }
                }
            }

            Vector3 differenceVector = positions[counter] - transform.position;

            if (randomRotation != 0)
            {
                transform.Rotate(Vector3.forward * Time.deltaTime * randomRotation);
            }
            else
            {
                // Atan2 gives the heading measured from +x; negating it, adding 90 and rotating
                // about Vector3.back turns the local up axis to point along the direction of
                // travel, eased by Slerp.
                float angle = -Mathf.Atan2(differenceVector.y, differenceVector.x) * Mathf.Rad2Deg + 90;
                Quaternion angleAxis = Quaternion.AngleAxis(angle, Vector3.back);
                transform.rotation = Quaternion.Slerp(transform.rotation, angleAxis, Time.deltaTime * 6);
            }

            destination = new Vector3(positions[counter].x, positions[counter].y, 0);
            // After a jump, movement is skipped for that frame, so the object shows at point 0 for
            // one frame.
            if (!reset)
            {
                // If this frame's step would reach the target, the target advances first, so the
                // object does not pause on a point.
                if (Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime) == destination
                    && counter < positions.Length - 1)
                {
                    counter++;
                    destination = new Vector3(positions[counter].x, positions[counter].y, 0);
                }

                transform.position =
                    Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
            }
            else
            {
                reset = false;
            }
        }
    }

    public void SetPositions(Vector3[] pos, int count, float rot, float s, bool loop)
    {
        positions = pos;
        counter = count;
        randomRotation = rot;
        speed = s;
        looping = loop;
        startUpdate = true;
    }
}
