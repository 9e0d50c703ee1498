/*
 * Boots the game, then reads commands until input ends, echoing each with its result, and saves
 * PlayerPrefs at the end.
 */
using System;
using UnityEngine;

Host.Boot();
Console.WriteLine(Host.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim().Length == 0) continue;
    Console.WriteLine("> " + line);
    Console.WriteLine(Host.Run(line));
}
PlayerPrefs.Save();
