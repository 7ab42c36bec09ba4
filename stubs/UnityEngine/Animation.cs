// Stand-in for Unity's Animator, Animation, AnimationClip, StateMachineBehaviour and Animations.ParentConstraint: plain state, nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>What an Animator layer is playing.</summary>
    public struct AnimatorStateInfo
    {
        internal string stateName;

        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return stateName == name; }
    }

    public class Animator : Behaviour
    {
        readonly List<string> triggers = new List<string>();
        AnimatorStateInfo current;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            current = new AnimatorStateInfo { stateName = stateName, normalizedTime = normalizedTime };
        }

        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public bool GetBool(string name) { return triggers.Contains(name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
    }

    /// <summary>The legacy animation component: remembers the clip last played.</summary>
    public class Animation : Behaviour
    {
        string playing;

        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}

namespace UnityEngine.Animations
{
    public struct ConstraintSource
    {
        public Transform sourceTransform { get; set; }
        public float weight { get; set; }
    }

    public class ParentConstraint : Behaviour
    {
        readonly List<ConstraintSource> sources = new List<ConstraintSource>();

        public int sourceCount { get { return sources.Count; } }
        public int AddSource(ConstraintSource source) { sources.Add(source); return sources.Count - 1; }
        public void RemoveSource(int index) { sources.RemoveAt(index); }
    }
}
