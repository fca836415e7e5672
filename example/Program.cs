// Starts the game: registers and loads its level, then reads commands from stdin until "quit" or the end of input.
//   dotnet run --project example [-- --prefs FILE --seed N]
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string prefs = "beach.prefs";
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            else if (args[i] == "--seed" && int.TryParse(args[i + 1], out int n)) seed = n;
            else { Console.Error.WriteLine("usage: example [--prefs FILE] [--seed N]"); return 2; }
        }
        BeachScene.Start(prefs, seed);
        UnityEngine.Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") Player.Run(line);
        return 0;
    }
}
