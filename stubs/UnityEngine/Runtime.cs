// Stand-in for the rest of the Unity engine that the game's scripts call: logging, screen, input,
// camera, application, resources, WWW, PlayerPrefs, audio and scenes. Not a rebuild of the engine:
// the host sets Screen.width and Input.mousePosition, Resources.Load reads Resources/<path>.png
// beside the build output, PlayerPrefs is kept in memory.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        public static int width;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    // Screen points map to world points one to one.
    public class Camera
    {
        public static readonly Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Application
    {
        public static string lastOpenedURL;
        public static bool hasQuit;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
            lastOpenedURL = url;
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            hasQuit = true;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Only the texture's name is kept; rect and pivot are ignored.
            return new Sprite { name = texture.name };
        }
    }

    public class Texture2D : Object
    {
        public int width, height;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
    }

    public static class Resources
    {
        static Sprite Sprite(string file)
        {
            return new Sprite { name = Path.GetFileNameWithoutExtension(file) };
        }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            // Only a Sprite is made, so any other type gives null even when the file exists; Unity
            // loads the asset as the asked type.
            return File.Exists(file) ? Sprite(file) as T : null;
        }

        // The picture at path itself, else those in the folder at path.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> found = new List<T>();
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png"))
            {
                found.Add(Sprite(file + ".png") as T);
            }
            else if (Directory.Exists(file))
            {
                foreach (string picture in Directory.GetFiles(file, "*.png"))
                {
                    found.Add(Sprite(picture) as T);
                }
            }
            return found.ToArray();
        }
    }

    /// <summary>
    /// Reads a file:// or http:// URL when made; error holds why it failed.
    /// </summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        public readonly string url;
        public readonly byte[] bytes;
        public readonly string error;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text
        {
            get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
        }

        // Width and height come from a PNG's header.
        public Texture2D texture
        {
            get
            {
                bool png = bytes != null && bytes.Length >= 24;
                return new Texture2D
                {
                    name = Path.GetFileNameWithoutExtension(url),
                    width = png ? BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)) : 0,
                    height = png ? BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)) : 0
                };
            }
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return values.TryGetValue(key, out value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            // A key stored as a string throws InvalidCastException here, while Unity gives the
            // default value.
            return values.TryGetValue(key, out value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>
    /// LoadScene records the scene and destroys the live objects; the host builds the next scene's.
    /// </summary>
    public static class SceneManager
    {
        private static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("LoadScene " + sceneName);
            activeScene.name = sceneName;
            Engine.DestroyAll();
        }
    }
}
