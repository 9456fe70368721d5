/*
 * The program's start: builds what the game's scene and prefabs hold, then hands control to the
 * engine stand-in's player, which reads typed commands from standard input.
 */
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scene.Build();
        Host.Run(Console.In);
    }
}
