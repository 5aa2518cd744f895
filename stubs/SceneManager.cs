// Stand-in for the Unity engine's scene loading: the host registers a builder for each scene name
// in place of the engine's scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Dictionary<string, Action> m_builders = new Dictionary<string, Action>();
        static string _pending;

        /// <summary>The scene loads at the start of the next frame, as in the engine.</summary>
        public static void LoadScene(string p_name)
        {
            _pending = p_name;
        }

        internal static void LoadPending()
        {
            string name = _pending;
            if (name != null)
            {
                _pending = null;
                foreach (GameObject g in Engine._objects.ToArray())
                {
                    if (g.transform.parent == null && !g._keep)
                    {
                        Engine.DestroyNow(g);
                    }
                }
                m_builders[name]();
            }
        }
    }
}
