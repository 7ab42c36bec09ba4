// Stand-in for Unity's Animator, Animation, AnimationClip, AnimationEvent, StateMachineBehaviour and
// Animations.ParentConstraint: nothing moves, but an Animator plays its controller's states in time, sends a clip's
// events to the scripts on its object and runs its states' behaviours; a state's trigger leads to another state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>An animator controller asset: its states, the first the default one.</summary>
    public class RuntimeAnimatorController : Object
    {
        public readonly List<AnimatorState> states = new List<AnimatorState>();
    }

    /// <summary>A controller's state (after the editor's AnimatorState): its clip, its behaviours, the states its triggers lead to.</summary>
    public class AnimatorState
    {
        public string name;
        public AnimationClip motion;
        public StateMachineBehaviour[] behaviours = new StateMachineBehaviour[0];
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
    }

    /// <summary>What an Animator layer is playing.</summary>
    public struct AnimatorStateInfo
    {
        internal string stateName;

        public float normalizedTime { get; internal set; }
        /// <summary>
        /// Compares the bare state name exactly, while Unity also accepts the layer-qualified path
        /// such as "Base Layer.Name".
        /// </summary>
        public bool IsName(string name) { return stateName == name; }
    }

    public class Animator : Behaviour
    {
        /// <summary>The animators, updated each frame after Update.</summary>
        static readonly List<Animator> live = new List<Animator>();
        readonly List<string> triggers = new List<string>();
        AnimatorStateInfo current;
        AnimatorState entered;
        float time;
        bool restarted, ended;

        internal Animator() { live.Add(this); }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            current = new AnimatorStateInfo { stateName = stateName, normalizedTime = normalizedTime };
            AnimationClip clip = State(stateName)?.motion;
            time = clip == null ? 0f : normalizedTime * clip.length;
            restarted = true; ended = false;
        }

        AnimatorState State(string name) { return runtimeAnimatorController?.states.FirstOrDefault(s => s.name == name); }

        /// <summary>The stand-in's animation update, run by the frame after Update and coroutines.</summary>
        internal static void UpdateAll(float dt)
        {
            live.RemoveAll(a => a.destroyed);
            foreach (Animator a in live.ToList()) if (a.runtimeAnimatorController != null && a.isActiveAndEnabled) a.Advance(dt);
        }

        internal static void Reset() { live.Clear(); }

        void Advance(float dt)
        {
            if (current.stateName == null && runtimeAnimatorController.states.Count > 0) Play(runtimeAnimatorController.states[0].name);
            AnimatorState state = State(current.stateName);
            string trigger = state?.transitions.Keys.FirstOrDefault(triggers.Contains);
            if (trigger != null) { triggers.Remove(trigger); Play(state.transitions[trigger]); state = State(current.stateName); }
            if (restarted)
            {
                restarted = false;
                if (entered != null) Behave(entered, b => b.OnStateExit);
                entered = state;
                if (state != null) Behave(state, b => b.OnStateEnter);
            }
            else if (state != null) Behave(state, b => b.OnStateUpdate);
            AnimationClip clip = state?.motion;
            if (clip == null || ended) return;
            float from = time;
            time = Math.Min(time + dt, clip.length);
            ended = time >= clip.length;
            // Time stops at the clip's end, so normalizedTime never passes 1. In Unity, a looping
            // state keeps counting past 1, one whole number per loop.
            current.normalizedTime = clip.length > 0 ? time / clip.length : 1f;
            foreach (AnimationEvent e in clip.events)
                if (e.time >= from && (e.time < time || ended)) Send(clip, e);
        }

        void Behave(AnimatorState state, Func<StateMachineBehaviour, Action<Animator, AnimatorStateInfo, int>> call)
        {
            foreach (StateMachineBehaviour b in state.behaviours) Engine.Safely(() => call(b)(this, current, 0));
        }

        /// <summary>An animation event calls the method of that name on each script of the animator's object.</summary>
        void Send(AnimationClip clip, AnimationEvent e)
        {
            MonoBehaviour[] receivers = GetComponents<MonoBehaviour>().Where(mb => Engine.FindMethod(mb.GetType(), e.functionName) != null).ToArray();
            if (receivers.Length == 0) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + clip.name + "' has no receiver!");
            foreach (MonoBehaviour mb in receivers) Engine.CallLifecycle(mb, e.functionName, null);
        }

        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public bool GetBool(string name) { return triggers.Contains(name); }

        /// <summary>
        /// The layer index is ignored and every index gives the same state; Unity answers for the
        /// given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }
    }

    /// <summary>The legacy animation component: remembers the clip last played.</summary>
    public class Animation : Behaviour
    {
        string playing;

        /// <summary>
        /// Always returns true, and IsPlaying stays true until another clip is played. Unity
        /// returns false for a missing clip, and IsPlaying turns false when the clip ends.
        /// </summary>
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

    /// <summary>
    /// Only keeps its sources; unlike Unity's, it never moves its object to follow them.
    /// </summary>
    public class ParentConstraint : Behaviour
    {
        readonly List<ConstraintSource> sources = new List<ConstraintSource>();

        public int sourceCount { get { return sources.Count; } }
        public int AddSource(ConstraintSource source) { sources.Add(source); return sources.Count - 1; }
        public void RemoveSource(int index) { sources.RemoveAt(index); }
    }
}
