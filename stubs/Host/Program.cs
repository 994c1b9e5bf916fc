// Stand-in for the Unity player: builds each scene of the game on the engine stand-in, runs frames
// and turns typed lines (standard input, or a file named as the argument) into touches and presses.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Start();
            TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
            for (string line; !Stage.Quitting && (line = input.ReadLine()) != null;) Command(line);
            if (!Stage.Quitting) Application.Quit();
        }

        // Registers every scene builder and loads the first scene.
        public static void Start()
        {
            Stage.Reset();
            Stage.Init(typeof(GameManager).Assembly);
            Scenes.Register();
            Stage.SceneLoaded += name => Stage.Print("scene " + name);
            Stage.Load(Scene_name.LoadScene);
            // Unlike the Unity player, time does not pass on its own here. After this single step,
            // the game moves forward only through the Stage calls that the commands make, such as
            // wait.
            Stage.Step();
        }

        public static void Command(string line)
        {
            string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return;
            bool ok = true;
            switch (w[0])
            {
                case "wait": Stage.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "tap": ok = Stage.Press(w[1]); break;
                case "touch": Stage.Tap(); break;
                case "swipe":
                    switch (w[1])
                    {
                        case "up": Stage.Swipe(0, 400); break;
                        case "down": Stage.Swipe(0, -400); break;
                        case "left": Stage.Swipe(-400, 0); break;
                        case "right": Stage.Swipe(400, 0); break;
                        default: ok = false; break;
                    }
                    break;
                case "type": ok = Stage.Write(w[1], w.Length > 2 ? w[2] : ""); break;
                case "slide": ok = Stage.Slide(w[1], float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "screen": Screen.Print(); break;
                case "quit": Application.Quit(); break;
                default: ok = false; break;
            }
            if (!ok) Stage.Print("cannot: " + line.Trim());
        }
    }
}
