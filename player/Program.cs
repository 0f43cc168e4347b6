// The start: `dotnet run --project player`. Runs the game to its first screen, then reads commands on standard
// input; with no input it prints the main menu.
using System;
using UnityEngine;

namespace GamePlayer
{
    public static class Program
    {
        public static int Main()
        {
            Debug.output = Console.Error;
            Game.Start();
            Game.RunUntilScene("Menu_Main", "Game_Tutorial");
            bool any = false;
            string line;
            while (!PlayerLoop.quitRequested && (line = Console.In.ReadLine()) != null)
            {
                any = true;
                try { Console.Write(Game.Do(line)); }
                catch (ArgumentException e) { Console.WriteLine(e.Message); }
            }
            if (!any) Console.Write(Game.Show());
            return 0;
        }
    }
}
