// Stand-in for the rest of the Unity engine (UnityEngine) that the scripts call: time, screen,
// camera projection, saved preferences, scene loading, and the animation, sound and particle
// components, which only remember what they were told to play. No renderer, no sound, no editor.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.gameTime; } }
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
                return g == null ? null : g.GetComponent<Camera>();
            }
        }

        /// <summary>A perspective projection: x and y from 0 to 1 across the view, z the depth in front.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * (Math.Abs(p.z) < 1e-5f ? 1e-5f : p.z);
            return new Vector3(0.5f + p.x / (h * Screen.width / Screen.height) / 2, 0.5f + p.y / h / 2, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    /// <summary>Kept in a file, as a device keeps them; UseFile points them at another one.</summary>
    public static class PlayerPrefs
    {
        static string path = "game.prefs";
        static Dictionary<string, string> values;

        public static void UseFile(string file)
        {
            path = file;
            values = null;
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void Save() { File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The scene is swapped at the end of the frame.</summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.pendingLoad = () =>
            {
                SceneManagement.SceneManager.LoadScene(name);
                operation.isDone = true;
            };
            return operation;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AnimationState
    {
        public float speed = 1;
        public float length = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name makes a new state here; Unity gives null for a clip the
                // component does not have.
                if (!states.ContainsKey(name)) states[name] = new AnimationState();
                return states[name];
            }
        }
        /// <summary>
        /// Both only record the name, so IsPlaying stays true until another clip starts; in Unity a
        /// clip ends after its length unless it loops, and CrossFade blends over time.
        /// </summary>
        public void Play(string animation) { playing = animation; }
        public void CrossFade(string animation) { playing = animation; }
        public bool IsPlaying(string name) { return playing == name; }
    }

    public class Animator : Behaviour
    {
        public void Stop() { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop here; Unity's turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class LineRenderer : Component { }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;
        public RequireComponent(Type requiredComponent) { type = requiredComponent; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scenes the host registers: each a builder that makes the scene's objects.</summary>
    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string name, Action build) { builders[name] = build; }

        /// <summary>Unloads the current scene and builds the named one; an unknown name gives an empty scene.</summary>
        public static void LoadScene(string name)
        {
            // The swap happens at once here; Unity's LoadScene completes in the next frame and,
            // for a scene not in the build, logs an error and keeps the current one.
            Engine.Clear();
            Application.loadedLevelName = name;
            if (builders.TryGetValue(name, out Action build)) build();
        }
    }
}
