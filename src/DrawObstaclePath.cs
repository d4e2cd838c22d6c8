/*
 * Lets the player draw a path with mouse or touch by dragging this object, recording the points in
 * a LineRenderer and smoothing them on release. Pressing over the collider starts a swipe. While
 * the button is held, the object follows the cursor on the plane z = 0.1, and a point is added
 * each time it moves more than 0.6 units from the last one. On release, the raw points are copied
 * out, converted to a curvy path by iTween, and kept for GetPositionsArray.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class DrawObstaclePath : MonoBehaviour
{
    public LineRenderer lineRenderer;
    public EventSystem events;
    public BoxCollider thisCollider;

    bool swiping;
    float yPos;
    float zPos;
    private const int maxLength = 1000;
    Vector3[] positions;

    Vector3[] basicPath;
    /// <summary>
    /// Caps the recorded raw points at 200; once the cap is reached, further movement only moves
    /// the object.
    /// </summary>
    private const int maxPath = 200;
    int pathCount;

    // Start is called before the first frame update
    void Start()
    {
        zPos = 0.1f;
        basicPath = new Vector3[maxPath];
        pathCount = 0;
    }

    // Update is called once per frame
    void Update()
    {

        // Releasing the button ends the swipe and returns the collider's centre to the origin.
        if (!Input.GetMouseButton(0))
        {
            swiping = false;
            thisCollider.center = new Vector3(0, 0, 0);
        }

        if (swiping)
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved
                || Input.GetMouseButton(0))
            {
                Plane plane = new Plane(new Vector3(0, 1, zPos), new Vector3(1, 0, zPos), new Vector3(1, 1, zPos));
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                float distance;
                if (plane.Raycast(ray, out distance))
                {
                    transform.position = ray.GetPoint(distance);
                }
                // The first point is taken where the cursor hits, without the distance check, and
                // starts both the line and basicPath.
                if (lineRenderer.positionCount == 0)
                {
                    lineRenderer.positionCount = 1;
                    lineRenderer.SetPosition(0, transform.position);
                    basicPath[pathCount] = transform.position;
                    pathCount++;
                }
                if (Vector3.Distance(lineRenderer.GetPosition(lineRenderer.positionCount - 1),
                    new Vector3(transform.position.x, transform.position.y, zPos)) > 0.6f
                    && pathCount < maxPath)
                {
                    basicPath[pathCount] = new Vector3(transform.position.x, transform.position.y, zPos);
                    lineRenderer.positionCount++;
                    lineRenderer.SetPosition(lineRenderer.positionCount - 1, new Vector3(transform.position.x, transform.position.y, zPos));
                    pathCount++;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            CopyPartOfArray();
            if (lineRenderer.positionCount > 1)
            {
                // The line is sized at four points per raw point before the iTween result,
                // requested with subdivision 4, is written into it. The smoothed line is then read
                // back into positions, replacing the raw copy; with a single point, the raw
                // one-element copy is kept.
                lineRenderer.positionCount = pathCount * 4;
                lineRenderer.SetPositions(iTween.ConvertToCurvyPath(positions, 4));
                positions = new Vector3[lineRenderer.positionCount];
                lineRenderer.GetPositions(positions);
            }
            if (lineRenderer.positionCount > 0)
            {
                // Leaves the object at the last line point while keeping its own z.
                transform.position = new Vector3(lineRenderer.GetPosition(lineRenderer.positionCount - 1).x, lineRenderer.GetPosition(lineRenderer.positionCount - 1).y, transform.position.z);
            }
        }
    }

    void CopyPartOfArray()
    {
        positions = new Vector3[pathCount];
        for (int i = 0; i < pathCount; i++)
        {
            positions[i] = basicPath[i];
        }
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            swiping = true;
            // Once set, swiping stays on until the button is released, even if the cursor leaves
            // the collider; meanwhile the collider centre sits at z = 5.
            thisCollider.center = new Vector3(thisCollider.center.x, thisCollider.center.y, 5);
        }
    }

    /// <summary>
    /// Clears the line and the raw point count; positions keeps the last finished path until the
    /// next release.
    /// </summary>
    public void ResetPath()
    {
        pathCount = 0;
        lineRenderer.positionCount = 0;
    }

    public Vector3[] GetPositionsArray()
    {
        return positions;
    }
}
