// The host's part (Unity's player): sets up the two scenes, runs frames and reads commands.
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        var host = new GameHost(Console.Out);
        host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!host.Execute(line))
                break;
        }
        return 0;
    }
}
