/*
 * Hides the loading canvas, then spins this icon in steps. After a 0.3 second delay it turns -36
 * degrees about z every 0.2 seconds, so ten steps make a full turn.
 */
using UnityEngine;

public class LoadingCircle : MonoBehaviour {

    public GameObject loadingCanvas;
    private RectTransform rectComponent;
    private float endTime;
    private int rotation = -36;

    void Start() {
        loadingCanvas.SetActive(false);
        rectComponent = GetComponent<RectTransform>();
        endTime = Time.time + 0.3f;
    }

    void Update() {
        if(Time.time > endTime) {
            endTime = Time.time + 0.2f;
            rectComponent.Rotate(0f, 0f, rotation);
        }
    }
}
