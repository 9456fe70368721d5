// Stand-in for the Unity engine's player host: instead of a touch screen it reads typed commands
// (one a line) and prints what a screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        static GameObject dragged;
        static Vector2 dragPosition;

        /// <summary>Starts the player and runs the typed commands until EOF, quit or Application.Quit.</summary>
        public static void Run(TextReader input)
        {
            var rate = Environment.GetEnvironmentVariable("FRAME_RATE");
            if (float.TryParse(rate, NumberStyles.Float, CultureInfo.InvariantCulture, out var fps) && fps > 0) Time.frameStep = 1f / fps;
            if (int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out var seed)) Random.InitState(seed);
            Player.paced = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNPACED"));
            Player.Start();
            Player.Frame();
            string line;
            while (!Player.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try { Execute(line); }
                catch (Exception e) { Debug.LogException(e); Console.Error.WriteLine(e); }
            }
            PlayerPrefs.Save();
        }

        static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        public static void Execute(string line)
        {
            var parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string cmd = parts[0].ToLowerInvariant();
            string Rest(int from) { return string.Join(" ", parts.Skip(from)); }
            switch (cmd)
            {
                case "wait": Player.Wait(Num(parts[1])); break;
                case "click":
                    Click(Need(parts[1]), parts.Length > 3 ? new Vector2(Num(parts[2]), Num(parts[3])) : (Vector2?)null);
                    Player.Frame();
                    break;
                case "type":
                    Need(parts[1]).GetComponent<InputField>().text = Rest(2);
                    break;
                case "drag": Drag(Need(parts[1]), new Vector2(Num(parts[2]), Num(parts[3]))); Player.Frame(); break;
                case "drop": Drop(); Player.Frame(); break;
                case "press": Input.Press(parts[1]); Player.Frame(); break;
                case "hold": Input.Hold(parts[1]); break;
                case "release": Input.Release(parts[1]); break;
                case "send":
                    var target = GameObject.Find(parts[1]);
                    if (target == null) throw new ArgumentException("No active object " + parts[1]);
                    target.SendMessage(parts[2], parts.Length > 3 ? Rest(3) : null);
                    break;
                case "show": Console.Out.Write(Show()); break;
                case "quit": Player.quitRequested = true; break;
                default: throw new ArgumentException("Unknown command: " + cmd);
            }
        }

        static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

        /// <summary>Finds an active object by name or path suffix, the last created one first.</summary>
        public static GameObject FindActive(string p)
        {
            return Player.SceneObjects().Where(g => g.activeInHierarchy).Reverse()
                .FirstOrDefault(g => { var path = PathOf(g.transform); return g.name == p || path == p || path.EndsWith("/" + p); });
        }

        static GameObject Need(string p) { return FindActive(p) ?? throw new ArgumentException("No active object " + p); }

        static Vector2 ScreenPos(GameObject go) { return go.transform.position; }

        static void Click(GameObject go, Vector2? at)
        {
            var button = go.GetComponent<Button>();
            if (button != null)
            {
                if (button.interactable && button.isActiveAndEnabled) button.onClick.Invoke();
                else Debug.Log("(button " + go.name + " is not interactable)");
                return;
            }
            // Pointer events go straight to the named object's handlers, whereas Unity's
            // EventSystem raycasts the position to find the object under it.
            var data = new PointerEventData { position = at ?? ScreenPos(go) };
            Input.mousePosition = data.position;
            var handlers = go.GetComponents<IPointerClickHandler>();
            foreach (var h in handlers) h.OnPointerClick(data);
            // OnMouseDown is sent whatever the object has, where Unity sends it only to an object
            // whose collider is under the pointer.
            if (handlers.Length == 0) go.SendMessage("OnMouseDown");
        }

        static void Drag(GameObject go, Vector2 delta)
        {
            if (dragged != null) Drop();
            dragged = go;
            var start = ScreenPos(go);
            dragPosition = start + delta;
            var data = new PointerEventData { position = start };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            // One OnDrag carries the whole move, where Unity's EventSystem sends OnDrag on each
            // frame the pointer moves.
            data = new PointerEventData { position = dragPosition };
            foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
        }

        static void Drop()
        {
            if (dragged == null) return;
            var data = new PointerEventData { position = dragPosition };
            foreach (var h in dragged.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            foreach (var h in dragged.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            dragged = null;
        }

        static string F(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }

        /// <summary>The active hierarchy, one object a line, with what a screen would show of it.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== time " + F(Time.time) + " timeScale " + F(Time.timeScale) + " screen " + Screen.width + "x" + Screen.height);
            foreach (var go in Player.Roots().SelectMany(r => Player.Subtree(r.transform)).Select(t => t.gameObject).Where(g => g.activeInHierarchy).ToList())
            {
                sb.Append(PathOf(go.transform));
                if (go.transform.localEulerAngles.z != 0) sb.Append(" rot=" + F(go.transform.localEulerAngles.z));
                foreach (var c in go.components)
                {
                    switch (c)
                    {
                        case Text t: sb.Append(" text=\"" + t.text + "\""); break;
                        case Button b: sb.Append(b.interactable ? " [button]" : " [button disabled]"); break;
                        case InputField i: sb.Append(" input=\"" + i.text + "\""); break;
                        case Image img when img.fillAmount < 1f: sb.Append(" fill=" + F(img.fillAmount)); break;
                        case CanvasGroup cg when cg.alpha < 1f: sb.Append(" alpha=" + F(cg.alpha)); break;
                        case AudioSource a when a.isPlaying: sb.Append(" audio=" + a.clip.name + (a.volume == 0 ? "(muted)" : "")); break;
                        case Animator an when an.state != "": sb.Append(" anim=" + an.state); break;
                        case Camera cam: sb.Append(" pos=(" + F(cam.transform.position.x) + "," + F(cam.transform.position.y) + ") size=" + F(cam.orthographicSize) + (cam.orthographic ? "" : " fov=" + F(cam.fieldOfView))); break;
                    }
                }
                if (go.GetComponent<SpriteRenderer>() != null || go.GetComponent<Rigidbody2D>() != null)
                {
                    var p = go.transform.position; var s = go.transform.lossyScale;
                    sb.Append(" pos=(" + F(p.x) + "," + F(p.y) + ") scale=(" + F(s.x) + "," + F(s.y) + ")");
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
