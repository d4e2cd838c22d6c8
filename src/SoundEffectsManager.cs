/*
 * Keeps one copy across scenes. After every scene load it configures the scene's EventSystem, and
 * it mutes all SoundEffect-tagged sources when effects are off in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SoundEffectsManager : MonoBehaviour {

	void Awake() {
        GameObject[] temp = GameObject.FindGameObjectsWithTag("SoundEffectsManager");
        if(temp.Length > 1) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Subscribing here and removing in OnDisable keeps the handler from firing on a disabled or
    /// destroyed copy.
    /// </summary>
    void OnEnable () {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable () {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading (Scene scene, LoadSceneMode mode) {
        // Expects an object named EventSystem with both components in every loaded scene. The 45
        // pixel drag threshold keeps small finger movements from counting as drags.
        GameObject.Find("EventSystem").GetComponent<StandaloneInputModule>().forceModuleActive = true;
        GameObject.Find("EventSystem").GetComponent<EventSystem>().pixelDragThreshold = 45;

        if(PlayerPrefs.GetInt("SoundEffects") == 0) {
            GameObject[] temp = GameObject.FindGameObjectsWithTag("SoundEffect");
            if(temp.Length > 0) {
                foreach(GameObject obj in temp) {
                    obj.GetComponent<AudioSource>().volume = 0;
                }
            }
        }
    }

}
