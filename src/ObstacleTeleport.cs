/*
 * Smooths the LineRenderer's points into an open path ending at the original last point. By
 * default it attaches a FollowLine to each existing child so the child moves along the path at
 * speed. In editor mode it instead spawns evenly spaced copies of spawnPrefab as children to help
 * place them. Either way the line is then made transparent.
 */
using UnityEngine;

public class ObstacleTeleport : MonoBehaviour {

    private int numFollowers;
    private GameObject[] followers;
    public float followerRotation;
    public bool looping;
    private LineRenderer line;
    private Vector3[] positions;
    private Vector3 startPoint;
    private Vector3 endPoint;

    [Header("This determines the smoothness of the line renderer")]
    public int extraPoints;
    [Header("0.4 is a good test speed")]
    public float speed;

    [Header("Use this in the editor to spawn some boats")]
    public bool editor;
    public int spawns;
    public GameObject spawnPrefab;

    void Start() {
        line = gameObject.GetComponent<LineRenderer>();
        startPoint = line.GetPosition(0);
        endPoint = line.GetPosition(line.positionCount - 1);
        
        positions = new Vector3[line.positionCount];
        line.GetPositions(positions);
        line.positionCount *= extraPoints;
        line.SetPositions(iTween.ConvertToCurvyPath(positions, extraPoints));
        
        line.positionCount++;
        line.SetPosition(line.positionCount-1, endPoint);

        // A zero or negative speed falls back to 0.4.
        if(speed <= 0) {
            speed = 0.4f;
        }

        positions = new Vector3[line.positionCount];

        line.GetPositions(positions);

        if(!editor) {
            // Each child targets the point after its nearest one, except at the last point, where
            // there is no next point. With 50 points, nearest 10 gives 11, and nearest 49 stays
            // 49.
            foreach(Transform child in gameObject.transform) {
                int position = 0;
                float distance = 1000f;
                for(int i=0; i<positions.Length; i++) {
                    if(Vector3.Distance(child.position, positions[i]) < distance) {
                        distance = Vector3.Distance(child.transform.position, positions[i]);
                        position = i;
                    }
                }
                if(position < (line.positionCount-1)) {
                    position += 1;
                }

                child.gameObject.AddComponent(typeof(FollowLine));
                child.GetComponent<FollowLine>().SetPositions(positions, position, followerRotation, speed, looping);
            }
        } else {

                // Spawns go at fractions i/spawns, so 4 spawns sit at 0, 0.25, 0.5 and 0.75. These
                // children get no FollowLine here.
                for(int i=0; i<spawns; i++) {
                    GameObject temp = Instantiate(spawnPrefab, transform.position, transform.rotation, gameObject.transform);
                    float number = i * 1f / spawns;
                    iTween.PutOnPath(temp, positions, number);
                }

        }

        line.startColor = new Color(0,0,0,0);
        line.endColor = new Color(0,0,0,0);
    }
}
