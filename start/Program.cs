// The start: does the host's part and no more. It hands the views to the engine
// stand-in, loads 0_Intro (or the scene named as its one argument), runs the
// player loop and turns typed commands, one a line, into the player's input.
using System;
using System.Globalization;
using UnityEngine;

class Program
{
    static int Main(string[] args)
    {
        WebServer.Start();
        Views.Register();
        Host.Reset();
        UnityEngine.SceneManagement.SceneManager.LoadScene(args.Length > 0 ? args[0] : "0_Intro");
        Host.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                continue;
            switch (w[0])
            {
                case "wait": Host.Wait(Number(w, 1)); break;
                case "tap": Tap(w); break;
                case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true)); break;
                case "mouse":
                    if (w[1] == "down") Host.MouseDown(Number(w, 2), Number(w, 3));
                    else if (w[1] == "move") Host.MouseMove(Number(w, 2), Number(w, 3));
                    else Host.MouseUp(Number(w, 2), Number(w, 3));
                    break;
                case "show": Console.Write(Host.Show()); break;
                default: Console.WriteLine("commands: wait S | tap NAME [N] | key NAME | mouse down|move|up X Y | show"); break;
            }
        }
        return 0;
    }

    // tap NAME, or tap NAME N for the Nth of several items with that name.
    static void Tap(string[] w)
    {
        int nth = 0;
        int words = w.Length;
        if (w.Length > 2 && int.TryParse(w[w.Length - 1], out nth))
            words--;
        string name = string.Join(" ", w, 1, words - 1);
        if (!Host.Tap(name, nth))
            Console.WriteLine("no active object " + name);
    }

    static float Number(string[] w, int i)
    {
        return float.Parse(w[i], CultureInfo.InvariantCulture);
    }
}
