// The start: builds the game's scene and plays it from commands typed one a line (see README).
using System;

GameScene scene = new GameScene();
Console.WriteLine(scene.State());

for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    Console.WriteLine(scene.Execute(line));
}
