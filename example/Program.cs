// The start: does the engine's part for the game's scripts. It registers the scenes and prefabs, starts at
// scene 0, as Unity does, and turns typed lines from standard input into input, contacts and frames.
using System;
using Stubs;

Scenes.Register();
Engine.Boot();
Engine.Frame();
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
	if (Console.IsInputRedirected) Console.WriteLine("> " + line);
	Commands.Run(line);
}
