// Stand-in for UnityEngine.Resources: text assets from Resources/ beside the program, registered prefabs, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
        private static readonly Dictionary<(string, Type), Object> s_assets = new Dictionary<(string, Type), Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>
        /// A TextAsset reads Resources/path.json (or .txt) under the program's folder, null when
        /// there is none. A GameObject is the prefab registered for the path, else a blank one holding
        /// the script named like the path's last part (null when no script has that name); a
        /// component is taken from that GameObject. Other assets are blank ones named by the path.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            Type type = systemTypeInstance;
            string assetName = path.Substring(path.LastIndexOf('/') + 1);
            if (s_prefabs.TryGetValue(path, out GameObject prefab))
            {
                if (type.IsInstanceOfType(prefab))
                    return prefab;
                if (typeof(Component).IsAssignableFrom(type))
                    return prefab.GetComponent(type);
            }
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                foreach (string extension in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                    if (File.Exists(file))
                    {
                        TextAsset text = new TextAsset(File.ReadAllText(file));
                        text.name = assetName;
                        return text;
                    }
                }
                if (type == typeof(TextAsset))
                    return null;
            }
            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject placeholder = Placeholder(path, assetName);
                if (placeholder is null || type.IsInstanceOfType(placeholder))
                    return placeholder;
                return placeholder.GetComponent(type);
            }
            if (type.IsAbstract)
                return null;
            if (!s_assets.TryGetValue((path, type), out Object asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = assetName;
                s_assets[(path, type)] = asset;
            }
            return asset;
        }

        // A prefab that was never made: a bare object with the script of that name, as the popup
        // of that class would hold.
        private static GameObject Placeholder(string path, string assetName)
        {
            if (s_assets.TryGetValue((path, typeof(GameObject)), out Object cached))
                return (GameObject)cached;
            Type script = FindScript(assetName);
            if (script == null)
                return null;
            Engine.assetBuild++;
            GameObject go;
            try
            {
                go = new GameObject(assetName);
                go.AddComponent(script);
            }
            finally
            {
                Engine.assetBuild--;
            }
            s_assets[(path, typeof(GameObject))] = go;
            return go;
        }

        // A MonoBehaviour class of that name in the game's assembly or an assembly using it.
        private static Type FindScript(string className)
        {
            Assembly game = typeof(Object).Assembly;
            List<Assembly> assemblies = new List<Assembly> { game };
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly != game && Array.Exists(assembly.GetReferencedAssemblies(), a => a.FullName == game.FullName))
                    assemblies.Add(assembly);
            }
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (t.Name == className && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t))
                        return t;
                }
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }

        internal static void Reset()
        {
            s_prefabs.Clear();
            s_assets.Clear();
        }
    }
}
