/*
 * Runs the pause menu. Start hides the menu and caches every Boat-tagged FollowPath2D and the
 * WinCondition. Resume shows the game UI again and restores time. Reset puts boats, their paths,
 * the play button and the win condition back to start before resuming, and Home leaves for scene
 * 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {

    public GameObject pauseCanvas;
    public GameObject UICanvas;
    public InGameButtons UIScript;
    private FollowPath2D[] boats;
    private int numBoats;
    private WinCondition winCond;
    private SceneTransition transition;

    void Start() {
        pauseCanvas.SetActive(false);
        GameObject[] temp = GameObject.FindGameObjectsWithTag("Boat");
        numBoats = temp.Length;
        Debug.Log("Numboats: " + numBoats);

        boats = new FollowPath2D[numBoats];
        int n = 0;
        foreach(GameObject obj in temp) {
            boats[n] = obj.GetComponent<FollowPath2D>();
            n += 1;
        }

        winCond = GameObject.FindGameObjectWithTag("WinCondition").GetComponent<WinCondition>();
        transition = GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();
    }

    public void Resume() {
        UICanvas.SetActive(true);
        pauseCanvas.SetActive(false);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Unlike InGameButtons.Go, this also clears each boat's path and passes true for every win
    /// condition flag. Resume runs last so the time scale returns to 1.
    /// </summary>
    public void Reset() {
        for(int n = 0; n < numBoats; n++) {
            boats[n].Reset();
            boats[n].ResetPath();
        }

        UIScript.ResetPlayButton();
        winCond.Reset(true, true, true);
        Resume();
    }

    public void Home() {
        // Time scale is global and carries over the scene load, so it is restored here. Otherwise
        // the next scene would start frozen after Settings set it to 0.
        Time.timeScale = 1f;
        transition.LoadScene(0);
    }
}
