// The start: stands in for the Unity player loading the game's scene. It builds the scene in
// code, runs the first frame (the home screen opens), then plays commands from standard input
// until the input ends or the game quits.
using System;
using UnityEngine;

public static class Program
{
    // Builds the scene, prints each change of game state, and runs the first frame.
    public static void StartGame()
    {
        SceneBuilder.Build();
        Singleton<GameManager>.Instance.GameStateChanged += g => Console.WriteLine("state: " + g);
        Engine.RunFrames(1);
    }

    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        StartGame();
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                CommandRunner.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        // The player closes the game: Unity writes PlayerPrefs out.
        if (!quit)
            PlayerPrefs.Save();
    }
}
