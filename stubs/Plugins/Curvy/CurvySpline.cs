// Stand-in for FluffyUnderware.Curvy.CurvySpline (Curvy plug-in): a Catmull-Rom spline through its child transforms (the control points, in sibling order), with length, nearest point and tangents by TF (0..1 over the whole spline).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Only Clamp exists here, while Curvy's enum also has Loop and PingPong.
    /// </summary>
    public enum CurvyClamping
    {
        Clamp
    }

    public enum CurvyPositionMode
    {
        Relative,
        Absolute
    }

    public class CurvySpline : MonoBehaviour
    {
        const int SamplesPerSegment = 20;

        readonly List<Vector3> m_Points = new List<Vector3>();
        // Sampled curve in local space: points and the distance along the curve to each of them.
        readonly List<Vector3> m_Samples = new List<Vector3>();
        readonly List<float> m_Distances = new List<float>();
        bool m_Dirty = true;

        public float Length
        {
            get
            {
                Build();
                return m_Distances.Count == 0 ? 0f : m_Distances[m_Distances.Count - 1];
            }
        }

        /// <summary>Re-reads the control points from the child transforms.</summary>
        public void Refresh()
        {
            m_Dirty = true;
            Build();
        }

        /// <summary>
        /// Control points are read only on first use and on Refresh, so moving a child later has no
        /// effect until Refresh is called, while Curvy refreshes a spline by itself when its
        /// control points change.
        /// </summary>
        void Build()
        {
            if (!m_Dirty)
            {
                return;
            }
            m_Dirty = false;
            m_Points.Clear();
            m_Samples.Clear();
            m_Distances.Clear();
            // Any child transform counts as a control point, and the spline is always open with
            // Catmull-Rom interpolation, while Curvy takes CurvySplineSegment children and
            // supports closed splines and other interpolations.
            for (int i = 0; i < transform.childCount; i++)
            {
                m_Points.Add(transform.GetChild(i).localPosition);
            }
            if (m_Points.Count == 0)
            {
                return;
            }
            int count = Math.Max(1, SegmentCount) * SamplesPerSegment;
            float dist = 0f;
            for (int i = 0; i <= count; i++)
            {
                Vector3 p = LocalPoint((float)i / count);
                if (i > 0)
                {
                    dist += Vector3.Distance(m_Samples[i - 1], p);
                }
                m_Samples.Add(p);
                m_Distances.Add(dist);
            }
        }

        int SegmentCount { get { return m_Points.Count - 1; } }

        Vector3 Point(int i)
        {
            return m_Points[Math.Clamp(i, 0, m_Points.Count - 1)];
        }

        void Segment(float tf, out int seg, out float f)
        {
            float s = Mathf.Clamp01(tf) * SegmentCount;
            seg = Math.Min((int)s, SegmentCount - 1);
            f = s - seg;
        }

        Vector3 LocalPoint(float tf)
        {
            if (m_Points.Count < 2)
            {
                return m_Points[0];
            }
            Segment(tf, out int i, out float t);
            Vector3 p0 = Point(i - 1), p1 = Point(i), p2 = Point(i + 1), p3 = Point(i + 2);
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
        }

        Vector3 LocalTangent(float tf)
        {
            if (m_Points.Count < 2)
            {
                return Vector3.forward;
            }
            Segment(tf, out int i, out float t);
            Vector3 p0 = Point(i - 1), p1 = Point(i), p2 = Point(i + 1), p3 = Point(i + 2);
            Vector3 d = 0.5f * ((p2 - p0) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (2f * t) + (3f * p1 - p0 - 3f * p2 + p3) * (3f * t * t));
            return d.sqrMagnitude > 0f ? d.normalized : (p2 - p1).normalized;
        }

        /// <summary>Position at tf, in world space (or the spline's local space with Space.Self).</summary>
        public Vector3 Interpolate(float tf, Space space = Space.Self)
        {
            Build();
            if (m_Points.Count == 0)
            {
                return space == Space.World ? transform.position : Vector3.zero;
            }
            Vector3 p = LocalPoint(tf);
            return space == Space.World ? transform.TransformPoint(p) : p;
        }

        /// <summary>Unit direction of the curve at tf.</summary>
        public Vector3 GetTangentFast(float tf, Space space = Space.Self)
        {
            Build();
            Vector3 d = m_Points.Count == 0 ? Vector3.forward : LocalTangent(tf);
            return space == Space.World ? transform.TransformDirection(d) : d;
        }

        /// <summary>TF of the curve point nearest to the world point p.</summary>
        public float GetNearestPointTF(Vector3 p)
        {
            return GetNearestPointTF(p, out Vector3 nearest, Space.World);
        }

        /// <summary>TF of the curve point nearest to p (p and nearest in the given space).</summary>
        public float GetNearestPointTF(Vector3 p, out Vector3 nearest, Space space = Space.Self)
        {
            Build();
            if (m_Samples.Count < 2)
            {
                nearest = m_Samples.Count == 0 ? p : (space == Space.World ? transform.TransformPoint(m_Samples[0]) : m_Samples[0]);
                return 0f;
            }
            Vector3 lp = space == Space.World ? transform.InverseTransformPoint(p) : p;
            float best = float.MaxValue, bestTF = 0f;
            Vector3 bestPoint = m_Samples[0];
            int last = m_Samples.Count - 1;
            for (int i = 0; i < last; i++)
            {
                Vector3 a = m_Samples[i], ab = m_Samples[i + 1] - a;
                float k = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(lp - a, ab) / ab.sqrMagnitude) : 0f;
                Vector3 q = a + ab * k;
                float d = (lp - q).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    bestPoint = q;
                    bestTF = (i + k) / last;
                }
            }
            nearest = space == Space.World ? transform.TransformPoint(bestPoint) : bestPoint;
            return bestTF;
        }

        /// <summary>Distance along the curve from its start to tf.</summary>
        public float TFToDistance(float tf)
        {
            Build();
            if (m_Distances.Count < 2)
            {
                return 0f;
            }
            float s = Mathf.Clamp01(tf) * (m_Distances.Count - 1);
            int i = Math.Min((int)s, m_Distances.Count - 2);
            return Mathf.Lerp(m_Distances[i], m_Distances[i + 1], s - i);
        }

        /// <summary>TF at a distance along the curve (clamped to 0..Length).</summary>
        public float DistanceToTF(float distance)
        {
            Build();
            if (m_Distances.Count < 2 || Length <= 0f)
            {
                return 0f;
            }
            distance = Mathf.Clamp(distance, 0f, Length);
            int i = m_Distances.BinarySearch(distance);
            if (i >= 0)
            {
                return (float)i / (m_Distances.Count - 1);
            }
            i = ~i - 1;
            float span = m_Distances[i + 1] - m_Distances[i];
            float k = span > 0f ? (distance - m_Distances[i]) / span : 0f;
            return (i + k) / (m_Distances.Count - 1);
        }
    }
}
