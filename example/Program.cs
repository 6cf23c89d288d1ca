using System;
using UnityEngine;

// The start: does the engine's part for the game's scripts, one action line at a time (see README).
Play.Start();
string line;
while (!Host.QuitAsked && (line = Console.ReadLine()) != null)
    Play.Do(line);
