/*
 * Picks the water and land material set for the level by build index. The chosen pair receives
 * this scene's island mask and land texture, then is assigned to the two meshes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSetup : MonoBehaviour {

    public MeshRenderer waterMesh;
    public MeshRenderer landMesh;
    public Texture water;
    public Texture land;
    public Material waterMaterial1;
    public Material landMaterial1;
    public Material waterMaterial2;
    public Material landMaterial2;
    public Material waterMaterial3;
    public Material landMaterial3;
    private float waveWind = 0.1f;

    // Use this for initialization
    void Start () {
        int sceneNumber = SceneManager.GetActiveScene().buildIndex;
        
        // Indexes below 17 use set 1, 17 to 26 use set 2 and 27 to 36 use set 3. Indexes 37 and
        // above match none and keep the meshes' current materials.
        if(sceneNumber < 17) {
            waterMaterial1.SetTexture("_IslandMask", water);
            landMaterial1.mainTexture = land;
            waterMesh.material = waterMaterial1;
            landMesh.material = landMaterial1;
        } else if(sceneNumber < 27) {
            waterMaterial2.SetTexture("_IslandMask", water);
            landMaterial2.mainTexture = land;
            waterMesh.material = waterMaterial2;
            landMesh.material = landMaterial2;
        } else if(sceneNumber < 37) {
            waterMaterial3.SetTexture("_IslandMask", water);
            landMaterial3.mainTexture = land;
            waterMesh.material = waterMaterial3;
            landMesh.material = landMaterial3;
        }
	}

 
}
