// Starts the game: builds Home, then reads one command a line from standard input and prints a
// status line after each (see Scenes.Do for the commands).
using System;
using System.Globalization;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Scenes.Start();
Console.WriteLine(Scenes.Do("wait 0.1"));
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(Scenes.Do(line));
}
