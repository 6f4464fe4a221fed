// Stand-in for the Unity engine, which is not rebuilt: only the members that the scripts call, plus
// GameObject.Find and SendMessage, through which the host (a Java plug-in, the example, a test)
// reaches a script, private methods included, as in Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Only a null reference tests false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object exists)
        {
            return !ReferenceEquals(exists, null);
        }
    }

    public class Component : Object
    {
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        private static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public string name;

        public GameObject(string name)
        {
            this.name = name;
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Returns the first object created with that name, with no notion of active; Unity's Find
        /// returns only active objects.
        /// </summary>
        public static GameObject Find(string name)
        {
            return scene.Find(gameObject => gameObject.name == name);
        }

        /// <summary>
        /// A method found on no component is silently skipped, where Unity's default options log an
        /// error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
        }
    }

    public class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum SystemLanguage
    {
        ChineseSimplified,
        ChineseTraditional,
        English,
        Japanese,
        Korean
    }

    public static class Application
    {
        // false: a device build.
        public static bool isEditor { get; set; }

        public static string persistentDataPath { get; set; } = Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistentData")).FullName;

        // Read from the machine's UI culture.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "ja":
                        return SystemLanguage.Japanese;
                    case "ko":
                        return SystemLanguage.Korean;
                    case "zh":
                        return culture.Name == "zh-TW" || culture.Name == "zh-HK" || culture.Name.StartsWith("zh-Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default:
                        return SystemLanguage.English;
                }
            }
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        internal TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }
    }

    public static class Resources
    {
        // The Resources folder beside the program; a test may point it at its own files.
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Finds only .txt files under root; Unity's Resources.Load resolves any asset type packed
        /// in the build.
        /// </summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(root, path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllBytes(file)) : null;
        }
    }

    // Here a bundle is a zip archive whose entries are named by asset path.
    public class AssetBundle : Object
    {
        private readonly ZipArchive archive;

        private AssetBundle(ZipArchive archive)
        {
            this.archive = archive;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            return new AssetBundle(new ZipArchive(new MemoryStream(binary)));
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            ZipArchiveEntry entry = archive.GetEntry(name);
            if (entry == null)
            {
                return null;
            }
            using (MemoryStream content = new MemoryStream())
            {
                entry.Open().CopyTo(content);
                return new TextAsset(content.ToArray()) as T;
            }
        }
    }
}
