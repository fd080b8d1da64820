// Stand-in of the Unity engine (not the engine): Time, Debug, Application, Resources and the plain
// holders of assets; the speaker is a printed line, and particles live for their duration.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float timeScale { get; set; } = 1;

        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>PERSISTENT_DATA_PATH, else a folder under the user's data folder; it is created.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ar-shooter");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the program, or null.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file, Encoding.UTF8)) { name = path } : null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Camera : Component
    {
        /// <summary>From the camera along where it looks (the centre of the view).</summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.rotation * Vector3.forward);
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Say(clip, volume * volumeScale);
        }

        public void Play(ulong delay)
        {
            Say(clip, volume);
        }

        private static void Say(AudioClip clip, float volume)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[sound] {0} at volume {1:0.00}", clip?.name, volume));
        }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Seconds of game time that the particles live after each Play.</summary>
        public float duration = 1;
        private float playedAt;

        internal override void OnCreated()
        {
            Play();
        }

        public void Play()
        {
            playedAt = Time.time;
        }

        public bool IsAlive()
        {
            return Time.time - playedAt < duration;
        }
    }
}
