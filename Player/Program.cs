// The start: builds the first scene (Title, or the one named on the command line) and runs the commands read from
// standard input, one a line: tap OBJECT [METHOD], flick up|down|left|right, wait SECONDS, show, quit. At the end of
// input and on quit, it lets the web requests already started finish before it ends.
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Host.Start(args.Length > 0 ? args[0] : "Title");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                switch (words[0])
                {
                    case "tap" when words.Length >= 2:
                        string said = Host.Tap(words[1], words.Length > 2 ? words[2] : "OnClick");
                        if (said != null) Console.WriteLine(said);
                        break;
                    case "flick" when words.Length == 2:
                        Host.Flick(words[1]);
                        break;
                    case "wait" when words.Length == 2:
                        Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "show":
                        Console.Write(Host.Show());
                        break;
                    case "quit":
                        Engine.FinishRequests();
                        return 0;
                    default:
                        Console.WriteLine("commands: tap OBJECT [METHOD] | flick up|down|left|right | wait SECONDS | show | quit");
                        break;
                }
            }
            Engine.FinishRequests();
            return 0;
        }
    }
}
