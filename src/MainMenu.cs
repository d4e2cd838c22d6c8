/*
 * Main menu handlers. Awake writes default PlayerPrefs before other scripts read them, Start
 * applies the saved music setting, and the buttons load scenes through the shared SceneTransition.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

    private SceneTransition transition;
    public Button startButton;

    void Awake() {
        InitPlayerPrefs();
    }

    void Start() {
        // The stored music value is halved, so the default 1 plays at volume 0.5 and 0 mutes.
        GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>().volume = PlayerPrefs.GetInt("BackgroundMusic") / 2f;
        transition = GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();
    }

    /// <summary>
    /// Only missing keys are written, so saved progress and settings survive; each defaults to 1.
    /// </summary>
    public void InitPlayerPrefs() {
        if (!PlayerPrefs.HasKey("CurrentLevel")) {
            PlayerPrefs.SetInt("CurrentLevel", 1);
        }
        if(!PlayerPrefs.HasKey("LevelProgress")) {
            PlayerPrefs.SetInt("LevelProgress", 1);
        }
        if(!PlayerPrefs.HasKey("BackgroundMusic")) {
            PlayerPrefs.SetInt("BackgroundMusic", 1);
        }
        if(!PlayerPrefs.HasKey("SoundEffects")) {
            PlayerPrefs.SetInt("SoundEffects", 1);
        }
    }

    public void Play() {
        transition.LoadScene(3);
    }

    public void Settings() {
        transition.LoadScene(1);
    }

    public void About() {
        transition.LoadScene(2);
    }
        
}
