// The start: boots the game headless and runs every job (or the one named) with scripted input.
using System;
using System.IO;
using System.Linq;

var dataPath = Environment.GetEnvironmentVariable("PONY_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "pony-data");
var daytime = new Daytime.DaytimeServer();
var port = daytime.Start();
var names = args.Length > 0 ? args : Jobs.All.Keys.ToArray();
foreach (var name in names)
{
    Console.WriteLine("== " + name);
    Game.Boot(dataPath, port, name == "steam");
    Jobs.All[name]();
    Game.Quit();
}
daytime.Stop();
