// Plain stand-in for the Unity engine's built-in components and assets (Camera, AudioSource,
// AudioClip, AudioListener, Animation, ParticleSystem, Rigidbody, Sprite): no rendering, sound or
// physics; what plays is printed. Not the engine.
using System;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// An orthographic view 10 units high at 16:9, centred on the camera.
    /// </summary>
    public class Camera : Component
    {
        const float height = 10f, width = height * 16f / 9f;

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            // The camera's rotation is ignored here, whereas Unity turns the viewport offset by
            // the camera's orientation.
            return transform.position + new Vector3((position.x - 0.5f) * width, (position.y - 0.5f) * height, position.z);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        /// <summary>
        /// Here this stays true until Pause or Stop, because no clip ever ends; in Unity a clip
        /// that does not loop stops playing when it reaches its end.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (clip)
                Console.WriteLine("Sound: " + clip.name + (loop ? " (loop)" : string.Empty) + (volume == 0 ? " (volume 0)" : string.Empty));
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>
        /// volumeScale is ignored here, and so is volume in PlayClipAtPoint below; in Unity both
        /// scale how loud the sound plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            if (clip)
                Console.WriteLine("Sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
            if (clip)
                Console.WriteLine("Sound: " + clip.name + " at " + position);
        }
    }

    public class Animation : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Animation: " + gameObject.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            Console.WriteLine("Particles: " + gameObject.name + " at " + transform.position);
        }
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public bool isKinematic;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; private set; }
        public int buildIndex { get; private set; }

        public Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    /// <summary>
    /// A load takes effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return Runtime.active_scene;
        }

        public static void LoadScene(string sceneName)
        {
            int index = Runtime.Index_Of(sceneName);
            if (index < 0)
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not in the build.");
            else
                Runtime.pending_scene = index;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Runtime.pending_scene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, System.Collections.Generic.IDictionary<string, object> eventData)
        {
            string data = string.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, object> pair in eventData)
                data += " " + pair.Key + "=" + pair.Value;
            Console.WriteLine("Analytics: " + customEventName + data);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Scrollbar : Component
    {
    }

    public class Dropdown : Component
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        public int value;
        public Text captionText;
        public System.Collections.Generic.List<OptionData> options = new System.Collections.Generic.List<OptionData>();
    }
}
