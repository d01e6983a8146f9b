// Stand-in for the host side of the Unity player: scene registration, prefabs (templates outside the
// scene), the frame loop driven by commands, the player's taps, presses, drags, values and tilt, and a
// plain print of what a player sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace StandIn
{
    public static class Host
    {
        public static TextWriter Out = Console.Out;
        public static int Errors;
        public static bool QuitRequested;
        static Dictionary<GameObject, PointerEventData> pressed = new Dictionary<GameObject, PointerEventData>();

        public static void Print(string line) { Out.WriteLine(line); }

        /// <summary>Registers a scene builder for every scene name that matches.</summary>
        public static void RegisterScene(Func<string, bool> matches, Action<string> build)
        {
            Engine.scenes.Add(new KeyValuePair<Func<string, bool>, Action<string>>(matches, build));
        }

        /// <summary>A template object: it takes no part in the scene until it is instantiated.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            Engine.roots.Remove(go);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Loads the first scene and runs the frames that build and start it.</summary>
        public static void Begin(string scene)
        {
            SceneManager.LoadScene(scene);
            Frame();
            Frame();
        }

        public static void Frame() { Engine.Frame(); }

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.step));
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        /// <summary>Runs one command; false once the program is to end.</summary>
        public static bool Execute(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return !QuitRequested;
            string arg = w.Length > 1 ? w[1] : "";
            float number = 0;
            bool hasNumber = w.Length > 1 && float.TryParse(w[w.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            switch (w[0])
            {
                case "tap": Report(Tap(arg)); break;
                case "press": Report(Press(arg)); break;
                case "release": Report(Release(arg)); break;
                case "drag": Report(hasNumber && w.Length > 2 ? Drag(arg, number) : "usage: drag NAME DX"); break;
                case "set": Report(hasNumber && w.Length > 2 ? Set(arg, number) : "usage: set NAME VALUE"); break;
                case "tilt": Report(hasNumber ? Tilt(number) : "usage: tilt X"); break;
                case "wait": Wait(hasNumber ? number : 0); return !QuitRequested;
                case "screen": Print(ScreenText()); break;
                case "quit": QuitRequested = true; return false;
                default: Print("commands: tap NAME, press NAME, release NAME, drag NAME DX, set NAME VALUE, tilt X, wait SECONDS, screen, quit"); break;
            }
            Frame();
            return !QuitRequested;
        }

        static void Report(string problem) { if (problem != null) Print(problem); }

        /// <summary>Reads commands until quit or the end of input, then ends the program as a phone app ends.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!QuitRequested && (line = input.ReadLine()) != null) Execute(line);
            Quit();
        }

        public static void Quit()
        {
            QuitRequested = true;
            Application.RaiseQuitting();
        }

        // ---- what the player does ----

        /// <summary>A tap: pointer down and up on the button, then its click when it can be clicked.</summary>
        public static string Tap(string name)
        {
            Button b = Find<Button>(name);
            if (b == null) return "no button " + name + " on screen";
            if (!b.image.raycastTarget) return name + " does not take taps";
            if (Covered(b)) return name + " lies under another button";
            bool clickable = b.enabled && b.interactable;
            PointerEventData e = new PointerEventData { pointerPress = b.gameObject };
            IPointerDownHandler[] downs = b.GetComponents<IPointerDownHandler>();
            foreach (IPointerDownHandler h in downs) h.OnPointerDown(e);
            foreach (IPointerUpHandler h in b.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
            if (clickable) b.onClick.Invoke();
            return clickable || downs.Length > 0 ? null : name + " cannot be tapped";
        }

        public static string Press(string name)
        {
            GameObject go = FindObject(name);
            if (go == null) return "nothing named " + name + " on screen";
            Graphic g = go.GetComponent<Graphic>();
            if (g != null && !g.raycastTarget) return name + " does not take presses";
            PointerEventData e = new PointerEventData { pointerPress = go };
            pressed[go] = e;
            foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(e);
            return null;
        }

        public static string Release(string name)
        {
            GameObject go = pressed.Keys.FirstOrDefault(k => k.name == name) ?? FindObject(name);
            if (go == null) return "nothing named " + name + " on screen";
            PointerEventData e;
            if (!pressed.TryGetValue(go, out e)) return name + " is not pressed";
            pressed.Remove(go);
            foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(e);
            return null;
        }

        /// <summary>Drags the pointer sideways over the object by dx pixels; it stays pressed until released.</summary>
        public static string Drag(string name, float dx)
        {
            GameObject go = pressed.Keys.FirstOrDefault(k => k.name == name);
            if (go == null)
            {
                string problem = Press(name);
                if (problem != null) return problem;
                go = pressed.Keys.First(k => k.name == name);
            }
            PointerEventData e = pressed[go];
            e.delta = new Vector2(dx, 0);
            e.position = e.position + e.delta;
            foreach (IDragHandler h in go.GetComponents<IDragHandler>()) h.OnDrag(e);
            return null;
        }

        public static string Set(string name, float value)
        {
            Slider s = Find<Slider>(name);
            if (s != null && s.interactable) { s.value = value; return null; }
            Dropdown d = Find<Dropdown>(name);
            if (d != null && d.interactable) { d.value = (int)value; return null; }
            return "no slider or dropdown " + name + " on screen";
        }

        public static string Tilt(float x)
        {
            Input.tilt = new Vector3(x, Input.tilt.y, Input.tilt.z);
            return null;
        }

        // ---- finding what is on screen ----

        static List<T> OnScreen<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Engine.ActiveObjects())
            {
                T c = go.GetComponent<T>();
                if (c != null) list.Add(c);
            }
            return list;
        }

        /// <summary>NAME, or NAME#k for the k-th of several with the same name.</summary>
        static T Find<T>(string name) where T : Component
        {
            int k = 1;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
            else k = 1;
            List<T> all = OnScreen<T>().Where(c => c.name == name).ToList();
            return k >= 1 && k <= all.Count ? all[k - 1] : null;
        }

        static GameObject FindObject(string name)
        {
            List<GameObject> all = Engine.ActiveObjects().Where(g => g.name == name).ToList();
            return all.FirstOrDefault(g => g.GetComponent<IPointerDownHandler>() != null) ?? all.FirstOrDefault();
        }

        /// <summary>What a player sees: the texts, pictures, buttons and controls of every active panel,
        /// and the models shown on a panel, grouped under the script that owns them. Buttons that cannot
        /// be tapped are marked "(off)", tinted pictures and painted models with their colour.</summary>
        public static string ScreenText()
        {
            List<GameObject> shown = Engine.ActiveObjects().ToList();
            List<GameObject> groups = new List<GameObject>();
            Dictionary<GameObject, List<string>> texts = new Dictionary<GameObject, List<string>>();
            Dictionary<GameObject, List<string>> buttons = new Dictionary<GameObject, List<string>>();
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (GameObject go in shown)
            {
                string entry = null, button = null;
                Text t = go.GetComponent<Text>();
                if (t != null && t.text.Length > 0) entry = go.name + ": " + t.text.Replace("\n", " ");
                Image img = go.GetComponent<Image>();
                if (img != null && img.sprite != null && entry == null) entry = go.name + ": [" + img.sprite.name + "]" + Tint(img.color);
                Renderer r = go.GetComponent<Renderer>();
                if (r != null && r.sharedMaterial != null && go.transform.root.GetComponent<CanvasScaler>() != null)
                    entry = go.name + ": [" + r.sharedMaterial.name + "]" + Tint(r.sharedMaterial.color);
                Slider s = go.GetComponent<Slider>();
                if (s != null) entry = go.name + ": " + s.value.ToString("0.00", CultureInfo.InvariantCulture);
                Dropdown d = go.GetComponent<Dropdown>();
                if (d != null) entry = go.name + ": " + (d.value < d.options.Count ? d.options[d.value].text : d.value.ToString());
                Button b = go.GetComponent<Button>();
                if (b != null)
                {
                    string label = Numbered(go.name, shown.Count(g => g.name == go.name && g.GetComponent<Button>() != null), seen);
                    button = b.enabled && b.interactable && b.image.raycastTarget && !Covered(b) ? label : label + "(off)";
                }
                if (entry == null && button == null) continue;
                GameObject group = GroupOf(go, b != null);
                if (!texts.ContainsKey(group))
                {
                    groups.Add(group);
                    texts[group] = new List<string>();
                    buttons[group] = new List<string>();
                }
                if (entry != null) texts[group].Add(entry);
                if (button != null) buttons[group].Add(button);
            }
            StringBuilder sb = new StringBuilder();
            sb.Append("=== screen (" + SceneManager.GetActiveScene().name + ") ===");
            Dictionary<string, int> headings = new Dictionary<string, int>();
            foreach (GameObject g in groups)
            {
                sb.AppendLine().Append("[" + Numbered(g.name, groups.Count(x => x.name == g.name), headings) + "]");
                if (texts[g].Count > 0) sb.AppendLine().Append("  " + string.Join(" | ", texts[g]));
                if (buttons[g].Count > 0) sb.AppendLine().Append("  buttons: " + string.Join(" ", buttons[g]));
            }
            return sb.ToString();
        }

        static string Numbered(string name, int count, Dictionary<string, int> seen)
        {
            if (count < 2) return name;
            seen[name] = seen.TryGetValue(name, out int k) ? k + 1 : 1;
            return name + "#" + seen[name];
        }

        /// <summary>A colour by name: none for white, "dim" for greys, else the channels near the strongest.</summary>
        static string Tint(Color c)
        {
            if (c.r > 0.9f && c.g > 0.9f && c.b > 0.9f) return "";
            if (Math.Abs(c.r - c.g) < 0.1f && Math.Abs(c.g - c.b) < 0.1f) return c.r < 0.1f ? " (black)" : " (dim)";
            float strong = Math.Max(c.r, Math.Max(c.g, c.b)) * 0.7f;
            string[] names = { "red", "green", "yellow", "blue", "magenta", "cyan", "dim" };
            return " (" + names[(c.r >= strong ? 1 : 0) + (c.g >= strong ? 2 : 0) + (c.b >= strong ? 4 : 0) - 1] + ")";
        }

        /// <summary>Unity's UI gives a tap to the topmost graphic: an active button inside this one is
        /// drawn over it and takes its taps.</summary>
        static bool Covered(Button b)
        {
            return b.GetComponentsInChildren<Button>().Any(inner => inner != b && inner.image.raycastTarget);
        }

        /// <summary>The nearest object above (or the button itself) that carries a script of the game
        /// other than an input handler.</summary>
        static GameObject GroupOf(GameObject go, bool self)
        {
            for (Transform t = self ? go.transform : go.transform.parent; t != null; t = t.parent)
            {
                foreach (Component c in t.gameObject.GetComponents<MonoBehaviour>())
                {
                    string ns = c.GetType().Namespace;
                    if ((ns == null || !ns.StartsWith("UnityEngine")) && !(c is IEventSystemHandler)) return t.gameObject;
                }
            }
            return go.transform.root.gameObject;
        }
    }
}
