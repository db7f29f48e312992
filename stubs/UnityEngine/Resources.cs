// Stand-in for Unity's assets, Resources and SceneManager (UnityEngine). Resources.Load reads
// `Resources/<name>.json` beside the program: an object whose keys are component type names, in
// order, each mapping field names to values. A string for a Component-typed field names the
// component of that type on the same object; other values are deserialized into the field. The
// result is a prefab: outside the scene until instantiated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Font : Object { }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T Load<T>(string path) where T : Object
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                loaded[path] = asset = File.Exists(file) ? Build(path, File.ReadAllText(file)) : null;
            }
            return asset as T;
        }

        static GameObject Build(string name, string json)
        {
            var go = Host.Prefab(name);
            using var doc = JsonDocument.Parse(json);
            foreach (var entry in doc.RootElement.EnumerateObject())
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(entry.Name) ?? a.GetType("UnityEngine." + entry.Name)).First(t => t != null);
                var c = go.GetComponent(type) ?? go.AddComponent(type);
                foreach (var value in entry.Value.EnumerateObject())
                {
                    var f = type.GetField(value.Name, BindingFlags.Public | BindingFlags.Instance);
                    f.SetValue(c, value.Value.ValueKind == JsonValueKind.String && typeof(Component).IsAssignableFrom(f.FieldType)
                        ? go.components.Find(x => x.GetType().Name == value.Value.GetString())
                        : value.Value.Deserialize(f.FieldType, options));
                }
            }
            return go;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            foreach (var go in Host.objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.prefab && !go.kept)
                    Host.Kill(go);
            active = sceneName;
        }
    }
}
