/*
 * Runs the settings screen. Start sets both sliders from saved PlayerPrefs. The toggle handlers
 * apply a changed slider value to the music or button sound volume and save it. MainMenu goes back
 * to scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

    public Slider musicSlider;
    public Slider effectsSlider;
    private AudioSource music;
    public AudioSource buttonSound;
    private SceneTransition transition;

    // Use this for initialization
    void Start () {
        musicSlider.value = PlayerPrefs.GetInt("BackgroundMusic");
        effectsSlider.value = PlayerPrefs.GetInt("SoundEffects");

        music = GameObject.FindGameObjectWithTag("Music").GetComponent<AudioSource>();

        transition = GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();
    }

    public void MusicToggle() {
            
        // Runs only when the slider differs from the stored value. The slider value becomes the
        // volume directly, while the stored int is truncated, so 0.6 would save as 0. MainMenu
        // later applies half of the stored value.
        if(musicSlider.value != PlayerPrefs.GetInt("BackgroundMusic")) {
            music.volume = musicSlider.value;
            PlayerPrefs.SetInt("BackgroundMusic", (int) musicSlider.value);
        }

    }

    public void SoundEffectsToggle() {
            
        if(effectsSlider.value != PlayerPrefs.GetInt("SoundEffects")) {
            buttonSound.volume = effectsSlider.value;
            PlayerPrefs.SetInt("SoundEffects", (int) effectsSlider.value);
        }

    }

    public void MainMenu() {
        transition.LoadScene(0);
    }
}
