// Stand-in for Unity's engine (UnityEngine): Animation and Animator keep their clips, states and
// parameters; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        PingPong = 4,
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public float normalizedTime { get; set; }
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float speed { get; set; } = 1;
        public bool enabled { get; set; }
    }

    /// <summary>
    /// Each clip name has a state, made on first use. Play enables that state and stops the
    /// others. No clip ever ends, so a queued one never starts.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public WrapMode wrapMode { get; set; }
        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                    states[name] = state = new AnimationState { name = name, wrapMode = wrapMode };
                return state;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return states.Values.GetEnumerator();
        }

        public bool Play(string animation)
        {
            Stop();
            this[animation].enabled = true;
            return true;
        }

        public AnimationState PlayQueued(string animation)
        {
            return this[animation];
        }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.enabled = false;
                state.normalizedTime = 0;
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
    }

    /// <summary>
    /// Keeps the parameters that the game sets; the state machine stays in its entry state.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        readonly Dictionary<int, int> integers = new Dictionary<int, int>();

        public float speed { get; set; } = 1;

        /// <summary>
        /// A stable hash of the name (FNV-1a).
        /// </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in name)
                    hash = (hash ^ c) * 16777619;
                return (int)hash;
            }
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public void SetInteger(string name, int value)
        {
            integers[StringToHash(name)] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }
    }
}
