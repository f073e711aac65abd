// Stand-in for Unity's AnimationCurve and Keyframe (not Unity itself): sorted keys evaluated by Hermite interpolation, clamped outside the keys.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
    }

    // Keys are kept sorted by time.
    [Serializable]
    public class AnimationCurve
    {
        readonly List<Keyframe> k = new List<Keyframe>();

        public Keyframe[] keys { get { return k.ToArray(); } }

        // Unity gives a key added by time and value smooth (auto) tangents.
        // Returns the new key's index, or -1 when a key already sits at that time.
        public int AddKey(float time, float value)
        {
            if (k.Exists(x => x.time == time)) return -1;
            int i = k.FindIndex(x => x.time > time);
            if (i < 0) i = k.Count;
            var key = new Keyframe(time, value);
            k.Insert(i, key);
            if (k.Count > 1)
            {
                key.inTangent = key.outTangent = i == 0 ? Slope(k[0], k[1]) : i == k.Count - 1 ? Slope(k[i - 1], k[i]) : 0.5f * (Slope(k[i - 1], k[i]) + Slope(k[i], k[i + 1]));
                k[i] = key;
            }
            return i;
        }
        static float Slope(Keyframe a, Keyframe b) { float dx = b.time - a.time; return Math.Abs(dx) < 1e-6f ? 0f : (b.value - a.value) / dx; }

        public void RemoveKey(int index) => k.RemoveAt(index);

        public float Evaluate(float time)
        {
            int n = k.Count;
            if (n == 0) return 0f;
            if (n == 1 || time <= k[0].time) return k[0].value;
            if (time >= k[n - 1].time) return k[n - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            Keyframe a = k[i - 1], b = k[i];
            float dx = b.time - a.time;
            if (dx <= 0f) return a.value;
            float t = (time - a.time) / dx, t2 = t * t, t3 = t2 * t;
            float m0 = a.outTangent * dx, m1 = b.inTangent * dx;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * m0 + (t3 - t2) * m1 + (-2f * t3 + 3f * t2) * b.value;
        }
    }
}
