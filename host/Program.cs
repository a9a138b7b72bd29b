// The start: does the Unity editor's part (opens the main scene, runs the player loop) and reads typed commands.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = "./gamedata";
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--server") server = args[++i];
        }
        MainScene.Open(data, server);
        Commands commands = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && commands.Run(line)) { }
        if (line == null) commands.Run("quit");
    }
}
