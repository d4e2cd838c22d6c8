/*
 * Clears a drawn swipe path on a double tap. A first click opens a half-second window; a second
 * click inside it stops play through InGameButtons.Go if play is running, then calls
 * path.ResetPath.
 */
using UnityEngine;

public class ResetPath : MonoBehaviour {

    public SwipeTrail2D path;
    private float doubleTapTime;
    private InGameButtons UIButtons;

    void Start() {
        doubleTapTime = Time.time;
        UIButtons = GameObject.FindGameObjectWithTag("UIScript").GetComponent<InGameButtons>();
    }

    void OnMouseOver() {
        if(Input.GetMouseButtonDown(0)) {
            // The window is not closed after a double tap, so further clicks inside it reset the
            // path again.
            if(Time.time > doubleTapTime) {
                doubleTapTime = Time.time + 0.5f;
            } else {
                if(UIButtons.GetPlay()) {
                    UIButtons.Go();
                }
                path.ResetPath();
            }
        }
    }
}
