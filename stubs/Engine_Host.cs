// Plain stand-in for the engine's player: the small entry point through which a host program (the
// example, the tests) registers the scenes, loads the first and steps the frames. Not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine_Host
    {
        public const float frame_time = 1f / 60f;

        public static bool quit_called { get { return Runtime.quit_called; } }

        /// <summary>
        /// Scenes are built in code: build creates the scene's objects and wires their fields.
        /// </summary>
        public static void Register_Scene(int build_index, string name, Action build)
        {
            Runtime.scenes[build_index] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>
        /// Reads the PlayerPrefs from the file, when one is named; Save writes them back to it.
        /// </summary>
        public static void Start(string prefs_file)
        {
            PlayerPrefs.Load(prefs_file);
        }

        public static void Load_First()
        {
            foreach (int index in Runtime.scenes.Keys)
            {
                Runtime.Load_Scene(index);
                return;
            }
        }

        public static void Step(KeyCode key = KeyCode.None)
        {
            Runtime.Step(key, frame_time);
        }

        public static List<GameObject> Roots()
        {
            return Runtime.objects.FindAll(go => go.transform.parent == null);
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs()
        {
            return PlayerPrefs.values;
        }
    }
}
