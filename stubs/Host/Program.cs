// The start: does the Unity player's part for the game's code. Unless GAME_SERVER_URL names a
// running server, it starts the server stand-in on a free loopback port and points the HTTP
// stand-in at it; it loads build index 0 and then reads commands on standard input (Commands.cs)
// until `quit` or the end of the input.
using System;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A server started on its own (stubs/Server) and named by GAME_SERVER_URL serves this
            // start; else the host starts one.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(GameServer.UrlVariable)))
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
