// Stand-in for Unity: asset loading; a key naming a file under Assets/ gives a TextAsset of it (a .asset file: the ScriptableObject its m_Script names; a .prefab file: a placeholder prefab holding the scripts its m_Script lines name), any other key a blank placeholder of the asked type (a prefab named like a MonoBehaviour class of the program carries that script).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    public static class Assets
    {
        private static Dictionary<string, string> byPath;
        private static Dictionary<string, string> byName;
        private static Dictionary<string, string> viewData;

        /// <summary>
        /// Loads an asset: a TextAsset (or an untyped load) of a file found under Assets/ by the key (path relative to Assets/,
        /// with or without its extension, or the bare file name); otherwise a blank placeholder of the type.
        /// </summary>
        public static Object Load(Type type, string key)
        {
            type ??= typeof(Object);
            string file = FindFile(key);
            if ((type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && file != null && !IsViewData(file)
                && viewData.TryGetValue(StripExtension(Path.GetFileName(Normalize(key))), out var data) && data != null)
                file = data;
            if (file != null && file.EndsWith(".asset") && ScriptOf(file) is Type script && type.IsAssignableFrom(script))
                return Blank(script, NameOf(key));
            if (file != null && file.EndsWith(".prefab") && (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)))
            {
                var prefab = Prefab(NameOf(key), file);
                return type == typeof(Object) || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            if ((type == typeof(TextAsset) || type == typeof(Object)) && file != null)
                return TextAsset.FromBytes(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            if (type == typeof(Object))
                type = typeof(GameObject);
            return Blank(type, NameOf(key));
        }

        /// <summary>The ScriptableObject type named by the "m_Script: Namespace.Type" line of a .asset file, or null.</summary>
        private static Type ScriptOf(string file)
        {
            foreach (var line in File.ReadLines(file))
                if (line.Trim().StartsWith("m_Script:"))
                {
                    string name = line.Trim().Substring(9).Trim();
                    foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                        if (a.GetType(name) is Type t && typeof(ScriptableObject).IsAssignableFrom(t))
                            return t;
                }
            return null;
        }

        public static T Load<T>(string key) where T : Object => Load(typeof(T), key) as T;

        /// <summary>The full path of the file under Assets/ the key names, or null.</summary>
        public static string FindFile(string key)
        {
            if (string.IsNullOrEmpty(key))
                return null;
            if (Path.IsPathRooted(key) && File.Exists(key))
                return key;
            Index();
            string k = Normalize(key);
            if (k.StartsWith("assets/"))
                k = k.Substring(7);
            if (byPath.TryGetValue(k, out var f))
                return f;
            string noExt = StripExtension(k);
            if (byPath.TryGetValue(noExt, out f))
                return f;
            string name = StripExtension(Path.GetFileName(k));
            return byName.TryGetValue(name, out f) ? f : null;
        }

        private static string Normalize(string key) => key.Replace('\\', '/').TrimStart('/').ToLowerInvariant();

        private static string StripExtension(string path)
        {
            int slash = path.LastIndexOf('/');
            int dot = path.LastIndexOf('.');
            return dot > slash + 1 ? path.Substring(0, dot) : path;
        }

        private static string NameOf(string key)
        {
            if (string.IsNullOrEmpty(key))
                return "";
            return Path.GetFileNameWithoutExtension(key.Replace('\\', '/').TrimEnd('/'));
        }

        private static void Index()
        {
            if (byPath != null)
                return;
            var paths = new Dictionary<string, string>();
            var names = new Dictionary<string, string>();
            var views = new Dictionary<string, string>();
            var root = EngineLoop.AssetsRoot;
            if (Directory.Exists(root))
                foreach (var file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                {
                    string rel = Normalize(Path.GetRelativePath(root, file));
                    paths[rel] = file;
                    paths.TryAdd(StripExtension(rel), file);
                    string name = StripExtension(Path.GetFileName(rel));
                    if (IsViewData(file))
                        views[name] = views.ContainsKey(name) ? null : file;
                    // A bare name two files share names neither, but a prefab's view data leaves it to the
                    // other file (a table named like a window's prefab); a prefab asked for by it still
                    // gets the view data.
                    if (!names.TryGetValue(name, out var had) || had == file)
                        names[name] = file;
                    else if (had != null && IsViewData(had) != IsViewData(file))
                        names[name] = IsViewData(had) ? file : had;
                    else
                        names[name] = null;
                }
            foreach (var kv in new List<KeyValuePair<string, string>>(names))
                if (kv.Value == null)
                    names.Remove(kv.Key);
            byName = names;
            viewData = views;
            byPath = paths;
        }

        private static bool IsViewData(string file) => file.EndsWith(".prefab");

        /// <summary>
        /// A placeholder prefab; named like a MonoBehaviour class of the program (by its simple name, one class only), it carries
        /// that script on its root, as the prefab of a panel carries the panel's script (its lifecycle runs on the instances).
        /// With a .prefab file (view data) it holds the scripts that the file's "m_Script: Type" lines name instead: on the root,
        /// or on the child of the path ("a/b:") the line stands under (a script that a field of its parent grew there is that
        /// one); a "field: [a, b]" line after a script fills that list or array field, a "member: value" line sets that number,
        /// enum value or reference (an engine script, such as a cell's LayoutElement or an Animation, is named by its class name
        /// too; "m_Script: RectTransform" names the object's own rect, whose vector properties its lines set; "m_IsActive: 0" leaves
        /// the object inactive, as the prefab held it).
        /// </summary>
        private static GameObject Prefab(string name, string file = null)
        {
            var go = new GameObject(name ?? "", true, true) { placeholder = true };
            if (file == null && ScriptNamed(name) is Type script)
                EngineLoop.AddComponent(go, script, true, true);
            var at = go.transformRef;
            Component heldScript = null;
            foreach (var line in file == null ? Array.Empty<string>() : File.ReadAllLines(file))
            {
                string l = line.Trim();
                if (l == "m_Script: RectTransform")
                    heldScript = at;
                else if (l == "m_IsActive: 0")
                    at.gameObjectRef.SetActiveSilently(false);
                else if (l.StartsWith("m_Script:") && (ScriptNamed(l.Substring(9).Trim()) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + l.Substring(9).Trim())
                    ?? typeof(Object).Assembly.GetType("UnityEngine." + l.Substring(9).Trim())) is Type held)
                    heldScript = Array.Find(at.gameObjectRef.GetComponents(held), c => c.GetType() == held) ?? EngineLoop.AddComponent(at.gameObjectRef, held, true, true);
                else if (l.EndsWith("]") && heldScript != null)
                    SetList(heldScript, at, l.Substring(0, l.IndexOf(':')), l.Substring(l.IndexOf('[') + 1).TrimEnd(']').Split(','));
                else if (l.EndsWith(":") && !l.StartsWith("#"))
                    at = go.transformRef.Find(l.TrimEnd(':'));
                else if (heldScript != null && l.Contains(": {x: "))
                    SetVector(heldScript, l);
                else if (heldScript != null && l.Contains(": ") && !l.StartsWith("#"))
                    SetValue(heldScript, l.Substring(0, l.IndexOf(':')), l.Substring(l.IndexOf(':') + 1).Trim());
            }
            return go;
        }

        /// <summary>
        /// A list or array field of the script ("field: [a, b]"): the components of its element type on those objects (paths
        /// from the script's object, ".." its parent), or the objects themselves; of assets (sprites), those the keys load. A reference field ("field: [a]")
        /// takes the object at the path.
        /// </summary>
        private static void SetList(Component script, Transform at, string field, string[] paths)
        {
            var f = script.GetType().GetField(field.Trim(), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            if (!f.FieldType.IsArray && !typeof(System.Collections.IList).IsAssignableFrom(f.FieldType))
            {
                // One reference ("field: [path]"): the object at that path, in place of the placeholder the field grew.
                var one = at.Find(paths[0].Trim());
                var grown = (f.GetValue(script) as Component)?.gameObjectRef ?? f.GetValue(script) as GameObject;
                if (grown != null && grown.transformRef.parentRef == at && grown != one.gameObjectRef)
                    UnityEngine.Object.DestroyImmediate(grown);
                f.SetValue(script, f.FieldType == typeof(GameObject) ? one.gameObjectRef : (object)one.gameObjectRef.GetComponent(f.FieldType));
                return;
            }
            var element = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
            var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (var path in paths)
                list.Add(element == typeof(GameObject) ? at.Find(path.Trim()).gameObjectRef
                    : typeof(Component).IsAssignableFrom(element) ? at.Find(path.Trim()).gameObjectRef.GetComponent(element) : Load(element, path.Trim()));
            if (f.FieldType.IsArray)
            {
                // The placeholder that the empty array grew gives way to the objects named here.
                foreach (var grown in ((Array)f.GetValue(script) ?? Array.Empty<Component>()).OfType<Object>())
                    UnityEngine.Object.DestroyImmediate(grown as GameObject ?? ((Component)grown).gameObjectRef);
                var array = Array.CreateInstance(element, list.Count);
                list.CopyTo(array, 0);
                f.SetValue(script, array);
            }
            else
                f.SetValue(script, list);
        }

        /// <summary>
        /// A "member: value" line (a member of a [Serializable] field as "field.member"): a number the prefab held (a layout
        /// element's preferredHeight), a curve's keys, or the asset it referred to, as the key loads it (a scroll rect's cell prefab: its view
        /// data if a .prefab file has that name, else a blank placeholder).
        /// </summary>
        private static void SetValue(Component script, string path, string value)
        {
            object owner = script;
            var names = path.Trim().Split('.');
            const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
            for (int i = 0; i < names.Length; i++)
                for (var t = owner.GetType(); t != null; t = t.BaseType)
                {
                    var f = t.GetField(names[i], flags);
                    var p = f == null ? t.GetProperty(names[i], flags) : null;
                    if (f == null && p == null)
                        continue;
                    if (i < names.Length - 1)
                        owner = f != null ? f.GetValue(owner) : p.GetValue(owner);
                    else
                    {
                        var type = f != null ? f.FieldType : p.PropertyType;
                        object v = type.IsEnum ? Enum.Parse(type, value) : type.IsPrimitive ? Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture)
                            : type == typeof(AnimationCurve) ? Curve(value) : Load(type, value);
                        if (f != null)
                            f.SetValue(owner, v);
                        else
                            p.SetValue(owner, v);
                    }
                    break;
                }
        }

        /// <summary>A curve's keys, each its time and value ("0 0, 1 1"), flat at each key.</summary>
        private static AnimationCurve Curve(string keys) => new AnimationCurve(Array.ConvertAll(keys.Split(','), key =>
        {
            var n = Array.ConvertAll(key.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries), k => float.Parse(k, System.Globalization.CultureInfo.InvariantCulture));
            return new Keyframe(n[0], n[1]);
        }));

        /// <summary>A "field: {x: 1, y: 2}" line: the value the prefab held in a vector field of the script above it (of a rect: its property).</summary>
        private static void SetVector(Component script, string line)
        {
            string name = line.Substring(0, line.IndexOf(':'));
            var parts = line.Substring(line.IndexOf('{') + 1).TrimEnd('}').Split(',');
            float Part(int i) => float.Parse(parts[i].Substring(parts[i].IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture);
            for (var t = script.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) is System.Reflection.FieldInfo f)
                {
                    f.SetValue(script, f.FieldType == typeof(Vector2) ? new Vector2(Part(0), Part(1)) : (object)new Vector3(Part(0), Part(1), Part(2)));
                    return;
                }
                else if (script is RectTransform && t.GetProperty(name) is System.Reflection.PropertyInfo p)
                {
                    p.SetValue(script, new Vector2(Part(0), Part(1)));
                    return;
                }
        }

        private static Dictionary<string, Type> scripts;
        private static int scriptsFrom;

        /// <summary>The MonoBehaviour class of that simple name in the assemblies built against the engine, or null (none, or several).</summary>
        private static Type ScriptNamed(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (scripts == null || scriptsFrom != assemblies.Length)
            {
                var engine = typeof(Object).Assembly;
                var found = new Dictionary<string, Type>();
                foreach (var a in assemblies)
                {
                    if (a == engine || a.IsDynamic || !Array.Exists(a.GetReferencedAssemblies(), r => r.Name == engine.GetName().Name))
                        continue;
                    Type[] types;
                    try
                    {
                        types = a.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException e)
                    {
                        types = Array.FindAll(e.Types, t => t != null);
                    }
                    foreach (var t in types)
                    {
                        if (!typeof(MonoBehaviour).IsAssignableFrom(t) || t.IsAbstract || t.ContainsGenericParameters)
                            continue;
                        found[t.Name] = found.ContainsKey(t.Name) ? null : t;
                    }
                }
                scripts = found;
                scriptsFrom = assemblies.Length;
            }
            return scripts.TryGetValue(name, out var script) ? script : null;
        }

        /// <summary>
        /// A blank asset of the type: a placeholder prefab (GameObject) that grows what its scripts ask for, a placeholder
        /// prefab holding the component for a component type, a new ScriptableObject, or an empty engine object.
        /// A placeholder prefab has a RectTransform (a Transform to 3D code), so UI code finds one too.
        /// </summary>
        public static Object Blank(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
                return Prefab(name);
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = Prefab(name);
                return type.IsAbstract ? null : go.GetComponent(type);
            }
            if (type.IsAbstract || type.IsInterface)
                return null;
            Object o;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
                o = ScriptableObject.CreateInstance(type);
            else
            {
                var ctor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, Type.EmptyTypes, null);
                o = ctor != null ? (Object)ctor.Invoke(null) : ((Object)RuntimeHelpers.GetUninitializedObject(type)).ShallowClone();
            }
            o.name = name ?? "";
            return o;
        }
    }
}
