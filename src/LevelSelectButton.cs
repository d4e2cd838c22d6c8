/*
 * Holds whether a level button is unlocked and which scene index it opens; LevelSelectSetup sets
 * both.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {

    private bool clickable;
    private int level;

    public void SetClickableLevel(bool val, int val2) {
        clickable = val;
        level = val2;
    }

    void OnMouseOver() {

        // This fires on every frame the button is held, but SceneTransition.LoadScene ignores
        // repeat requests while a load is running.
        if(clickable && Input.GetMouseButton(0)) {
            SceneTransition transition = GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();
            transition.LoadScene(level);
        }
    }

}
