using UnityEngine;

public static class MathUtils
{
    /// <summary>
    /// Gets the index of the closest point to the given vertices
    /// </summary>
    /// <param name="vertices"></param>
    /// <param name="point"></param>
    /// <returns></returns>
    public static int NearestVertexTo(Vector3[] vertices, Vector3 point)
    {
        // find the nearest vertex
        float minDistanceSqr = Mathf.Infinity;
        Vector3 nearestVertex = Vector3.zero;
        // An empty array returns 0, which is not a valid index.
        int index = 0;

        for (int i = 0; i < vertices.Length; i++)
        {
            Vector3 diff = (point - vertices[i]);
            float distSqr = diff.sqrMagnitude;

            // Strictly less, so on a tie the first vertex found wins.
            if (distSqr < minDistanceSqr)
            {
                minDistanceSqr = distSqr;
                nearestVertex = vertices[i];
                index = i;
            }
        }
        return index;
    }
}
