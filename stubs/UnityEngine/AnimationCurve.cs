// Stand-in for UnityEngine.AnimationCurve and Keyframe: a curve through keyframes, evaluated by straight-line
// interpolation between them and held at the first and last key outside them.
using System;
using System.Linq;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        [SerializeField] float m_Time, m_Value;

        public Keyframe(float time, float value) { m_Time = time; m_Value = value; }

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] Keyframe[] m_Keys;

        public AnimationCurve() { m_Keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>The keys, in time order.</summary>
        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
            set
            {
                m_Keys = value == null ? new Keyframe[0] : value.OrderBy(k => k.time).ToArray();
            }
        }

        /// <summary>The value at the time: 0 with no keys, else interpolated linearly between the keys on either side.</summary>
        public float Evaluate(float time)
        {
            if (m_Keys == null || m_Keys.Length == 0) return 0f;
            if (time <= m_Keys[0].time) return m_Keys[0].value;
            for (int i = 1; i < m_Keys.Length; i++)
            {
                Keyframe from = m_Keys[i - 1], to = m_Keys[i];
                if (time > to.time) continue;
                float span = to.time - from.time;
                return span <= 0f ? to.value : Mathf.LerpUnclamped(from.value, to.value, (time - from.time) / span);
            }
            return m_Keys[m_Keys.Length - 1].value;
        }
    }
}
