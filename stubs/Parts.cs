// Stand-in for the Unity engine: components and assets that only keep state here, since drawing,
// sound output and animation playback are the engine's.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string m_state;
        public string m_trigger;
        [System.NonSerialized] public Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        public void SetBool(string p_name, bool p_value) { m_bools[p_name] = p_value; }
        public void SetTrigger(string p_name) { m_trigger = p_name; }
        /// <summary>
        /// Only records the state name and ignores duration, layer and time, where Unity blends
        /// into the state.
        /// </summary>
        public void CrossFade(string p_state, float p_duration, int p_layer = -1, float p_time = 0f) { m_state = p_state; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Rewind() { isPlaying = false; }
        public void Play() { isPlaying = true; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives any Camera found, where Unity gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity's Clear removes every point of the trail.
        /// </summary>
        public void Clear() { }
    }

    public class Material : Object
    {
        public Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
        public void SetColor(string p_name, Color p_color) { m_colors[p_name] = p_color; }
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color p_color, float p_time) { color = p_color; time = p_time; }
    }

    public class Gradient
    {
        public GradientColorKey[] colorKeys = new GradientColorKey[0];

        /// <summary>Blends the two keys around p_time; keys are sorted by time.</summary>
        public Color Evaluate(float p_time)
        {
            for (int i = 1; i < colorKeys.Length; i++)
            {
                GradientColorKey a = colorKeys[i - 1], b = colorKeys[i];
                if (p_time <= b.time)
                {
                    return Color.Lerp(a.color, b.color, (p_time - a.time) / (b.time - a.time));
                }
            }
            return colorKeys[colorKeys.Length - 1].color;
        }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads a text asset, of any extension, from the Resources folder beside the program.</summary>
        public static T Load<T>(string p_path) where T : TextAsset, new()
        {
            string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(p_path));
            // A missing folder throws here, where Unity's Resources.Load returns null.
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(p_path) + ".*"))
            {
                return new T { name = p_path, text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
