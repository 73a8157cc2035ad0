// Stand-in for the device and its screen: a console front end that reads one command a line,
// feeds the stand-in engine (time, touches, clicks) and prints what the player would see.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class ConsoleHost
    {
        const string Help = "commands: wait S | click NAME | drag DX | slide NAME VALUE | focus on|off | send NAME METHOD | show | where NAME";

        public static void Run(TextReader input)
        {
            Console.WriteLine(Help);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                Execute(line);
            }
        }

        public static void Execute(string line)
        {
            string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (a.Length == 0 ? "" : a[0])
                {
                    case "":
                        break;
                    case "wait":
                        Engine.Run(Number(a[1]));
                        break;
                    case "click":
                        Click(a[1]);
                        break;
                    case "drag":
                        Drag(Number(a[1]));
                        break;
                    case "slide":
                        Active(a[1]).GetComponent<Slider>().value = Number(a[2]);
                        break;
                    case "focus":
                        Engine.Broadcast("OnApplicationFocus", a[1] == "on");
                        break;
                    case "send":
                        Console.WriteLine("sent " + a[2] + " to " + a[1]);
                        Active(a[1]).SendMessage(a[2]);
                        break;
                    case "show":
                        Show();
                        break;
                    case "where":
                        GameObject g = Engine.objects.FirstOrDefault(o => o.name == a[1]) ?? throw new ArgumentException("no object " + a[1]);
                        Rigidbody body = g.GetComponent<Rigidbody>();
                        Console.WriteLine(g.name + " " + g.transform.position + (g.activeInHierarchy ? " active" : " inactive") + (body == null ? "" : body.useGravity ? ", gravity on" : ", gravity off"));
                        break;
                    default:
                        Console.WriteLine(Help);
                        break;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
            {
                Console.WriteLine(e is ArgumentException ? e.Message : Help);
            }
        }

        static float Number(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        static GameObject Active(string name)
        {
            return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
        }

        static void Click(string name)
        {
            Button button = Active(name).GetComponent<Button>() ?? throw new ArgumentException(name + " is not a button");
            if (!button.enabled)
            {
                throw new ArgumentException(name + " is disabled");
            }
            Console.WriteLine("clicked " + name);
            button.onClick.Invoke();
            Engine.Frame();
        }

        /// <summary>One finger from the screen centre, sideways over a few frames.</summary>
        static void Drag(float dx)
        {
            const int moves = 4;
            Touch(TouchPhase.Began, 0, 0);
            for (int i = 1; i <= moves; i++)
            {
                Touch(TouchPhase.Moved, dx * i / moves, dx / moves);
            }
            Touch(TouchPhase.Ended, dx, 0);
            Input.Clear();
        }

        static void Touch(TouchPhase phase, float x, float delta)
        {
            Vector2 at = new Vector2(Screen.width * 0.5f + x, Screen.height * 0.5f);
            Input.touches = new[] { new Touch { phase = phase, position = at } };
            Input.mousePosition = new Vector3(at.x, at.y, 0);
            Input.mouseX = delta * 0.1f;
            Input.mouseButton = phase != TouchPhase.Ended;
            Engine.Frame();
        }

        /// <summary>Every active UI element with what it shows.</summary>
        static void Show()
        {
            foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy && o.transform is RectTransform))
            {
                string shown = "";
                foreach (Component c in g.components)
                {
                    shown += c is Text t ? " \"" + t.text + "\""
                        : c is Image i ? " image" + (i.sprite == null ? "" : " " + i.sprite.name) + (i.fillAmount < 1 ? " fill " + i.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                        : c is Slider s ? " slider " + s.value.ToString(CultureInfo.InvariantCulture)
                        : c is Button b ? (b.enabled ? " (button)" : " (button, disabled)")
                        : "";
                }
                Vector2 at = ((RectTransform)g.transform).anchoredPosition;
                if (shown != "")
                {
                    Console.WriteLine("  " + g.name + ":" + shown + (at.x != 0 || at.y != 0 ? " at " + at : ""));
                }
            }
        }
    }
}
