// The start: boots the game headless and runs every job (or the ones named) with scripted input.
using System;
using System.IO;
using System.Linq;

var dataPath = Environment.GetEnvironmentVariable("PONY_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "pony-data");
UnityEngine.Debug.Quiet = true;
foreach (var name in args.Length > 0 ? args : Jobs.All.Keys.ToArray())
{
    Console.WriteLine("== " + name);
    Game.Boot(dataPath, name == "steam");
    Jobs.All[name]();
    Game.Quit();
}
Game.Daytime.Stop();
