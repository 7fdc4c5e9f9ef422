using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: registers the scenes, loads scene 0, then plays standard input a line at a time
// (the words are in README.md) and prints the loaded scene's name and the texts on screen.
Scenes.Register();
SceneManager.LoadScene(0);
Engine.Step();
string line;
while ((line = Console.ReadLine()) != null)
{
    Input.axes.Clear();
    float seconds = 0;
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        var axis = word.Split('=');
        if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
            Input.axes[axis[0]] = value;
        else if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float time))
            seconds = time;
        else if (Enum.TryParse(word, out KeyCode key))
            Input.PressKey(key);
        else if (word == "MainMenu" || word == "ReplayGame")
            Click(word);
        else
            Console.Error.WriteLine("unknown word: " + word);
    }
    for (int frame = 0; frame < Math.Max(1, (int)MathF.Round(seconds / Engine.FrameTime)); frame++)
    {
        Engine.Step();
        if (Application.quitRequested)
        {
            Console.WriteLine("quit");
            return;
        }
    }
    Console.WriteLine(SceneManager.GetActiveScene().name);
    foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.text != ""))
        Console.WriteLine(text.text);
}

// A button of the game over panel calls the GameController's method of its name while the panel shows.
static void Click(string button)
{
    var game = UnityEngine.Object.FindObjectsOfType<GameController>().FirstOrDefault();
    if (game == null || !game.GameOverPanel.activeInHierarchy) return;
    if (button == "MainMenu") game.MainMenu();
    else game.ReplayGame();
}
