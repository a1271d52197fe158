// Stand-in for the Unity engine, not Unity's code: time, input, the window, the animator, sound and
// sprites, written from what the game's scripts and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// SetTrigger here starts the clip of that name at once. It is ignored when no such clip exists
    /// or when that clip is already playing. In Unity, a trigger only sets a parameter that the
    /// controller's transitions consume.
    /// </summary>
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1f;
    }

    public static class Input
    {
        static IDictionary<string, float> held = new Dictionary<string, float>(), before = held;
        static bool cleared;

        internal static void Next(IDictionary<string, float> inputs)
        {
            before = held;
            held = inputs ?? new Dictionary<string, float>();
            cleared = false;
        }

        public static float GetAxisRaw(string axisName) => !cleared && held.TryGetValue(axisName, out float value) ? value : 0f;

        public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0f;

        public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && !before.ContainsKey(buttonName);

        // Clears all input until the next frame.
        public static void ResetInputAxes()
        {
            cleared = true;
        }
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    // Clips are named lists of actions at times, handed over by the host.
    public class Animator : Behaviour
    {
        public Dictionary<string, (float time, Action<GameObject> action)[]> clips = new Dictionary<string, (float, Action<GameObject>)[]>();
        public string entryClip;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string playing;
        float clipTime;
        int next;
        bool begun;

        /// <summary>
        /// Animator.SetTrigger here starts the clip of that name at once. It is ignored when no
        /// such clip exists or when that clip is already playing. In Unity, a trigger only sets a
        /// parameter that the controller's transitions consume.
        /// </summary>
        public void SetTrigger(string name)
        {
            if (playing != name && clips.ContainsKey(name))
            {
                playing = name;
                clipTime = 0f;
                next = 0;
            }
        }

        // A trigger whose clip has not yet begun to play is taken back.
        public void ResetTrigger(string name)
        {
            if (playing == name && next == 0 && clipTime == 0f)
                playing = null;
        }

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out object value) && (bool)value;

        public void SetFloat(string name, float value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        internal void Advance(float deltaTime)
        {
            if (!begun && (begun = true) && entryClip != null)
                SetTrigger(entryClip);
            string clip = playing;
            if (clip == null)
                return;
            clipTime += deltaTime;
            var actions = clips[clip];
            while (playing == clip && next < actions.Length && actions[next].time <= clipTime + 1e-5f)
                actions[next++].action(gameObject);
            if (playing == clip && next == actions.Length)
                playing = null;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Host.Heard.Add(clip.name);

        /// <summary>
        /// Nothing sounds and volumeScale is ignored. Both play calls only record the clip's name
        /// in Host.Heard, where Unity would play the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) => Host.Heard.Add(clip.name);
    }

    public static class Resources
    {
        // The sound files are art the commit lacks: each load is a blank clip named after its file.
        public static Object Load(string path) => new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) };
    }

    public class SpriteRenderer : Behaviour
    {
        public bool flipX;
    }

    public class Camera : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0f, 1f);
        }
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
