// The player's side of a run: starts the game at its first scene, runs frames, and carries out the commands a
// person types (click, send, press, release, key, wait, show, quit). The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace GamePlayer
{
    public static class Game
    {
        /// <summary>Starts the program anew at Menu_Splash.</summary>
        public static void Start()
        {
            PlayerLoop.Reset();
            Scenes.Register();
            Application.LoadLevel("Menu_Splash");
            PlayerLoop.Frame();
        }

        /// <summary>Runs frames until the scene is one of those named and it has had time to show, or the time runs out.</summary>
        public static bool RunUntilScene(params string[] scenes)
        {
            for (float t = 0; t < 60 && !PlayerLoop.quitRequested; t += PlayerLoop.Step)
            {
                if (scenes.Contains(Application.loadedLevelName)) { PlayerLoop.Run(3); return true; }
                PlayerLoop.Frame();
            }
            return false;
        }

        static GameObject Named(string name)
        {
            GameObject g = GameObject.Find(name);
            if (g == null) throw new ArgumentException("no active object named " + name);
            return g;
        }

        /// <summary>Carries out one command line; returns what it prints.</summary>
        public static string Do(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            switch (w[0])
            {
                case "click":
                    GameObject tapped = Named(w[1]);
                    if (!Tappable(tapped)) return "refused: the button is disabled or out of sight\n";
                    tapped.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    break;
                case "press": Named(w[1]).SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); break;
                case "release": Named(w[1]).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); break;
                case "send":
                    // Only what a button of the scene sends to that object while it takes a tap, as NGUI's UIButtonMessage
                    // does, or the text that the keyboard hands an input field. A tab's panel is reached while it is down,
                    // as the tab's tap brings it back.
                    GameObject target = GameObject.Find(w[1]) ?? PlayerLoop.AllObjects().SelectMany(g => g.GetComponents<Scenes.TabToggle>())
                        .Select(t => t.GetComponent<UIButtonMessage>().target).FirstOrDefault(g => g.name == w[1]) ?? Named(w[1]);
                    if (w[2] == "OnInput" && target.GetComponent<UIInput>() != null) { target.SendMessage(w[2], w.Length > 3 ? w[3] : ""); break; }
                    UIButtonMessage button = PlayerLoop.AllObjects().SelectMany(g => g.GetComponents<UIButtonMessage>())
                        .FirstOrDefault(b => b.enabled && b.functionName == w[2] && (b.target ?? b.gameObject) == target && Tappable(b.gameObject));
                    if (button == null || w.Length > 3) return "refused: no button here sends " + w[2] + (w.Length > 3 ? " with an argument" : "") + " to " + w[1] + "\n";
                    button.SendMessage("OnClick");
                    break;
                case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
                case "wait": PlayerLoop.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return "";
                case "show": return Show();
                case "quit": PlayerLoop.quitRequested = true; return "";
                default: return "unknown command: " + w[0] + "\n";
            }
            PlayerLoop.Run(0.5f);
            return "";
        }

        /// <summary>An active object whose buttons take taps: a disabled button takes none, as NGUI turns its collider off,
        /// and no one taps what waits off screen or faded out in its panel.</summary>
        static bool Tappable(GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                if (Scenes.Panels.Contains(t.gameObject) && Hidden(t.gameObject) != "") return false;
            return g.activeInHierarchy && g.GetComponents<UIButton>().All(b => b.isEnabled);
        }

        /// <summary>The text stand-in for the screen: the scene, the active panels and their labels.</summary>
        public static string Show()
        {
            var s = new StringBuilder();
            s.AppendLine("scene " + Application.loadedLevelName);
            // The runner's pose and a luck bag that is out, as the play screen shows them.
            if (UnityEngine.Object.FindObjectOfType(typeof(chr_script)) is chr_script runner) s.AppendLine("runner " + runner.Chr_State);
            if (UnityEngine.Object.FindObjectOfType(typeof(game_luckbag)) is game_luckbag bag && !bag.Get_Idle()) s.AppendLine("luck bag out");
            var shown = new HashSet<UILabel>();
            foreach (GameObject p in Scenes.Panels.Where(p => p && p.activeInHierarchy))
            {
                s.AppendLine("panel " + p.name + Hidden(p));
                foreach (UILabel l in p.GetComponentsInChildren<UILabel>().Where(l => PanelOf(l) == p)) { shown.Add(l); s.AppendLine("  " + Path(l.transform, p.transform) + ": " + l.text); }
                // A tinted sprite is how the screen marks a row or a state (e.g. the player's own rank row).
                foreach (UISprite t in p.GetComponentsInChildren<UISprite>().Where(t => t.color != Color.white && PanelOf(t) == p))
                    s.AppendLine("  " + Path(t.transform, p.transform) + ": tint " + Hex(t.color.r) + Hex(t.color.g) + Hex(t.color.b));
            }
            foreach (UILabel l in PlayerLoop.Roots().Where(r => r.activeInHierarchy).SelectMany(r => r.GetComponentsInChildren<UILabel>()).Where(l => !shown.Contains(l)))
                s.AppendLine("label " + Path(l.transform, null) + ": " + l.text);
            return s.ToString();
        }
        /// <summary>How an active panel waits unseen: moved off screen, itself or a panel it lies in (Util.Move_Panel, or the
        /// world map's y), or faded out (its UIPanel's alpha).</summary>
        static string Hidden(GameObject p)
        {
            Vector3 at = p.transform.position;
            if (Math.Abs(at.x) >= 1000 || Math.Abs(at.y) >= 1000) return " (off screen)";
            return p.GetComponentsInChildren<UIPanel>().Any(f => f.alpha == 0) ? " (faded out)" : "";
        }
        /// <summary>The panel that a widget shows in: the nearest of its own panels, where one panel lies in another.</summary>
        static GameObject PanelOf(Component c)
        {
            Transform t = c.transform;
            while (!Scenes.Panels.Contains(t.gameObject)) t = t.parent;
            return t.gameObject;
        }
        static string Hex(float c) { return ((int)Math.Round(c * 255)).ToString("X2"); }
        static string Path(Transform t, Transform top)
        {
            string path = t.name;
            for (Transform p = t.parent; p != null && p != top; p = p.parent) path = p.name + "/" + path;
            return path;
        }
    }
}
