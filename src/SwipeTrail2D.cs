/*
 * Records the path a player drags out from the pen. A press over the pen starts a swipe; while the
 * button stays down, the pen follows the mouse and leaves a point whenever it is more than 0.6
 * units from the last one, up to 200 points. Releasing the button, or calling SetupDock, smooths
 * the points into four times as many for GetPositionsArray. Ports and docks add their own points,
 * pause drawing through SetMouseInCargo and SetMouseInDock, and learn from the return value
 * whether a swipe is under way.
 */
using UnityEngine;

public class SwipeTrail2D : MonoBehaviour
{
    public LineRenderer lineRenderer;

    bool swiping;
    bool mouseInCargo;
    bool mouseInDock;
    bool docked;
    float zPos;
    Vector3 startPosition;
    Vector3[] positions;

    Vector3[] basicPath;
    private const int maxPath = 200;
    int pathCount;

    // Start is called before the first frame update
    void Start()
    {
        zPos = 0.1f;
        startPosition = transform.position;
        basicPath = new Vector3[maxPath];
        pathCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (swiping && Input.GetMouseButton(0))
        {
            // All three points have z = 0.1, so the mouse ray is cut against the plane z = 0.1.
            Plane plane = new Plane(new Vector3(0, 1, zPos), new Vector3(1, 0, zPos), new Vector3(1, 1, zPos));
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                transform.position = ray.GetPoint(distance);
            }
            if (lineRenderer.positionCount == 0)
            {
                AddPoint(transform.position);
            }
            // Stored points carry z = 0.1, so the pen's position is compared using the same z.
            if (!mouseInCargo && !mouseInDock && Vector3.Distance(lineRenderer.GetPosition(lineRenderer.positionCount - 1),
                new Vector3(transform.position.x, transform.position.y, zPos)) > 0.6f)
            {
                AddPoint(transform.position);
            }
        }

        if (swiping && !Input.GetMouseButton(0))
        {
            SmoothPath();
        }
    }

    void AddPoint(Vector3 point)
    {
        // Points beyond the 200th are not stored.
        if (pathCount < maxPath)
        {
            basicPath[pathCount] = new Vector3(point.x, point.y, zPos);
            lineRenderer.positionCount++;
            lineRenderer.SetPosition(lineRenderer.positionCount - 1, basicPath[pathCount]);
            pathCount++;
        }
    }

    void SmoothPath()
    {
        swiping = false;
        // Only the filled part of the buffer is copied.
        positions = new Vector3[pathCount];
        for (int i = 0; i < pathCount; i++)
        {
            positions[i] = basicPath[i];
        }
        if (pathCount > 1)
        {
            // Ten points, for example, become 40 positions, which are read back into positions for
            // the boat.
            lineRenderer.positionCount = pathCount * 4;
            lineRenderer.SetPositions(iTween.ConvertToCurvyPath(positions, 4));
            positions = new Vector3[lineRenderer.positionCount];
            lineRenderer.GetPositions(positions);
        }
        if (lineRenderer.positionCount > 0)
        {
            // The pen moves to the path's end but keeps its own z.
            transform.position = new Vector3(positions[positions.Length - 1].x, positions[positions.Length - 1].y, transform.position.z);
        }
    }

    private void OnMouseOver()
    {
        // Only a press that begins over the pen starts a swipe, and none can start after docking
        // until ResetPath.
        if (Input.GetMouseButtonDown(0) && !docked)
        {
            swiping = true;
        }
    }

    public bool SetMouseInCargo(bool b)
    {
        mouseInCargo = b;
        return swiping;
    }

    public bool SetMouseInDock(bool b)
    {
        mouseInDock = b;
        return swiping;
    }

    public void SetupCargo(Vector3 position)
    {
        AddPoint(position);
    }

    public void SetupDock(Vector3 position)
    {
        AddPoint(position);
        docked = true;
        SmoothPath();
    }

    public void ResetPath()
    {
        swiping = false;
        docked = false;
        pathCount = 0;
        positions = null;
        lineRenderer.positionCount = 0;
        transform.position = startPosition;
    }

    public Vector3[] GetPositionsArray()
    {
        return positions;
    }
}
