// Part of the stand-in of the game engine: parts of namespaces that game files import (navigation, asserts, analytics).
using System;
using System.Collections.Generic;

namespace UnityEngine.AI
{
	/// <summary>
	/// A navigation path: there is no navigation mesh, so no path is found.
	/// </summary>
	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new Vector3[0];
			return false;
		}
	}
}

namespace UnityEngine.Assertions
{
	public static class Assert
	{
		public static void IsTrue(bool condition, string message = null)
		{
			if (!condition)
			{
				Debug.LogError("Assertion failed. " + message);
			}
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static bool enabled { get; set; }

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) { }
	}
}
