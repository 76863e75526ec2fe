// Stand-in for the Unity player: starts the game (adds Boot to a new GameObject "Boot") and reads
// one command a line on standard input; README.md lists the commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Battle_Royale;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
    public static class Program
    {
        public static void Main() => Run(Console.In);

        public static void Run(TextReader input)
        {
            Engine.Reset();
            new GameObject("Boot").AddComponent<Boot>();
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
                Execute(line);
            PlayerPrefs.Save(); // as Unity writes the preferences when the application quits
        }

        public static void Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            var args = words.Skip(1).ToArray();
            switch (words[0])
            {
                case "frames":
                    for (int i = 0; i < int.Parse(args[0]) && !Engine.QuitRequested; i++) Engine.Frame();
                    break;
                case "key":
                    Input.Press(Key(args[0]));
                    Engine.Frame();
                    Input.Release(Key(args[0]));
                    Engine.Frame();
                    break;
                case "hold":
                    Input.Press(Key(args[0]));
                    break;
                case "release":
                    Input.Release(Key(args[0]));
                    break;
                case "click":
                    var button = Find(args[0], false)?.GetComponent<ButtonAdvanced>();
                    // Unity's EventSystem finds the click target by raycasting the pointer. Here
                    // the named object's ButtonAdvanced is called directly with an empty event,
                    // and a frame runs even when no button is found.
                    if (button != null) Engine.Guard(() => button.OnPointerClick(new PointerEventData()));
                    Engine.Frame();
                    break;
                case "call":
                    Call(args[0], args[1], args.Skip(2).ToArray());
                    Engine.Frame();
                    break;
                case "drag":
                    Drag(args[0], args.Skip(1).Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray());
                    break;
                case "enter":
                case "exit":
                    Trigger(args[0], args[1], words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                    Engine.Frame();
                    break;
                case "new":
                    New(args[0], args.Skip(1));
                    break;
                case "show":
                    foreach (var go in args.Length == 0 ? Engine.Roots.ToArray() : new[] { Find(args[0], false) })
                        if (go != null) Show(go.transform, 0);
                    break;
                default:
                    Console.WriteLine("ERROR: unknown command " + words[0]);
                    break;
            }
        }

        static KeyCode Key(string name) => Enum.Parse<KeyCode>(name);

        static GameObject Find(string path, bool includeHidden)
        {
            var parts = path.Split('#');
            int n = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            var found = Engine.FindAll(parts[0], includeHidden).Skip(n - 1).FirstOrDefault();
            if (found == null) Console.WriteLine("ERROR: no object " + path);
            return found;
        }

        static void Call(string path, string method, string[] args)
        {
            var go = Find(path, true);
            if (go == null) return;
            foreach (var c in go.GetComponents<Component>())
            {
                var m = c.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length >= args.Length
                    && x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length);
                if (m == null) continue;
                var values = m.GetParameters().Select((p, i) => i < args.Length ? Serializer.Read(JsonNode.Parse(args[i]), p.ParameterType, null, null) : p.DefaultValue).ToArray();
                Engine.Guard(() => m.Invoke(c, values));
                return;
            }
            Console.WriteLine("ERROR: no method " + method + " at " + path);
        }

        static void Drag(string path, float[] p)
        {
            var go = Find(path, false);
            if (go == null) return;
            var from = new Vector2(p[0], p[1]);
            var to = new Vector2(p[2], p[3]);
            // In Unity a drag spans as many frames as the pointer moves. Here it is always one
            // begin, one drag and one end event, with a frame after each and the whole move as a
            // single delta.
            foreach (var h in go.GetComponents<IBeginDragHandler>()) Engine.Guard(() => h.OnBeginDrag(new PointerEventData { position = from }));
            Engine.Frame();
            foreach (var h in go.GetComponents<IDragHandler>()) Engine.Guard(() => h.OnDrag(new PointerEventData { position = to, delta = to - from }));
            Engine.Frame();
            foreach (var h in go.GetComponents<IEndDragHandler>()) Engine.Guard(() => h.OnEndDrag(new PointerEventData { position = to }));
            Engine.Frame();
        }

        static void Trigger(string path, string otherPath, string message)
        {
            var go = Find(path, false);
            var other = Find(otherPath, false)?.GetComponent<Collider>();
            if (go == null || other == null) return;
            // Unity raises trigger messages from its physics step when colliders overlap. Here
            // they go straight to every MonoBehaviour on the first object, with the second
            // object's Collider as the argument.
            foreach (var b in go.GetComponents<MonoBehaviour>()) Engine.Send(b, message, other);
        }

        static void New(string path, System.Collections.Generic.IEnumerable<string> specs)
        {
            var names = path.Split('/');
            Transform parent = null;
            int start = 0;
            for (int i = names.Length - 1; i > 0 && parent == null; i--)
                if (Engine.FindAll(string.Join("/", names.Take(i)), true).FirstOrDefault() is GameObject found)
                {
                    parent = found.transform;
                    start = i;
                }
            for (; start < names.Length - 1; start++)
            {
                var missing = new GameObject(names[start]);
                missing.transform.SetParent(parent, false);
                parent = missing.transform;
            }
            var json = new JsonObject();
            foreach (var spec in specs)
            {
                int eq = spec.IndexOf('=');
                json[eq < 0 ? spec : spec.Substring(0, eq)] = eq < 0 ? new JsonObject() : JsonNode.Parse(spec.Substring(eq + 1));
            }
            Engine.Guard(() => Engine.AddToScene(Serializer.BuildPrefab(json, names[names.Length - 1]), parent));
        }

        static void Show(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf) return;
            var line = new string(' ', depth * 2) + t.gameObject.name;
            if (t.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            if (t.GetComponent<MeshRenderer>()?.material is Material material && material != null) line += " [" + material.name + "]";
            if (t.GetComponent<AudioSource>() is { enabled: false }) line += " (off)";
            if (t.localPosition != Vector3.zero) line += " pos " + t.localPosition;
            if (t.localRotation.eulerAngles != Vector3.zero) line += " rot " + t.localRotation.eulerAngles;
            Console.WriteLine(line);
            for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), depth + 1);
        }
    }
}
