// A small working replacement of the iTween plug-in's three members that the game calls.
using UnityEngine;

public class iTween
{
    // points.Length * k points on a Catmull-Rom curve through the points, first and last included.
    public static Vector3[] ConvertToCurvyPath(Vector3[] points, int k)
    {
        int n = points.Length;
        Vector3[] path = new Vector3[n * k];
        for (int i = 0; i < path.Length; i++)
        {
            float t = path.Length > 1 ? (float)i / (path.Length - 1) * (n - 1) : 0;
            int s = System.Math.Min((int)t, n - 2);
            if (s < 0)
            {
                path[i] = points[0];
                continue;
            }
            float u = t - s;
            Vector3 p0 = points[s == 0 ? 0 : s - 1], p1 = points[s], p2 = points[s + 1], p3 = points[s + 2 < n ? s + 2 : n - 1];
            path[i] = 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
        }
        return path;
    }

    /// <summary>
    /// Sums straight segments; iTween measures along its curve through the points instead.
    /// </summary>
    public static float PathLength(Vector3[] path)
    {
        float length = 0;
        for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
        return length;
    }

    // Places the object at that fraction of the path's length.
    public static void PutOnPath(GameObject target, Vector3[] path, float percent)
    {
        float left = PathLength(path) * Mathf.Clamp01(percent);
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment && segment > 0)
            {
                target.transform.position = path[i - 1] + (path[i] - path[i - 1]) * (left / segment);
                return;
            }
            left -= segment;
        }
        target.transform.position = path[path.Length - 1];
    }
}
