// The host: does the engine player's part for the game's scripts. It builds the scenes (Scenes.cs),
// starts in the menu and plays the game from commands typed one a line (Commands.cs).
using System;
using UnityEngine;

Scenes.Register();
Host.LoadScene("Menu");
Console.WriteLine("Menu loaded; " + Commands.Help);
for (string line; (line = Console.ReadLine()) != null;)
{
    string output = Commands.Run(line);
    if (output.Length > 0) Console.WriteLine(output);
}
