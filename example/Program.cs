// The host's part, played by Unity in the game: builds the menu scene, stores the launcher's
// channel, then delivers the input lines and runs frames.
using System;
using System.Linq;
using UnityEngine;

MenuScene scene = new MenuScene();
if (args.Length > 0)
{
    PlayerPrefs.SetString("whoareyou", args[0]);
}
scene.menu.LoadConnect();
scene.Run(10);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    GameObject button = word.Length == 2 && word[0] == "click" ? scene.widgets.Take(5).FirstOrDefault(b => b.name == word[1]) : null;
    if (button != null)
    {
        if (!UIEventListener.Click(button))
        {
            Console.WriteLine(word[1] + " is hidden");
        }
    }
    else if (line == "escape")
    {
        Input.keyDown = KeyCode.Escape;
    }
    else if (line == "offline")
    {
        Application.internetReachability = NetworkReachability.NotReachable;
    }
    else if (word.Length == 2 && word[0] == "rank")
    {
        scene.Rank(word[1]);
    }
    else if (word.Length == 5 && word[0] == "swipe")
    {
        float[] at = word.Skip(1).Select(float.Parse).ToArray();
        Console.WriteLine("swipe: " + scene.Swipe(at[0], at[1], at[2], at[3]));
    }
    else
    {
        Console.WriteLine("unknown line: " + line);
    }
    scene.Run(10);
}
