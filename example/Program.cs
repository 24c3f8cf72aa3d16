// The example: does the engine's part. It starts at GameStartMenu, as the built game does, then reads one command a line:
//   N [Axis=value]... [Button]... [Escape]   run N frames with these held (a button left out is released)
//   click Object Method [argument]           what a UI button does, e.g. click StartMenu LoadSave 1
// and prints one status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadSceneAsync(Interfacefile.IString.SC_GameStartMenu);
Console.WriteLine(Scenes.Status());
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length >= 3 && words[0] == "click")
    {
        var target = Host.Find(words[1]);
        if (target == null || !Host.Call(target, words[2], words.Length > 3 ? words[3] : null))
            Console.WriteLine($"nothing to click: {words[1]} {words[2]}");
    }
    else if (words.Length >= 1 && int.TryParse(words[0], out int frames))
    {
        var axes = words.Skip(1).Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0], w => float.Parse(w.Split('=')[1]));
        Host.SetInput(words.Skip(1).Where(w => !w.Contains('=')), axes);
        Host.RunFrames(frames);
    }
    else
    {
        Console.WriteLine("usage: N [Axis=value]... [Button]... [Escape] | click Object Method [argument]");
        continue;
    }
    Console.WriteLine(Scenes.Status());
}
