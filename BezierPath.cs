using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Cubic Bezier segments one after another, each sharing its last control point with the next:
/// 1 + 3k control points make k segments.
/// </summary>
public class BezierPath
{
	private const int SEGMENTS_PER_CURVE = 10;

	private List<Vector3> controlPoints = new List<Vector3>();
	private int curveCount;

	public void SetControlPoints(List<Vector3> newControlPoints)
	{
		controlPoints.Clear();
		controlPoints.AddRange(newControlPoints);
		curveCount = (controlPoints.Count - 1) / 3;
	}

	/// <summary>
	/// Each segment sampled at even steps; a joint is given once, and the path's last point closes it.
	/// </summary>
	public List<Vector3> GetDrawingPoints1()
	{
		List<Vector3> drawingPoints = new List<Vector3>();
		for (int curveIndex = 0; curveIndex < curveCount; curveIndex++)
		{
			int nodeIndex = curveIndex * 3;
			for (int j = 0; j < SEGMENTS_PER_CURVE; j++)
			{
				float t = j / (float)SEGMENTS_PER_CURVE;
				drawingPoints.Add(CalculateBezierPoint(t, controlPoints[nodeIndex], controlPoints[nodeIndex + 1], controlPoints[nodeIndex + 2], controlPoints[nodeIndex + 3]));
			}
		}
		if (curveCount > 0)
		{
			drawingPoints.Add(controlPoints[curveCount * 3]);
		}
		return drawingPoints;
	}

	private Vector3 CalculateBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float u = 1 - t;
		return u * u * u * p0 + 3 * u * u * t * p1 + 3 * u * t * t * p2 + t * t * t * p3;
	}
}
