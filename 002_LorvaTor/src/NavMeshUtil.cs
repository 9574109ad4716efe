/*
 * Path queries on the NavMesh across all areas, where a path's length is the sum of its
 * corner-to-corner segments and -1 marks a path with no corners. Points can be taken a distance
 * along a path from its start or a length back from its end, and the shortest of several paths can
 * be picked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshUtil
{
    public static bool IsNavMeshCloseTo(Vector3 aFrom, Vector3 aTo, float aDistance)
    {
        float distance = GetNavMeshDistance(aFrom, aTo);
        // -1 means no corners, which counts as out of reach.
        if (distance == -1)
            return false;

        return distance <= aDistance;

    }

    public static bool GetNavMeshPos(Vector3 aFrom, Vector3 aTo, float aDistance, out Vector3 aPosition)
    {
        return GetNavMeshPos(GetNavMeshPath(aFrom, aTo), aDistance, out aPosition);
    }

    public static bool GetNavMeshPos(NavMeshPath aPath, float aDistance, out Vector3 aPosition)
    {
        if (aPath == null || aPath.corners.Length == 0)
        {
            aPosition = Vector3.zero;
            return false;
        }

        float previousCournerDistance = 0f;
        float cournerDistance = 0f;
        for (int i = 0; i < aPath.corners.Length - 1; i++)
        {
            previousCournerDistance = cournerDistance;
            cournerDistance += Vector3.Distance(aPath.corners[i], aPath.corners[i + 1]);
            if (cournerDistance > aDistance)
            {
                // Corners (0,0,0), (4,0,0), (4,0,3) with distance 5: the first segment ends at 4
                // and the second passes 5, so the point is 1 along it, at (4,0,1). A negative
                // distance clamps to the first corner.
                float distanceToUse = Mathf.Max(aDistance - previousCournerDistance, 0);
                Vector3 cornerPoint = aPath.corners[i];
                aPosition = cornerPoint + (aPath.corners[i + 1] - cornerPoint).normalized * distanceToUse;
                return true;
            }

        }

        // A distance at or beyond the total length, or a path with one corner, yields the last
        // corner.
        aPosition = aPath.corners[aPath.corners.Length - 1];
        return true;

    }

    public static NavMeshPath GetNavMeshPath(Vector3 aFrom, Vector3 aTo)
    {
        NavMeshPath path = new NavMeshPath();
        NavMesh.CalculatePath(aFrom, aTo, NavMesh.AllAreas, path);

        return path;
    }

    public static float GetNavMeshDistance(Vector3 aFrom, Vector3 aTo)
    {
        return GetNavMeshPathLength(GetNavMeshPath(aFrom, aTo));
    }

    public static float GetNavMeshPathLength(NavMeshPath aPath)
    {
        if (aPath.corners.Length == 0)
            return -1f;

        float totalLength = 0;
        for (int i = 0; i < aPath.corners.Length - 1; i++)
        {
            totalLength += Vector3.Distance(aPath.corners[i], aPath.corners[i + 1]);
        }

        return totalLength;
    }

    public static Vector3 RemoveNavMeshLength(NavMeshPath aPath, float aLength)
    {
        if (aPath.corners.Length == 0)
            return Vector3.zero;

        List<Vector3> corners = aPath.corners.ToList();
        float offset = 0;

        // Working back from the end, segments no longer than what is left to remove are dropped
        // and the next one is shortened. With the same corners and length 4, the 3-long last
        // segment goes, then the first is cut to 3, giving (3,0,0). Removing the whole path or
        // more leaves the first corner.
        for (int i = corners.Count - 2; i >= 0; i--)
        {
            Vector3 posDifference = corners[i + 1] - corners[i];
            float distance = posDifference.magnitude;
            float distanceToRemove = aLength - offset;

            if (distance > distanceToRemove)
            {
                corners[i + 1] = corners[i] + posDifference.normalized * (distance - distanceToRemove);
                break;
            }
            else
            {
                offset += distance;
                corners.RemoveAt(i + 1);
            }
        }

        return corners[corners.Count - 1];
    }

    public static NavMeshPath GetShortestPath(List<NavMeshPath> aPaths)
    {
        NavMeshPath shortestPath = null;
        float shortestLength = Mathf.Infinity;

        for (int i = 0; i < aPaths.Count; i++)
        {
            NavMeshPath path = aPaths[i];

            if (path == null)
            {
                continue;
            }

            float pathLength = GetNavMeshPathLength(path);
            // Null and cornerless paths are skipped, and a tie keeps the earlier path; null comes
            // back if none is usable.
            if (pathLength < 0f || pathLength >= shortestLength)
            {
                continue;
            }

            shortestLength = pathLength;
            shortestPath = path;
        }

        return shortestPath;
    }
}
