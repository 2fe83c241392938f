// Starts the game in the scene named on the command line (else Main Menu), then reads one command
// a line: click NAME, slide NAME VALUE, pick NAME VALUE, type NAME TEXT, key 3, wait SECONDS. After
// each line it runs a frame (wait: as many as that time takes) and prints the screen.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

Game.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Main Menu");
Game.Step();
Console.Write(Game.Screen());
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 2);
    string rest = words.Length > 1 ? words[1] : "";
    int lastSpace = rest.LastIndexOf(' ');
    string name = lastSpace < 0 ? rest : rest.Substring(0, lastSpace), value = rest.Substring(lastSpace + 1);
    GameObject target = GameObject.Find(name);
    string said = null;
    float seconds = 0;
    switch (words[0])
    {
        case "click": said = Game.Click(rest); break;
        case "slide": target.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture); break;
        case "pick": target.GetComponent<TMP_Dropdown>().value = int.Parse(value); break;
        case "type": GameObject.Find(rest.Split(' ')[0]).GetComponent<InputField>().Type(rest.Substring(rest.IndexOf(' ') + 1)); break;
        case "key": Input.PressKey(Enum.Parse<KeyCode>("Alpha" + rest)); break;
        case "wait": seconds = float.Parse(rest, CultureInfo.InvariantCulture); break;
        default: said = "Unknown command: " + line; break;
    }
    if (said != null) Console.WriteLine(said);
    Game.Wait(seconds);
    Console.Write(Game.Screen());
}
