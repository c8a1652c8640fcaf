// The start: does the engine player's part. It loads a scene, reads one command a line from
// standard input, runs frames of 1/30 s and prints the screen.
using System;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "commands: click NAME | press NAME | release NAME | axis NAME VALUE | wait SECONDS | show";

    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first argument names the scene to load; with none, "level" is used, one of the three
        // names Scenes.Register adds.
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "level");
        Engine.Frame(1f / 30);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words are split on single spaces, and rest rejoins all but the first, so "press Fire
            // 1" passes "Fire 1" whole; a blank line leaves words[0] empty and prints the usage.
            string[] words = line.Trim().Split(' ');
            string rest = string.Join(" ", words.Skip(1));
            // For axis the value is the last word and the name is everything between, so "axis
            // Move X 0.5" sets "Move X" to 0.5; wait runs its seconds as 1/30 s frames, so "wait
            // 1" runs 30.
            float number;
            // GameObject.Find searches only active objects, so clicking a hidden button or an
            // object without a Button prints the usage instead.
            if (words[0] == "click" && GameObject.Find(rest)?.GetComponent<Button>() is Button button)
                button.onClick.Invoke();
            else if (words[0] == "press" && words.Length > 1)
                CF2Input.Press(rest);
            else if (words[0] == "release" && words.Length > 1)
                CF2Input.Release(rest);
            else if (words[0] == "axis" && words.Length > 2 && float.TryParse(words.Last(), out number))
                CF2Input.SetAxis(string.Join(" ", words.Skip(1).Take(words.Length - 2)), number);
            else if (words[0] == "wait" && words.Length == 2 && float.TryParse(rest, out number))
                Engine.Run(number);
            else if (words[0] == "show")
                Show();
            else
                Console.WriteLine(Usage);
        }
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Application.loadedLevelName);
        foreach (GameObject g in Engine.ActiveObjects())
        {
            Text text = g.GetComponent<Text>();
            if (text != null && text.enabled)
                Console.WriteLine("  " + g.name + ": " + text.text.Replace("\n", " "));
        }
        // These panels are picked from all objects, not only active ones, so an inactive panel is
        // still reported as hidden.
        string[] panels = { "Loading", "Toast", "PanelWin", "PanelGameOver" };
        foreach (GameObject g in Engine.AllObjects().Where(g => panels.Contains(g.name)))
            Console.WriteLine("  " + g.name + (g.activeInHierarchy ? " shown" : " hidden"));
        foreach (GameObject g in Engine.ActiveObjects().Where(g => g.tag == "Player" || g.tag == "Enemy"))
            Console.WriteLine("  " + g.name + " at " + g.transform.position);
    }
}
