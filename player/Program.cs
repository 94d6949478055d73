/*
 * Uses the prefs file named by the first argument, else playerprefs.txt. A press, move or release
 * is followed by exactly one frame, a click by none and a wait by its frame count; after each line
 * any message is printed, then the screen, unless quit was asked, which ends the program with 0,
 * as does the end of input.
 */
using System;
using System.Linq;
using UnityEngine;

// The start: loads the scene, then takes one command a line and prints the screen after each.
var Scene = new GameScene(args.Length > 0 ? args[0] : "playerprefs.txt");
Console.WriteLine(Scene.Show());
string Line;
while ((Line = Console.ReadLine()) != null)
{
    string[] Words = Line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string Said = null;
    if (Words.Length > 1 && Words[0] == "click")
    {
        // The rest of the line is rejoined, so "click ship 1" names the button "ship 1".
        Said = Scene.Click(string.Join(" ", Words.Skip(1)));
    }
    else if (Words.Length == 3 && Words[0] is "press" or "move" && float.TryParse(Words[1], out float X) && float.TryParse(Words[2], out float Y))
    {
        if (Words[0] == "press")
        {
            Engine.Press(X, Y);
        }
        else
        {
            Engine.Move(X, Y);
        }
        Engine.Frame();
    }
    else if (Words.Length == 1 && Words[0] == "release")
    {
        Engine.Release();
        Engine.Frame();
    }
    else if (Words.Length == 2 && Words[0] == "wait" && float.TryParse(Words[1], out float Seconds))
    {
        Scene.Wait(Seconds);
    }
    else
    {
        Said = "commands: click NAME [N], press X Y, move X Y, release, wait S (screen pixels, 0 0 bottom left, 1080 by 1920)";
    }
    if (Engine.QuitAsked)
    {
        Console.WriteLine("quit");
        return 0;
    }
    if (Said != null)
    {
        Console.WriteLine(Said);
    }
    Console.WriteLine(Scene.Show());
}
return 0;
