// Stand-in for the Curvy spline plug-in (not Curvy itself): a spline runs straight from control point to control point (its child segments, in child order); TF runs 0..1 with an equal share per segment.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    public class CurvySpline : MonoBehaviour
    {
        public bool Closed;

        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                List<CurvySplineSegment> list = new List<CurvySplineSegment>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    CurvySplineSegment s = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                    if (s != null) list.Add(s);
                }
                return list;
            }
        }

        internal int SegmentCount
        {
            get
            {
                int n = ControlPoints.Count;
                return n < 2 ? 0 : Closed ? n : n - 1;
            }
        }

        public List<CurvySplineSegment> Segments
        {
            get
            {
                List<CurvySplineSegment> cps = ControlPoints;
                return cps.GetRange(0, SegmentCount);
            }
        }

        public Vector3 GetTangent(float tf)
        {
            List<CurvySplineSegment> segs = Segments;
            if (segs.Count == 0) return Vector3.forward;
            float f = Mathf.Clamp01(tf) * segs.Count;
            int i = Mathf.Min((int)f, segs.Count - 1);
            return segs[i].GetTangent(f - i);
        }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public CurvySpline Spline
        {
            get { return transform.parent == null ? null : transform.parent.GetComponent<CurvySpline>(); }
        }

        CurvySplineSegment NextControlPoint
        {
            get
            {
                if (Spline == null) return null;
                List<CurvySplineSegment> cps = Spline.ControlPoints;
                int i = cps.IndexOf(this) + 1;
                return i < cps.Count ? cps[i] : Spline.Closed && cps.Count > 1 ? cps[0] : null;
            }
        }

        public Vector3 Interpolate(float localF)
        {
            CurvySplineSegment next = NextControlPoint;
            return next == null ? transform.position : Vector3.Lerp(transform.position, next.transform.position, localF);
        }

        public Vector3 GetTangent(float localF)
        {
            CurvySplineSegment next = NextControlPoint;
            Vector3 d = next == null ? Vector3.zero : next.transform.position - transform.position;
            return d.sqrMagnitude > 0f ? d.normalized : Vector3.forward;
        }

        public float LocalFToTF(float localF)
        {
            int n = Spline == null ? 0 : Spline.SegmentCount;
            return n == 0 ? 0f : (Spline.ControlPoints.IndexOf(this) + Mathf.Clamp01(localF)) / n;
        }

        public float GetNearestPointF(Vector3 p)
        {
            CurvySplineSegment next = NextControlPoint;
            if (next == null) return 0f;
            Vector3 a = transform.position, d = next.transform.position - a;
            float len2 = d.sqrMagnitude;
            // This projects onto the straight line between the two control points, clamped to
            // 0..1. Curvy itself searches along the curved segment, so the two agree only where a
            // road segment is straight.
            return len2 > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, d) / len2) : 0f;
        }
    }
}
