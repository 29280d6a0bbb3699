using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The host's part: builds the scene, then reads one command a line and prints a status line after
// each. jump/unjump and attack/release press and let go of the buttons, esc is the Escape key for
// one frame, yes/no click the shown board's buttons, wait S runs S seconds; any other line runs one
// frame. It ends at the end of input or when a level is loaded.
Scene.Build();
InputController input = Player.I.GetComponent<InputController>();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ');
    TWBoard board = UnityEngine.Object.FindObjectsOfType<TWBoard>().LastOrDefault();
    switch (words[0])
    {
        case "jump": input.OnPushJump(); break;
        case "unjump": input.OnUnPushJump(); break;
        case "attack": input.OnPushAttack(); break;
        case "release": input.OnUnPushAttack(); break;
        case "esc": Input.Press(KeyCode.Escape); break;
        case "yes": if (board != null) board.OnClickYes(); break;
        case "no": if (board != null) board.OnClickNo(); break;
    }
    if (Engine.loadedLevel == null)
    {
        Engine.Run(words[0] == "wait" && words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : Engine.STEP);
    }
    string texts = string.Join(" | ", UnityEngine.Object.FindObjectsOfType<Text>().Select(t => t.text).Where(t => t != ""));
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2} {1} level {2} speed {3:F2} hp {4} coins {5} enemies {6} | {7}",
        Time.time, GamePlay.GAMESTAGE, GamePlay.GAMELEVEL, GamePlay.SPEED, Player.I == null ? 0 : Player.I.HP,
        GamePlay.I == null ? 0 : GamePlay.I.COIN, EnemyManager.I == null ? 0 : EnemyManager.I.ENEMIES.Count, texts));
    if (Engine.loadedLevel != null)
    {
        Console.WriteLine("level loaded: " + Engine.loadedLevel);
        break;
    }
}
