// Stand-in for the Unity engine, not Unity: the frame loop, scene loading, time, saved prefs, and the
// camera, light, sound and art components the scripts touch. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
        /// <summary>The 0.02 s fixed step, scaled.</summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public static class Application
    {
        /// <summary>What the host builds for each scene name.</summary>
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static string pending;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { pending = name; }

        /// <summary>Drops the current scene's objects and builds the scene of that name.</summary>
        public static void OpenLevel(string name)
        {
            GameObject.all.Clear();
            Component.all.Clear();
            Physics.Forget();
            levels[name]();
        }

        /// <summary>Runs one frame: Start, then FixedUpdate, agents and triggers while time runs, then Update.</summary>
        public static void RunFrame()
        {
            Time.frameCount++;
            StartPass();
            if (Time.timeScale > 0)
            {
                foreach (MonoBehaviour m in Running()) m.SendMessage("FixedUpdate");
                foreach (NavMeshAgent agent in Component.all.OfType<NavMeshAgent>().ToArray()) agent.Walk();
                Physics.TriggerPass();
            }
            StartPass();
            foreach (MonoBehaviour m in Running()) m.SendMessage("Update");
            if (pending != null)
            {
                string name = pending;
                pending = null;
                OpenLevel(name);
            }
        }

        static MonoBehaviour[] Running()
        {
            return Component.all.OfType<MonoBehaviour>().Where(m => m.started && m.isActiveAndEnabled).ToArray();
        }

        static void StartPass()
        {
            foreach (MonoBehaviour m in Component.all.OfType<MonoBehaviour>().Where(m => !m.started && m.isActiveAndEnabled).ToArray())
            {
                m.started = true;
                m.SendMessage("Start");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
    }

    /// <summary>Kept in memory, read on first use from PlayerPrefs.txt in the working folder and written there by Save.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file)
                        ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key) { return Values.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class RenderSettings
    {
        public static float fogStartDistance;
        public static float fogEndDistance;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Light : Behaviour { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    /// <summary>Nothing is heard: isPlaying holds from Play until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public AudioClip lastClip;
        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { lastClip = clip; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        /// <summary>Its object is active and within half the field of view of an enabled camera on an active object.</summary>
        public bool isVisible
        {
            get
            {
                return gameObject.activeInHierarchy && Component.all.OfType<Camera>().Any(c => c.isActiveAndEnabled && Sees(c));
            }
        }

        bool Sees(Camera camera)
        {
            Vector3 to = transform.position - camera.transform.position, f = camera.transform.forward;
            double cos = (to.x * f.x + to.y * f.y + to.z * f.z) / (to.magnitude * f.magnitude);
            return Math.Acos(Math.Max(-1, Math.Min(1, cos))) * 180 / Math.PI <= camera.fieldOfView / 2;
        }
    }
}
