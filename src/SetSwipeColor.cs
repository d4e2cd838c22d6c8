/*
 * Gives the second and third SwipeTrail-tagged objects, in the order FindGameObjectsWithTag
 * returns them, their own LineRenderer end colors. The first one and any after the third keep
 * theirs.
 */
using UnityEngine;

public class SetSwipeColor : MonoBehaviour {
    void Start() {
        GameObject[] temp = GameObject.FindGameObjectsWithTag("SwipeTrail");
        int n = 0;

        foreach(GameObject obj in temp) {
            if(n == 1) {
                var lr = obj.GetComponent<SwipeTrail2D>().GetComponent<LineRenderer>();
                lr.endColor = new Color32(142, 242, 197, 255);
            } else if(n == 2) {
                var lr = obj.GetComponent<SwipeTrail2D>().GetComponent<LineRenderer>();
                lr.endColor = new Color32(242, 239, 142, 255);
            }

            n += 1;
        }
    }
}
