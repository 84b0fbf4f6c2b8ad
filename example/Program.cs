/*
 * Hosts the game in a console. Main builds the scene through Engine.OnLoadLevel and runs its first
 * frame. A background thread then queues each typed line, and the main loop either runs one paced
 * frame or, when a line is waiting, passes it to Execute. Execute turns each command into input
 * state or a printout and runs the frames that input needs. All frames go through RunFrame, which
 * paces them to a stopwatch and clears the one-frame press and release sets after each. Show and
 * Where read the live scene through Scene's queries and reflection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The console host that does Unity's part: it builds the placeholder scene, runs frames at a
    /// fixed step paced to real time, turns typed commands into input and prints what is on
    /// screen. Debug.Log lines are printed as they come.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// At 60 frames a second each frame is about 0.0167 s. It is both the pacing step and the
        /// delta handed to Engine.Frame, so game time and wall time advance together.
        /// </summary>
        const float FrameSeconds = 1f / 60f;

        /// <summary>
        /// Filled only by the reader thread and emptied only by the main loop. The loop takes
        /// without blocking, so frames keep running between commands.
        /// </summary>
        static readonly BlockingCollection<string> commands = new BlockingCollection<string>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        /// <summary>
        /// The stopwatch time, in seconds, at which the next frame may start. It grows by
        /// FrameSeconds each frame and is reset only when frames fall far behind.
        /// </summary>
        static double nextFrameAt;

        public static int Main(string[] args)
        {
            // A scene's first frame (Awake, Start) runs before any input reaches it, as in Unity.
            Engine.OnLoadLevel = level => { Scene.Build(); RunFrame(); };
            // Loads the scene once at start; a later OnLoadLevel call rebuilds it the same way,
            // running its first frame again.
            Engine.OnLoadLevel(0);

            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    commands.Add(line);
                // End of input becomes a quit command, so a piped command script ends the program
                // without needing its own quit line.
                commands.Add("quit");
            });
            // A background thread does not keep the process alive once Main returns, even while it
            // is blocked in ReadLine.
            reader.IsBackground = true;
            reader.Start();

            while (!Engine.HasQuit)
            {
                string command;
                // With no command waiting the game keeps running at real speed, one frame per
                // pass.
                if (!commands.TryTake(out command))
                {
                    RunFrame();
                    continue;
                }
                // Execute returns false only for quit, which ends the loop.
                if (!Execute(command.Trim()))
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Runs one command; false ends the program.
        /// </summary>
        public static bool Execute(string command)
        {
            // Splits into at most two parts, the command word and the rest, so an argument such as
            // a slider's name keeps its own spaces.
            string[] words = command.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped without being echoed, so command
            // scripts can carry comments.
            if (words.Length == 0 || words[0].StartsWith("#"))
                return true;
            string argument = words.Length > 1 ? words[1].Trim() : "";
            // Echoed before running, so the output shows which command produced the lines that
            // follow.
            Console.WriteLine("> " + command);
            switch (words[0])
            {
                case "wait":
                    float seconds;
                    // A failed parse leaves seconds at 0, so after the message the loop below runs
                    // no frames.
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        Console.WriteLine("wait needs seconds");
                    // Runs about 60 frames per second asked for: wait 0.5 gives about 30. It stops
                    // early if the game quits.
                    for (float t = 0; t < seconds && !Engine.HasQuit; t += FrameSeconds)
                        RunFrame();
                    break;
                case "click":
                    GameObject target = FindActive(argument);
                    if (target != null)
                    {
                        // One frame follows so the click's effects are in place before the next
                        // command.
                        UICamera.Click(target);
                        RunFrame();
                    }
                    break;
                case "tap":
                    Tap(argument);
                    break;
                case "swipe":
                    Swipe(argument);
                    break;
                case "key":
                    PressKey(argument);
                    break;
                case "slide":
                    Slide(argument);
                    break;
                case "show":
                    Show();
                    break;
                case "where":
                    Where(argument);
                    break;
                case "quit":
                    // One more frame runs after Application.Quit before false ends Main's loop.
                    Application.Quit();
                    RunFrame();
                    return false;
                default:
                    Console.WriteLine("commands: wait SECONDS, click NAME, tap NAME, swipe left|right|up|down, key NAME, slide NAME VALUE, show, where NAME, quit");
                    break;
            }
            return true;
        }

        /// <summary>
        /// One frame, started no earlier than its time, so the game runs at real speed.
        /// </summary>
        static void RunFrame()
        {
            // Example: with nextFrameAt at 1.0 and the clock at 1.005, wait is about 0.0117 s of
            // sleep. With the clock at 1.3, wait is about -0.28, past the -0.25 limit, so the
            // schedule restarts from now instead of running frames back to back to catch up.
            nextFrameAt += FrameSeconds;
            double wait = nextFrameAt - clock.Elapsed.TotalSeconds;
            if (wait > 0)
                Thread.Sleep(TimeSpan.FromSeconds(wait));
            else if (wait < -0.25)
                nextFrameAt = clock.Elapsed.TotalSeconds;
            // Press and release sets are cleared only after the frame, so each press set before
            // RunFrame is seen by one frame. KeysHeld and touches stay until the code that set
            // them changes them.
            Engine.Frame(FrameSeconds);
            Input.MouseButtonsPressed.Clear();
            Input.MouseButtonsReleased.Clear();
            Input.KeysPressed.Clear();
            Input.KeysReleased.Clear();
        }

        static GameObject FindActive(string name)
        {
            // Prints a note and returns null when GameObject.Find gives nothing.
            GameObject found = GameObject.Find(name);
            if (found == null)
                Console.WriteLine("no active object named " + name);
            return found;
        }

        /// <summary>
        /// A mouse press and release over the object, as a camera that sees it shows it.
        /// </summary>
        static void Tap(string name)
        {
            GameObject target = FindActive(name);
            if (target == null)
                return;
            // Scene.Cameras yields only enabled cameras, with the MainCamera-tagged one first, so
            // the game camera wins when several see the object.
            Camera camera = Scene.Cameras().FirstOrDefault(c => InView(c, target.transform.position));
            if (camera == null)
            {
                Console.WriteLine(name + " is not in view of any camera");
                return;
            }
            Vector3 viewport = camera.WorldToViewportPoint(target.transform.position);
            // Viewport coordinates run from 0 to 1 across the screen. On a 1280 by 720 screen,
            // viewport (0.5, 0.25) puts the mouse at (640, 180).
            Input.mousePosition = new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0);
            // Press and release of button 0 go on separate frames, so scripts see a down frame and
            // then an up frame.
            Input.MouseButtonsPressed.Add(0);
            RunFrame();
            Input.MouseButtonsReleased.Add(0);
            RunFrame();
        }

        static bool InView(Camera camera, Vector3 position)
        {
            Vector3 v = camera.WorldToViewportPoint(position);
            // z > 0 keeps only points in front of the camera; x and y must lie in 0..1, edges
            // included.
            return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }

        /// <summary>
        /// A finger that goes down at the middle of the screen, moves a quarter of the screen in
        /// the direction over a few frames, and lifts.
        /// </summary>
        static void Swipe(string direction)
        {
            Vector2 step;
            switch (direction)
            {
                // Each step is a sixteenth of the screen, so the four Moved steps add up to a
                // quarter.
                case "left": step = new Vector2(-Screen.width / 16f, 0); break;
                case "right": step = new Vector2(Screen.width / 16f, 0); break;
                case "up": step = new Vector2(0, Screen.height / 16f); break;
                case "down": step = new Vector2(0, -Screen.height / 16f); break;
                default:
                    Console.WriteLine("swipe left|right|up|down");
                    return;
            }
            var position = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // Began, the four Moved phases and Ended each get their own frame, six frames in all,
            // always with finger 0.
            Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Began } };
            RunFrame();
            for (int i = 0; i < 4; i++)
            {
                position = new Vector2(position.x + step.x, position.y + step.y);
                Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Moved } };
                RunFrame();
            }
            Input.touches = new[] { new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended } };
            RunFrame();
            // Clears the touches so later frames see no finger.
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// A key that goes down for one frame and comes up the next.
        /// </summary>
        static void PressKey(string name)
        {
            KeyCode key;
            // The match ignores case, so "space" finds KeyCode.Space. An unknown name prints all
            // KeyCode names.
            if (!Enum.TryParse(name, true, out key))
            {
                Console.WriteLine("keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))));
                return;
            }
            // Down frame: the key is pressed and held. Up frame: it is released and no longer
            // held. RunFrame empties the pressed and released sets itself.
            Input.KeysPressed.Add(key);
            Input.KeysHeld.Add(key);
            RunFrame();
            Input.KeysHeld.Remove(key);
            Input.KeysReleased.Add(key);
            RunFrame();
        }

        /// <summary>
        /// Where the named object is, the way it faces and its scale, then the plain values of its
        /// components (numbers, flags, text, vectors and a renderer's texture), as an inspector
        /// shows them.
        /// </summary>
        static void Where(string name)
        {
            GameObject target = FindActive(name);
            if (target == null)
                return;
            Transform t = target.transform;
            Console.WriteLine("  " + Scene.PathOf(t) + " at " + Format(t.position) + " facing " + Format(t.forward) + " scale " + Format(t.localScale));
            // Transform is left out because the line above already prints it.
            foreach (Component component in target.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                var values = new List<string>();
                // Walks from the component's own type up to, but not including, Component, so
                // members of intermediate base classes show but members declared on Component and
                // above do not. DeclaredOnly keeps each member from being listed again at every
                // level.
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (Plain(p.PropertyType) && p.GetIndexParameters().Length == 0)
                            values.Add(p.Name + " " + Format(p.GetValue(component)));
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (Plain(f.FieldType))
                            values.Add(f.Name + " " + Format(f.GetValue(component)));
                }
                Renderer renderer = component as Renderer;
                // A texture reference is not a plain value, so its name is added here or it would
                // not appear at all.
                if (renderer != null && renderer.material.mainTexture != null)
                    values.Add("texture " + renderer.material.mainTexture.name);
                Console.WriteLine("    " + component.GetType().Name + ": " + string.Join(", ", values));
            }
        }

        static bool Plain(Type type)
        {
            // IsPrimitive covers bool, the integer types, char, float and double.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Vector3);
        }

        static string Format(object value)
        {
            if (value is Vector3)
            {
                var v = (Vector3)value;
                // Each part goes through the float branch, giving for example (1.5, 0, -2.25).
                return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
            }
            // Floats keep at most four decimals and no trailing zeros: 2.123456 prints 2.1235 and
            // 3 prints 3. Invariant culture keeps a dot as the decimal mark on any machine.
            return value is float ? ((float)value).ToString("0.####", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A drag of the named NGUI slider to a value from 0 to 1.
        /// </summary>
        static void Slide(string argument)
        {
            // The value follows the last space, so the name may contain spaces: "Music Slider 0.5"
            // looks up "Music Slider" with value 0.5.
            int split = argument.LastIndexOf(' ');
            float value;
            if (split < 0 || !float.TryParse(argument.Substring(split + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                Console.WriteLine("slide NAME VALUE");
                return;
            }
            GameObject target = FindActive(argument.Substring(0, split));
            if (target == null)
                return;
            UISlider slider = target.GetComponent<UISlider>();
            if (slider == null)
            {
                Console.WriteLine(target.name + " has no slider");
                return;
            }
            // Clamps the value into 0..1: 1.7 sets 1 and -0.2 sets 0.
            slider.sliderValue = Math.Max(0, Math.Min(1, value));
            RunFrame();
        }

        /// <summary>
        /// The panels that are on screen, then every visible label, sprite, playing animation and
        /// list line, by path.
        /// A panel moved to y 1600 or more is out of view.
        /// </summary>
        static void Show()
        {
            Console.WriteLine("panels:");
            // Active<T> already drops objects that are inactive in the hierarchy; OnScreen then
            // drops those at or under a parent at y 1600 or more.
            foreach (UIPanel panel in Scene.Active<UIPanel>().Where(p => Scene.OnScreen(p.transform)))
                Console.WriteLine("  " + Scene.PathOf(panel.transform));
            Console.WriteLine("labels:");
            // Newlines become " / " so each label stays on one output line.
            foreach (UILabel label in Scene.Active<UILabel>().Where(l => l.enabled && !string.IsNullOrEmpty(l.text) && Scene.OnScreen(l.transform)))
                Console.WriteLine("  " + Scene.PathOf(label.transform) + ": " + label.text.Replace("\n", " / "));
            Console.WriteLine("sprites:");
            foreach (UISprite sprite in Scene.Active<UISprite>().Where(l => l.enabled && Scene.OnScreen(l.transform)))
                Console.WriteLine("  " + Scene.PathOf(sprite.transform) + (sprite.spriteName.Length > 0 ? ": " + sprite.spriteName : ""));
            // Playing animations and text-list lines follow under the sprites heading without one
            // of their own, and OnScreen does not filter them.
            foreach (Animation animation in Scene.Active<Animation>())
                foreach (AnimationState state in animation)
                    if (state.enabled)
                        Console.WriteLine("  " + Scene.PathOf(animation.transform) + " plays " + state.name);
            foreach (UITextList list in Scene.Active<UITextList>())
                foreach (string line in list.Lines)
                    Console.WriteLine("  " + Scene.PathOf(list.transform) + ": " + line);
        }
    }
}
