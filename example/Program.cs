// The start: builds the scene, wakes it, then plays the commands read from standard input, one a
// line, until the input ends, "quit" or the game quits. --debug turns on the debug mode and log.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scene.Build(Array.IndexOf(args, "--debug") >= 0);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && Commands.Execute(line))
        {
        }
    }
}
