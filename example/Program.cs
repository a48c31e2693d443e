// Runs Racing Frenzy on typed commands, one a line: click NAME, press NAME, release NAME, key Escape,
// wait SECONDS, show, quit.
using System;
using UnityEngine;

Game.Start();
string line;
while (!Host.quit && (line = Console.ReadLine()) != null) Game.Do(line);
