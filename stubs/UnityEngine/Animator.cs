// Stand-in for the Unity engine: an Animator without a controller asset, and a bare Animation.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Play starts the named state unless it is already current; a SetBool that changes a value starts
    /// a state named after it ("isopen", or "!isopen" when cleared), as a transition would.
    /// normalizedTime counts one-second clips since the current state began, in scaled time.
    /// </summary>
    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        string state = "";
        float begun;

        public void Play(string stateName)
        {
            if (stateName != state)
            {
                state = stateName;
                begun = Time.time;
            }
        }

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value)
            {
                bools[name] = value;
                Play(value ? name : "!" + name);
            }
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, Time.time - begun);
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        public readonly float normalizedTime;

        internal AnimatorStateInfo(string name, float normalizedTime)
        {
            this.name = name;
            this.normalizedTime = normalizedTime;
        }

        public bool IsName(string name) => this.name == name;
    }

    public class Animation : Component
    {
    }
}
