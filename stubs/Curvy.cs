// Stand-in for Curvy splines (FluffyUnderware.Curvy): a polyline through its control points, in the spline's own space.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public enum CurvyClamping { Clamp, Loop, PingPong }

    public enum CurvyUpdateMethod { Update, LateUpdate, FixedUpdate }

    public class CurvySplineBase : MonoBehaviour
    {
        /// <summary>Filled by the host: the points, read relative to this transform's position. TF runs
        /// from 0 at the first point to 1 at the last, in proportion to distance.</summary>
        public List<Transform> ControlPoints = new List<Transform>();

        public bool IsInitialized
        {
            get { return ControlPoints.Count > 1; }
        }

        Vector3 Point(int i)
        {
            return ControlPoints[i].position - transform.position;
        }

        float Length()
        {
            float l = 0;
            for (int i = 0; i < ControlPoints.Count - 1; i++)
                l += (Point(i + 1) - Point(i)).magnitude;
            return l;
        }

        // Finds the segment holding tf and the fraction along it.
        int Locate(float tf, out float f)
        {
            float d = Mathf.Clamp01(tf) * Length();
            int i = 0;
            float l = (Point(1) - Point(0)).magnitude;
            while (d > l && i < ControlPoints.Count - 2)
            {
                d -= l;
                i++;
                l = (Point(i + 1) - Point(i)).magnitude;
            }
            f = l > 0 ? Mathf.Clamp01(d / l) : 0;
            return i;
        }

        public Vector3 Interpolate(float tf)
        {
            float f;
            int i = Locate(tf, out f);
            return Vector3.Lerp(Point(i), Point(i + 1), f);
        }

        public Vector3 GetTangent(float tf, Vector3 position)
        {
            float f;
            int i = Locate(tf, out f);
            return (Point(i + 1) - Point(i)).normalized;
        }

        public Vector3 GetOrientationUpFast(float tf)
        {
            return Vector3.up;
        }

        /// <summary>Moves tf by a distance in the direction's sign; at the ends it stops (Clamp), wraps
        /// (Loop) or turns back and flips the direction (PingPong).</summary>
        public Vector3 MoveFast(ref float tf, ref int direction, float fDistance, CurvyClamping clamping)
        {
            float len = Length();
            float d = tf * len + (direction >= 0 ? fDistance : -fDistance);
            if (clamping == CurvyClamping.Loop)
                d = ((d % len) + len) % len;
            else if (clamping == CurvyClamping.PingPong && (d > len || d < 0))
            {
                d = d > len ? 2 * len - d : -d;
                direction = -direction;
            }
            tf = Mathf.Clamp01(d / len);
            return Interpolate(tf);
        }
    }
}
