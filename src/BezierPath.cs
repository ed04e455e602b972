using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A smooth way through points, each reached at a moment (pointTime): the position at a moment lies on the cubic
/// Bezier curve between the two points around it, with handles that make the way pass smoothly through each point.
/// The points are where their transforms are when CalculatePoints runs (on Awake, and again after the path moves).
/// </summary>
public class BezierPath : MonoBehaviour
{
    /// <summary>An out-parameter that may be left out (null).</summary>
    public class OptionalOut<T>
    {
        public T Result;
    }

    [Serializable]
    public class PathPoint
    {
        public Transform point;
        public float pointTime;

        /// <summary>The point, where its transform was at the last CalculatePoints.</summary>
        [HideInInspector] public Vector3 p1;
        /// <summary>The handles before and after the point.</summary>
        [HideInInspector] public Vector3 p0;
        [HideInInspector] public Vector3 p2;
    }

    public List<PathPoint> points = new List<PathPoint>();

    void Awake()
    {
        CalculatePoints();
    }

    public void CalculatePoints()
    {
        for (int i = 0; i < points.Count; i++)
        {
            points[i].p1 = points[i].point.position;
        }
        for (int i = 0; i < points.Count; i++)
        {
            Vector3 tangent = (points[Math.Min(i + 1, points.Count - 1)].p1 - points[Math.Max(i - 1, 0)].p1) / 6f;
            points[i].p0 = points[i].p1 - tangent;
            points[i].p2 = points[i].p1 + tangent;
        }
    }

    /// <summary>The position at a moment (the first or last point outside the path's moments); index gets the point before it.</summary>
    public Vector3 GetPositionByTime(float time, OptionalOut<int> index)
    {
        int i = 0;
        while (i < points.Count - 2 && time >= points[i + 1].pointTime)
        {
            i++;
        }
        if (index != null)
        {
            index.Result = i;
        }
        if (points.Count < 2)
        {
            return points.Count == 1 ? points[0].p1 : transform.position;
        }
        PathPoint from = points[i];
        PathPoint to = points[i + 1];
        float t = Mathf.Clamp01((time - from.pointTime) / (to.pointTime - from.pointTime));
        float u = 1f - t;
        return from.p1 * (u * u * u) + from.p2 * (3f * u * u * t) + to.p0 * (3f * u * t * t) + to.p1 * (t * t * t);
    }
}
