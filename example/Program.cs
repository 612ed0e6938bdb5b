// The host's part of the start: what the engine does before the game's own code runs.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 600;
        Console.WriteLine("host: " + frames + " frames");
        return 0;
    }
}
