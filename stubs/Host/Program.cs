// The start: does the Unity player's part for the game's code. It starts the server stand-in
// on a free loopback port, points the HTTP stand-in at it, loads build index 0 and then reads
// commands on standard input (Commands.cs) until `quit` or the end of the input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameServer.StartAndPointGameAtIt();
            Scenes.RegisterAll();
            Engine.LoadSceneNow(0);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Commands.Run(line, Console.Out)) break;
            }
            if (line == null) Commands.Quit();
            GameServer.Stop();
            return 0;
        }
    }
}
