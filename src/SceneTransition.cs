/*
 * Loads scenes and shows a loading animation, and it persists across scenes. LoadScene accepts one
 * request at a time and starts an asynchronous load. Until the load finishes, three icons pulse by
 * stepping their alpha each frame. Afterwards their staggered starting alphas are restored, they
 * are hidden and requests are accepted again. The object is kept across scene loads so the
 * coroutine keeps running while the old scene is replaced.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;


public class SceneTransition : MonoBehaviour {
    
    private Vector3 show1;
    private Vector3 show2;
    private Vector3 hide1;
    private Vector3 hide2;
    private float transitionSpeed = 0.1f;
    private int sceneNumber;
    private bool transitionComplete;
    private bool notClicked = true;

    public GameObject icon1;
    public GameObject icon2;
    public GameObject icon3;
    private SpriteRenderer sprite1;
    private SpriteRenderer sprite2;
    private SpriteRenderer sprite3;
    private Color clear;

    void Awake() {
        // Counts AdManager-tagged objects; if there is more than one, this copy is destroyed.
        GameObject[] adManager = GameObject.FindGameObjectsWithTag("AdManager");
        if(adManager.Length > 1) {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        show1 = new Vector3(-2.5f, 2.17f, -8.9f);
        show2 = new Vector3(2.5f, -2.17f, -8.8f);
        hide1 = new Vector3(-10, 6.5f, -8.9f);
        hide2 = new Vector3(10, -6.5f, -8.8f);

        sprite1 = icon1.GetComponent<SpriteRenderer>();
        sprite2 = icon2.GetComponent<SpriteRenderer>();
        sprite3 = icon3.GetComponent<SpriteRenderer>();

        clear = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// Requests made while a load is running are dropped, because notClicked turns true again only
    /// at the end of ShowAnimation.
    /// </summary>
    public void LoadScene(int n) {
        if (notClicked) {
            notClicked = false;
            sceneNumber = n;
            transitionComplete = false;
            StartCoroutine("ShowAnimation");
        }
    }

    IEnumerator ShowAnimation() {

        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneNumber);
        
        icon1.SetActive(true);
        icon2.SetActive(true);
        icon3.SetActive(true);

        while(!asyncLoad.isDone) {
            // Each frame adds 0.025 alpha and wraps to clear once alpha reaches 1, so one pulse
            // lasts about 40 frames.
            if(sprite1.color.a >= 1) {
                sprite1.color = clear;
            } else {
                sprite1.color = new Color(1, 1, 1, sprite1.color.a + 0.025f);
            }
            if(sprite2.color.a >= 1) {
                sprite2.color = clear;
            } else {
                sprite2.color = new Color(1, 1, 1, sprite2.color.a + 0.025f);
            }
            if(sprite3.color.a >= 1) {
                sprite3.color = clear;
            } else {
                sprite3.color = new Color(1, 1, 1, sprite3.color.a + 0.025f);
            }
            yield return null;
        }

        // The staggered alphas 0, 0.35 and 0.7 keep the icons out of phase for the next load.
        sprite1.color = clear;
        sprite2.color = new Color(1, 1, 1, 0.35f);
        sprite3.color = new Color(1, 1, 1, 0.7f);

        icon1.SetActive(false);
        icon2.SetActive(false);
        icon3.SetActive(false);
        notClicked = true; 
    }

}
