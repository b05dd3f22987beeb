/*
 * Loads the game, then runs each input line as a command and prints any output.
 */
using System;

Game.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected && line.Trim() != "")
        Console.WriteLine("> " + line);
    string output = Game.Do(line);
    if (output != "")
        Console.WriteLine(output);
}
