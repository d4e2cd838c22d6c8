/*
 * Turns the object's LineRenderer points into a smoothed closed loop and places numFollowers
 * copies of the follower prefab evenly along it. Each copy gets a FollowLoop with the loop's
 * points and the index it should head to next. The line is then made fully transparent so only the
 * followers show.
 */
using UnityEngine;

public class ObstacleLoop : MonoBehaviour {

    public int numFollowers;
    public GameObject follower;
    public bool followerRotation;
    private LineRenderer line;
    private Vector3[] positions;
    private Vector3 startPoint;
    private int extraPoints = 10;
    private float lineLength;

    void Start() {
        line = gameObject.GetComponent<LineRenderer>();
        startPoint = line.GetPosition(0);
        
        positions = new Vector3[line.positionCount];
        line.GetPositions(positions);
        // The count grows by extraPoints to hold the smoothed points. Appending the first point
        // afterwards closes the loop.
        line.positionCount *= extraPoints;
        line.SetPositions(iTween.ConvertToCurvyPath(positions, extraPoints));
        
        line.positionCount++;
        line.SetPosition(line.positionCount-1, startPoint);

        positions = new Vector3[line.positionCount];
        line.GetPositions(positions);

        lineLength = iTween.PathLength(positions);
        print(lineLength);


        // Followers sit at evenly spaced fractions of the path: with 4 followers they go at 0,
        // 0.25, 0.5 and 0.75.
        float space = 1f / numFollowers;

        for(int n = 0; n < numFollowers; n++) {
            GameObject track = Instantiate (follower, transform.position, transform.rotation);
            iTween.PutOnPath(track, positions, n*space);
            int pos = 0;

            for(int i=0; i<positions.Length; i++) {
                if(track.transform.position == positions[i]) {
                    pos = i;
                }
            }
            // When no point matches exactly, the follower lies between points, so it targets the
            // point after the nearest one, wrapping to 0 past the end. The first follower is
            // skipped because it starts on point 0.
            if(pos == 0 && n != 0) {
                float distance = 1000f;
                for(int i=0; i<positions.Length; i++) {
                    if(Vector3.Distance(track.transform.position, positions[i]) < distance) {
                        distance = Vector3.Distance(track.transform.position, positions[i]);
                        pos = i;
                    }
                }
                pos += 1;
                
                if(pos >= positions.Length) {
                    pos = 0;
                }
            }

            track.AddComponent(typeof(FollowLoop));
            track.GetComponent<FollowLoop>().SetPositions(positions, pos, followerRotation);

            line.startColor = new Color(0,0,0,0);
            line.endColor = new Color(0,0,0,0);
        }
    }
}
