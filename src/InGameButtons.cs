/*
 * Drives the in-level play/pause button and the settings button. Start caches every Boat-tagged
 * FollowPath2D, every Dock-tagged Dock2D and the WinCondition once. Go then switches between
 * running the boats and resetting the boats, docks and win condition. ResetPlayButton lets Pause
 * set the button back to its play state. Settings freezes time and swaps to the pause canvas,
 * which Pause.Resume later undoes.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameButtons : MonoBehaviour {
    private FollowPath2D[] boats;
    private int numBoats;
    private Dock2D[] docks;
    private int numDocks;

    public GameObject startButton;
    public Sprite playImage;
    public Sprite pauseImage;
    private bool play;

    public GameObject thisCanvas;
    public GameObject pauseCanvas;

    private WinCondition winCondition;
    private SceneTransition transition;


    void Start() {
        GameObject[] boatTemp = GameObject.FindGameObjectsWithTag("Boat");
        numBoats = boatTemp.Length;
        boats = new FollowPath2D[numBoats];

        int n = 0;
        foreach(GameObject obj in boatTemp) {
            boats[n] = obj.GetComponent<FollowPath2D>();
            n += 1;
        }

        GameObject[] dockTemp = GameObject.FindGameObjectsWithTag("Dock");
        numDocks = dockTemp.Length;
        docks = new Dock2D[numDocks];

        n = 0;
        foreach(GameObject obj in dockTemp) {
            docks[n] = obj.GetComponent<Dock2D>();
            n += 1;
        }

        winCondition = GameObject.FindGameObjectWithTag("WinCondition").GetComponent<WinCondition>();
    }

    /// <summary>
    /// Each call flips play. True means the boats were just started and the button now shows the
    /// pause sprite. Time scale is set back to 1 in both branches, so a click also undoes any
    /// freeze left by Settings.
    /// </summary>
    public void Go() {
        play = !play;

        if (play) {
            startButton.GetComponent<Image>().sprite = pauseImage;
            for (int n=0; n<numBoats; n++) {
                boats[n].Go();
            }
        } else {
            startButton.GetComponent<Image>().sprite = playImage;
            for (int n=0; n<numBoats; n++) {
                boats[n].Reset();
            }
            for (int n=0; n<numDocks; n++) {
                docks[n].ResetDock();
            }
            winCondition.Reset(false, true, false);
        }

        Time.timeScale = 1f;
    }

    public bool GetPlay() {
        return play;
    }

    /// <summary>
    /// Only the icon and the flag are turned back here. The boats are reset by the caller, as
    /// Pause.Reset does before calling this. Docks are reset whether or not play was on.
    /// </summary>
    public void ResetPlayButton() {
        if(play) {
            startButton.GetComponent<Image>().sprite = playImage;
            play = !play;
        }
        for (int n=0; n<numDocks; n++) {
            docks[n].ResetDock();
        }
    }

    public void Settings() {
        Time.timeScale = 0f;
        pauseCanvas.SetActive(true);
        thisCanvas.SetActive(false);
    }


}
