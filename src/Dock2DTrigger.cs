/*
 * When a collider tagged BoatTrigger enters, this passes the object's Start-time position to
 * SetDocked on the FollowPath2D of that collider's parent.
 */
using UnityEngine;

public class Dock2DTrigger : MonoBehaviour
{

    Vector3 position;

    private void Start()
    {
        position = gameObject.transform.position;
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "BoatTrigger")
        {
            col.gameObject.transform.parent.GetComponent<FollowPath2D>().SetDocked(position);
        }
    }

}
