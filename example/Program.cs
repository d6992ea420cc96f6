// The program's start: plays the part of the Unity player for the game's scripts. It loads a
// scene (Title by default) and reads a player's commands, one a line, from standard input.
// Progress is kept in playerprefs.txt in the working folder.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        PlayerPrefs.Open("playerprefs.txt");
        var host = new Host();
        host.Load(args.Length > 0 ? args[0] : "Title");
        Console.WriteLine("commands: tap NAME, press NAME, next, back, move N, tilt Y, wait SECONDS, item NAME, show, quit");
        string line;
        while ((line = Console.ReadLine()) != null && host.Command(line)) { }
    }
}
