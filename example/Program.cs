/*
 * Builds the scene from the arguments, then runs each input line as a command.
 */
using System;

string line;
Scene.Build(args);
while ((line = Console.ReadLine()) != null)
	Scene.Do(line);
