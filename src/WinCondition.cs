/*
 * Declares the level won when every dock tagged Dock at Start has last reported done. It then
 * raises the saved level progress and shows the win canvas, once per Reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinCondition : MonoBehaviour
{

    public GameObject winCanvas;

    int numDocks;
    Dictionary<int, bool> docks = new Dictionary<int, bool>();
    bool won;

    // Start is called before the first frame update
    void Start()
    {
        numDocks = GameObject.FindGameObjectsWithTag("Dock").Length;
    }

    public void RelayDocks(bool done, int dockId)
    {
        // Each dock's latest report replaces its earlier one, so a dock is counted once.
        docks[dockId] = done;

        int doneDocks = 0;
        foreach (bool d in docks.Values)
        {
            if (d)
            {
                doneDocks++;
            }
        }

        if (doneDocks == numDocks && !won)
        {
            won = true;
            // Levels are numbered from 1 at the first level scene. Finishing level 3 stores
            // progress 4, and this code only ever raises the stored value.
            int level = SceneManager.GetActiveScene().buildIndex - Constants.GetLevelSceneStart() + 1;
            if (PlayerPrefs.GetInt("LevelProgress") < level + 1)
            {
                PlayerPrefs.SetInt("LevelProgress", level + 1);
            }
            winCanvas.SetActive(true);
        }
    }

    // The red X marks of crashes are kept as this object's children.
    public void Reset(bool win, bool dockStates, bool crashes)
    {
        if (win)
        {
            won = false;
            winCanvas.SetActive(false);
        }
        if (dockStates)
        {
            docks.Clear();
        }
        if (crashes)
        {
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
        }
    }

}
