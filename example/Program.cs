using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// The start: plays Unity's part for the built game. Arguments: [scene] [width height], by default
// Menu at 1080 x 1920. Commands come one a line on standard input.
string scene = args.Length > 0 ? args[0] : "Menu";
int width = args.Length > 2 ? int.Parse(args[1]) : 1080;
int height = args.Length > 2 ? int.Parse(args[2]) : 1920;
string saveFolder = typeof(Game).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "SaveFolder").Value;

Game.Start(scene, width, height, saveFolder);
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
    Game.Run(line, Console.Out);
// Unity writes PlayerPrefs when the game quits.
PlayerPrefs.Save();
