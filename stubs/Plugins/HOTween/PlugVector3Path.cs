// Stands in for HOTween's path plugin (Holoville.HOTween.Plugins.PlugVector3Path): a Vector3 field or property
// moved along a curved path (Catmull-Rom) through the given points at constant speed, as HOTween moves it. Where the
// value at the start is not the first point, the path starts from that value, as in HOTween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
    public class PlugVector3Path
    {
        const int SubdivisionsPerSegment = 16;

        readonly Vector3[] m_Points;
        Vector3[] m_Path;           // the points with a control point at each end
        float[] m_Lengths;          // the length of the path up to each sample
        float m_Length;

        /// <summary>
        /// The pathType argument is ignored here, so the path is always curved, unlike HOTween,
        /// where PathType.Linear moves in straight lines between the points.
        /// </summary>
        public PlugVector3Path(Vector3[] path, PathType pathType)
        {
            if (path == null || path.Length == 0) throw new ArgumentException("A path needs at least one point.");
            m_Points = (Vector3[])path.Clone();
        }

        // Builds the path from the value the tween starts at.
        internal void Start(Vector3 current)
        {
            List<Vector3> points = new List<Vector3>(m_Points);
            if (current != points[0]) points.Insert(0, current);
            if (points.Count == 1) points.Add(points[0]);
            m_Path = new Vector3[points.Count + 2];
            for (int i = 0; i < points.Count; i++) m_Path[i + 1] = points[i];
            m_Path[0] = m_Path[1];
            m_Path[m_Path.Length - 1] = m_Path[m_Path.Length - 2];

            int samples = (points.Count - 1) * SubdivisionsPerSegment;
            m_Lengths = new float[samples + 1];
            Vector3 previous = PointAt(0);
            for (int i = 1; i <= samples; i++)
            {
                Vector3 p = PointAt((float)i / samples);
                m_Lengths[i] = m_Lengths[i - 1] + Vector3.Distance(previous, p);
                previous = p;
            }
            m_Length = m_Lengths[samples];
        }

        // The point at that fraction of the path's length; past 0..1 (an overshooting ease) the end segments go on.
        internal Vector3 ConstantSpeedPoint(float fraction)
        {
            if (fraction <= 0 || fraction >= 1 || m_Length <= 0) return PointAt(fraction);
            int samples = m_Lengths.Length - 1;
            float target = fraction * m_Length;
            int i = Array.BinarySearch(m_Lengths, target);
            if (i < 0) i = ~i;
            i = Math.Max(1, Math.Min(samples, i));
            float span = m_Lengths[i] - m_Lengths[i - 1];
            float within = span > 0 ? (target - m_Lengths[i - 1]) / span : 0;
            return PointAt((i - 1 + within) / samples);
        }

        internal Vector3 End { get { return m_Path[m_Path.Length - 2]; } }

        // Catmull-Rom through the points, t from 0 (the first point) to 1 (the last).
        Vector3 PointAt(float t)
        {
            int sections = m_Path.Length - 3;
            int section = Math.Max(0, Math.Min(sections - 1, (int)Math.Floor(t * sections)));
            float u = t * sections - section;
            Vector3 a = m_Path[section], b = m_Path[section + 1], c = m_Path[section + 2], d = m_Path[section + 3];
            return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
        }
    }
}
