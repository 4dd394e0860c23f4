// Stand-in for the engine's input and screen: a typed player. Each line is one command acting on the active
// scene as the pointer, keyboard and UI would (ExecuteEvents' handler search, OnMouse* messages); one frame
// runs after it. `show` prints the active hierarchy with what a user would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace UnityEngine
{
    public static class Player
    {
        class Refusal : Exception { public Refusal(string m) : base(m) { } }

        // Each command's syntax; its words after the first are its arguments.
        static readonly string[] syntax = { "click NAME[#N]", "press NAME[#N]", "release NAME[#N]", "enter NAME[#N]", "exit NAME[#N]",
            "drag FROM TO", "type NAME TEXT", "key KEY", "slide NAME VALUE", "select NAME INDEX", "wait SECONDS", "show [NAME]", "quit" };
        static GameObject held;

        // Runs commands until the input ends or the game (or `quit`) asks the player to stop.
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                var said = Execute(line);
                if (said.Length > 0) output.WriteLine(said);
            }
        }

        // One command; returns what the player says ("" when it has nothing to say).
        public static string Execute(string line)
        {
            string raw = line;
            line = line.Trim();
            if (line.Length == 0 || line[0] == '#') return "";
            var w = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            var cmd = w[0].ToLowerInvariant();
            var use = syntax.FirstOrDefault(x => x.Split(' ')[0] == cmd);
            if (use == null) return $"unknown command {w[0]} (commands: {string.Join(", ", syntax.Select(x => x.Split(' ')[0]))})";
            int n = w.Length - 1, max = use.Count(c => c == ' '), min = cmd == "show" ? 0 : cmd == "type" ? 1 : max;
            if (n < min || n > max || (cmd != "type" && n == 2 && w[2].Any(char.IsWhiteSpace))) return "usage: " + use;
            string a = w.Length > 1 ? w[1] : null, b = w.Length > 2 ? w[2] : "";
            // TEXT is typed as written after NAME and one space, spaces included.
            if (cmd == "type") b = Regex.Match(raw, @"^\s*\S+\s+\S+ ?([^\r\n]*)").Groups[1].Value;
            try
            {
                var said = Do(cmd, a, b) ?? "";
                if (cmd != "wait" && cmd != "quit") Engine.Step();
                return said;
            }
            catch (Refusal r) { return r.Message; }
        }

        static string Do(string cmd, string a, string b)
        {
            switch (cmd)
            {
                case "click": case "press": case "release": return Pointer(cmd, a);
                case "enter": case "exit": return Hover(cmd == "enter", a);
                case "drag": Drag(Find(a), Find(b)); return null;
                case "type":
                    var f = Get<TMP_InputField>(a, "input field");
                    if (!f.IsInteractable()) throw new Refusal(a + " is disabled");
                    Guard(() => f.TypeText(b));
                    return null;
                case "key":
                    if (!Enum.TryParse(a, true, out KeyCode k) || !Enum.IsDefined(k) || !char.IsLetter(a[0])) throw new Refusal("unknown key " + a);
                    Input.PressKey(k);
                    return null;
                case "slide":
                    var s = Get<Slider>(a, "slider");
                    if (!s.IsInteractable()) throw new Refusal(a + " is disabled");
                    float v = Number(b, true);
                    Guard(() => s.value = v);
                    return null;
                case "select":
                    var d = Get<DropDownList>(a, "drop-down list");
                    if (!int.TryParse(b, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) || i < 0 || i >= d.Items.Count)
                        throw new Refusal($"no item {b} in {a} (0 to {d.Items.Count - 1})");
                    Guard(() => d.SelectItemIndex(i));
                    return null;
                case "wait":
                    float secs = Number(a, false);
                    double passed = 0;
                    do
                    {
                        Engine.Step();
                        passed += Engine.FrameTime * (Time.timeScale > 0 ? Time.timeScale : 1);
                    } while (passed + 1e-5 < secs && !Engine.QuitRequested);
                    return null;
                case "show":
                    var sb = new StringBuilder();
                    foreach (var r in a == null ? Engine.SceneRoots.Where(g => g.activeSelf) : new[] { Find(a) }) Print(r, 0, sb, a != null);
                    return sb.ToString().TrimEnd('\n');
                default:
                    Application.Quit();
                    return null;
            }
        }

        // NAME or NAME#N: the N-th active object of that name, depth first in sibling order.
        static GameObject Find(string name)
        {
            int n = 1, at = name.LastIndexOf('#');
            string plain = at > 0 && int.TryParse(name.Substring(at + 1), out n) ? name.Substring(0, at) : name;
            if (plain == name) n = 1;
            var g = n < 1 ? null : Active(Engine.SceneRoots).Where(o => o.name == plain).Skip(n - 1).FirstOrDefault();
            return g ?? throw new Refusal("no active object named " + name);
        }

        static IEnumerable<GameObject> Active(IEnumerable<GameObject> gs) =>
            gs.Where(g => g.activeSelf).SelectMany(g => new[] { g }.Concat(Active(g.transform.Cast<Transform>().Select(t => t.gameObject))));

        static T Get<T>(string name, string what) where T : Component =>
            Find(name).GetComponentInChildren<T>() ?? throw new Refusal($"{name} has no {what}");

        static float Number(string s, bool signed) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v)
            && (signed || v >= 0) ? v : throw new Refusal("not a number: " + s);

        // ExecuteEvents.GetEventHandler: the first object from g up its parents with an active handler of that kind.
        static GameObject Handler<T>(GameObject g) where T : IEventSystemHandler
        {
            for (var t = g.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponents<T>().Any(Live)) return t.gameObject;
            return null;
        }
        static bool Live<T>(T h) => !(h is Behaviour b) || b.isActiveAndEnabled;

        // Calls every active handler of that kind on `on` itself (ExecuteEvents.Execute).
        static void Exec<T>(GameObject on, Action<T> call) where T : IEventSystemHandler
        {
            if (on != null) foreach (var h in on.GetComponents<T>().Where(Live)) Guard(() => call(h));
        }
        static void Send<T>(GameObject g, Action<T> call) where T : IEventSystemHandler => Exec(Handler<T>(g), call);

        static bool Has(GameObject g, string message) => g.GetComponents<MonoBehaviour>().Any(c =>
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null);
        static void Message(GameObject g, string message) => Guard(() => g.SendMessage(message, null, SendMessageOptions.DontRequireReceiver));

        static void Guard(Action act)
        {
            try { act(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        // The pointer over `over`: its position.
        static PointerEventData Over(GameObject over, PointerEventData e = null)
        {
            // Unity's PointerEventData.position is in screen pixels, but this stub puts the
            // pointer at the object's world position.
            e ??= new PointerEventData(EventSystem.current);
            e.position = over.transform.position;
            return e;
        }

        // click = press + release on one object; a release over the object that was pressed clicks it.
        static string Pointer(string cmd, string name)
        {
            var g = Find(name);
            bool down = cmd != "release", up = cmd != "press";
            var clicked = Handler<IPointerClickHandler>(g);
            if (Handler<IPointerDownHandler>(g) == null && Handler<IPointerUpHandler>(g) == null && clicked == null
                && !Has(g, "OnMouseDown") && !Has(g, "OnMouseUp"))
                throw new Refusal($"nothing to {cmd} on {name}");
            Hit(g, name);
            var sel = clicked != null ? clicked.GetComponent<Selectable>() : null;
            bool disabled = sel != null && !sel.IsInteractable();
            var e = Over(g);
            if (down)
            {
                var es = EventSystem.current;
                if (es != null && Handler<ISelectHandler>(g) != es.currentSelectedGameObject) es.SetSelectedGameObject(null);
                Send<IPointerDownHandler>(g, h => h.OnPointerDown(e));
                // Unity sends OnMouseDown and OnMouseUp only to an object whose collider is under
                // the mouse. Here the message goes to the named object whatever components it has,
                // and nothing happens if no method receives it.
                Message(g, "OnMouseDown");
                held = g;
            }
            if (!up) return null;
            Send<IPointerUpHandler>(g, h => h.OnPointerUp(e));
            Message(g, "OnMouseUp");
            bool click = held == g;
            held = null;
            if (click) Exec<IPointerClickHandler>(clicked, h => h.OnPointerClick(e));
            return disabled ? name + " is disabled" : null;
        }

        // The pointer reaches an object only where one of its graphics takes raycasts, as Unity's raycaster does, and
        // where no screen-filling graphic drawn after it (later in its root's hierarchy) covers it.
        static void Hit(GameObject g, string name)
        {
            if (g.GetComponents<Graphic>() is var graphics && graphics.Length > 0 && !graphics.Any(Takes)) throw new Refusal(name + " is hidden");
            var cover = Engine.Walk(new[] { g.transform.root.gameObject }, true).SkipWhile(x => x != g)
                .FirstOrDefault(x => !x.transform.IsChildOf(g.transform) && x.transform is RectTransform r
                    && r.anchorMin == Vector2.zero && r.anchorMax == Vector2.one && x.GetComponents<Graphic>().Any(Takes));
            if (cover != null) throw new Refusal(name + " is covered by " + cover.name);
        }

        static bool Takes(Graphic x) => x.enabled && x.raycastTarget;

        static string Hover(bool enter, string name)
        {
            var g = Find(name);
            string msg = enter ? "OnMouseEnter" : "OnMouseExit";
            if ((enter ? Handler<IPointerEnterHandler>(g) : Handler<IPointerExitHandler>(g)) == null && !Has(g, msg))
                throw new Refusal($"nothing to {(enter ? "enter" : "exit")} on {name}");
            Hit(g, name);
            var e = Over(g);
            // Unity sends enter and exit to each object from the one under the pointer up to the
            // root it shares with the previously hovered object. Here only the first handler found
            // up the parents gets the event.
            if (enter) Send<IPointerEnterHandler>(g, h => h.OnPointerEnter(e));
            else Send<IPointerExitHandler>(g, h => h.OnPointerExit(e));
            Message(g, msg);
            return null;
        }

        // Press FROM, begin the drag and move onto TO (enter), release there: up, drop on TO, end the drag.
        static void Drag(GameObject from, GameObject to)
        {
            var dragged = Handler<IDragHandler>(from) ?? throw new Refusal("nothing to drag on " + from.name);
            Hit(from, from.name);
            Hit(to, to.name);
            var e = Over(from);
            var pressed = Handler<IPointerDownHandler>(from);
            // Unity also calls IInitializePotentialDragHandler on press and IDropHandler on the
            // object under the pointer at release. Neither is called here.
            Exec<IPointerDownHandler>(pressed, h => h.OnPointerDown(e));
            Exec<IBeginDragHandler>(dragged, h => h.OnBeginDrag(e));
            Over(to, e);
            Exec<IDragHandler>(dragged, h => h.OnDrag(e));
            Send<IPointerEnterHandler>(to, h => h.OnPointerEnter(e));
            Exec<IPointerUpHandler>(pressed, h => h.OnPointerUp(e));
            Exec<IEndDragHandler>(dragged, h => h.OnEndDrag(e));
        }

        // `show NAME` also gives NAME's own place: its position and its (local) rotation.
        static void Print(GameObject g, int depth, StringBuilder sb, bool placed = false)
        {
            sb.Append(' ', depth * 2).Append(g.name);
            if (placed) sb.Append("  at ").Append(Numbers(g.transform.position)).Append("  turned ").Append(Numbers(g.transform.localEulerAngles));
            foreach (var c in g.GetComponents<Component>())
                if (Describe(c) is string d) sb.Append("  ").Append(d);
            sb.Append('\n');
            foreach (Transform t in g.transform) if (t.gameObject.activeSelf) Print(t.gameObject, depth + 1, sb);
        }

        static string Describe(Component c)
        {
            string Off(Selectable s) => s.IsInteractable() ? "" : " (disabled)";
            string Pic(Sprite s, bool on) => s == null ? (on ? null : "hidden") : "image " + s.name + (on ? "" : " hidden");
            switch (c)
            {
                case TMP_InputField f: return $"input \"{Line(f.text)}\"{Off(f)}";
                case TMP_Text t: return t.enabled && t.text.Length > 0 ? $"\"{Line(t.text)}\"" : null;
                case Toggle t: return (t.isOn ? "[x]" : "[ ]") + Off(t);
                case Button b: return "button" + Off(b);
                case Slider s: return "slider " + s.value.ToString(CultureInfo.InvariantCulture) + Off(s);
                case Image i: return Pic(i.sprite, i.enabled);
                case SpriteRenderer r: return Pic(r.sprite, r.enabled);
                case DropDownList d: return string.Join(" ", d.Items.Select((x, k) => $"{k}:{x.Caption}{(x == d.SelectedItem ? "*" : "")}"));
                default: return null;
            }
        }
        static string Numbers(Vector3 v) => string.Join(", ", new[] { v.x, v.y, v.z }.Select(f => (Math.Round(f, 2) + 0).ToString(CultureInfo.InvariantCulture)));
        static string Line(string s) => s.Replace("\r", "").Replace("\n", "\\n");
    }
}
