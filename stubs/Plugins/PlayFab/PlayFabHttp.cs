// Stand-in for the PlayFab SDK's hidden HTTP object: a DontDestroyOnLoad component that delivers each call's answer
// on a frame after the one the call was made in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayFab
{
    internal class PlayFabHttp : MonoBehaviour
    {
        static PlayFabHttp instance;

        /// <summary>Answers waiting for delivery, with the frame their call was made in.</summary>
        readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

        internal static void Send(Action answer)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("PlayFabHttp");
                go.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayFabHttp>();
            }
            instance.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
        }

        internal static void Clear()
        {
            if (instance != null) instance.pending.Clear();
        }

        void Update()
        {
            int frame = Time.frameCount;
            List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < frame);
            pending.RemoveAll(p => p.Key < frame);
            foreach (KeyValuePair<int, Action> answer in due)
            {
                // A callback that throws is logged, as the SDK does, and the other answers still go out.
                try { answer.Value(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
