/*
 * Sets up the level or world select screen from the saved LevelProgress value. Buttons past the
 * player's progress are greyed out and locked, and unlocked ones are given the scene index to
 * load. Back returns to scene 0 from the world menu and to scene 3 from a level menu.
 */
using UnityEngine;

public class LevelSelectSetup : MonoBehaviour {

    public GameObject[] buttons;
    public bool worldSelectMenu;
    public int islandGroup;
    private int size;
    private int levelSceneStart;
    private int levelProgress;
    private SceneTransition transition;

    public Sprite[] worldSelectSprites;
    
    void Start() {
        levelSceneStart = Constants.GetLevelSceneStart();
        size = buttons.Length;
        levelProgress = PlayerPrefs.GetInt("LevelProgress");

        transition = GameObject.FindGameObjectWithTag("SceneTransition").GetComponent<SceneTransition>();

        if(!worldSelectMenu) {
            // Each island group owns size consecutive levels. With 10 buttons and islandGroup 2,
            // the buttons cover levels 20 to 29, and with LevelProgress 23 only 20, 21 and 22 are
            // unlocked.
            int i = size * islandGroup;

            for(int n=0; n<size; n++) {
                
                if(i+n >= levelProgress) {
                    buttons[n].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0.3f, 0.3f, 0.3f, 1f);
                    buttons[n].GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f, 1f);

                    buttons[n].GetComponent<LevelSelectButton>().SetClickableLevel(false, i+n);
                
                } else {
                    buttons[n].GetComponent<LevelSelectButton>().SetClickableLevel(true, i+n+levelSceneStart);
                }
            }
        } else {
            // Worlds count ten levels each, and a world unlocks once progress passes its first
            // level. Its sprite shows how far into it the player is. With n 1, progress 14 picks
            // sprite 4 and progress 20 picks sprite 10. Progress 21 or more passes (n+1)*10 and
            // picks sprite 11.
            for(int n=0; n<size; n++) {
                if(levelProgress > n*10) {
                    buttons[n].GetComponent<LevelSelectButton>().SetClickableLevel(true, n+levelSceneStart-size);
                    
                    if(levelProgress > (n+1)*10) {
                        buttons[n].GetComponent<SpriteRenderer>().sprite = worldSelectSprites[11];
                    } else {
                        for(int j=1; j<11; j++) {
                            if(levelProgress == n*10+j) {
                                buttons[n].GetComponent<SpriteRenderer>().sprite = worldSelectSprites[j];
                            }
                        }
                    }
                    
                } else {
                    buttons[n].GetComponent<LevelSelectButton>().SetClickableLevel(false, n+levelSceneStart-2);
                }
            }
        }
    }

    public void Back() {
        if(worldSelectMenu) {
            transition.LoadScene(0);
        } else {
            transition.LoadScene(3);
        }
    }

}
