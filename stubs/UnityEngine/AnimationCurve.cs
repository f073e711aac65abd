// Stand-in for Unity's AnimationCurve and Keyframe (not Unity itself): sorted keys evaluated by Hermite interpolation, clamped outside the keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) : this(time, value, 0f, 0f) { }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Keys are kept sorted by time in an array that each change replaces.
    [Serializable]
    public class AnimationCurve
    {
        Keyframe[] k = new Keyframe[0];

        public AnimationCurve() { }

        public Keyframe[] keys { get { return (Keyframe[])k.Clone(); } }

        // Returns the new key's index, or -1 when a key already sits at that time.
        public int AddKey(Keyframe key)
        {
            if (Array.Exists(k, x => x.time == key.time)) return -1;
            var l = new List<Keyframe>(k);
            int i = l.FindIndex(x => x.time > key.time);
            if (i < 0) i = l.Count;
            l.Insert(i, key);
            k = l.ToArray();
            return i;
        }
        // Unity gives a key added by time and value smooth (auto) tangents.
        public int AddKey(float time, float value)
        {
            int i = AddKey(new Keyframe(time, value));
            if (i >= 0 && k.Length > 1)
            {
                float m = i == 0 ? Slope(k[0], k[1]) : i == k.Length - 1 ? Slope(k[i - 1], k[i]) : 0.5f * (Slope(k[i - 1], k[i]) + Slope(k[i], k[i + 1]));
                k[i].inTangent = k[i].outTangent = m;
            }
            return i;
        }
        static float Slope(Keyframe a, Keyframe b) { float dx = b.time - a.time; return Math.Abs(dx) < 1e-6f ? 0f : (b.value - a.value) / dx; }

        public void RemoveKey(int index)
        {
            if (index < 0 || index >= k.Length) throw new ArgumentOutOfRangeException(nameof(index), "Index out of bounds.");
            var l = new List<Keyframe>(k);
            l.RemoveAt(index);
            k = l.ToArray();
        }

        public float Evaluate(float time)
        {
            int n = k.Length;
            if (n == 0) return 0f;
            if (n == 1 || time <= k[0].time) return k[0].value;
            if (time >= k[n - 1].time) return k[n - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dx = b.time - a.time;
            if (dx <= 0f || float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent)) return a.value;
            float t = (time - a.time) / dx, t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dx, m1 = b.inTangent * dx;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (t3 - t2) * m1 + (-2f * t3 + 3f * t2) * b.value;
        }
    }
}
