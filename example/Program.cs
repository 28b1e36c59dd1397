// Starts the game as Unity would, then takes one command a line until the input ends, and quits.
using UnityEngine;

Host.Start();
string Line;
while ((Line = System.Console.ReadLine()) != null)
{
    Host.Command(Line);
}
Application.Quit();
