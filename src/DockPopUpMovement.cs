using UnityEngine;

public class DockPopUpMovement : MonoBehaviour
{

    Rigidbody2D body;

    float verticalSpeed = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        // The first call at time 0 flips the speed to -0.1, so the pop-up starts moving down and
        // reverses every 2 seconds.
        InvokeRepeating("SetSpeed", 0, 2);
        body = gameObject.GetComponent<Rigidbody2D>();
    }

    void SetSpeed()
    {
        verticalSpeed = -verticalSpeed;
        body.velocity = new Vector2(0, verticalSpeed);
    }

}
