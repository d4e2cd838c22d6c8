/*
 * Grows the object from zero scale at one unit per second until its size reaches 0.7, then leaves
 * it there. The final size can overshoot 0.7 by one frame's worth.
 */
using UnityEngine;

public class RedX : MonoBehaviour {

    private bool growing;
    private float startTime;
    private float size;

    void Start() {
        growing = true;
        startTime = Time.time;
    }

    void Update() {
        if(growing) {
            size = Time.time - startTime;
            transform.localScale = new Vector3(size, size, 1);

            if(size >= 0.7) {
                growing = false;
            }
        }
    }
}
