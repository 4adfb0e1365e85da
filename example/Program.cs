// Plays the Unity engine's part for the scripts in src/: it builds the scenes, starts them, turns
// typed lines into button clicks and prints what the screen would show.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        SceneManager.LoadScene(0);
        SceneSelect menu = new SceneSelect();
        Console.WriteLine("Connect 5. Choose: 1 two players, 2 against the computer");
        string choice;
        while ((choice = Console.ReadLine()?.Trim()) != "1" && choice != "2")
        {
            if (choice == null) return;
            Console.WriteLine("Type 1 or 2");
        }
        if (choice == "1") menu.loadMultiplayer();
        else menu.loadComputer();

        GameScene scene = GameScene.Load(SceneManager.GetActiveScene().buildIndex);
        Console.WriteLine("Type a column, 1 to 11 from the left, or r to restart.");
        Console.WriteLine(scene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string refused = scene.Click(line.Trim());
            if (refused != null) Console.WriteLine(refused);
            Console.WriteLine(scene.Screen());
        }
    }
}

/// <summary>
/// A game scene as the scene file holds it: build index 1 is the two-player scene, 2 the one
/// against the bot.
/// </summary>
public class GameScene
{
    public GameManager Manager;
    public GameObject[] Buttons = new GameObject[11];
    public GameObject[] Spawns = new GameObject[11];
    public GameObject Restart;

    /// <summary>
    /// Builds the scene's objects, then calls GameManager.Start as the engine does.
    /// </summary>
    public static GameScene Load(int buildIndex)
    {
        GameScene scene = new GameScene();
        for (int i = 1; i <= 11; i++)
        {
            scene.Buttons[i - 1] = new GameObject("Column " + i, "Button" + i);
            scene.Spawns[i - 1] = new GameObject("Spawn " + i, "Spawn" + i);
            scene.Spawns[i - 1].transform.position = new Vector3(i, 10f, 0f);
        }
        scene.Restart = new GameObject("Restart", "resetButton");
        scene.Manager = new GameManager
        {
            type = buildIndex == 1 ? 2 : 1,
            redCylinder = new GameObject("Red Cylinder"),
            blueCylinder = new GameObject("Blue Cylinder"),
            info = new Text(),
            redScoreText = new Text { text = "0" },
            blueScoreText = new Text { text = "0" },
        };
        typeof(GameManager).GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(scene.Manager, null);
        return scene;
    }

    /// <summary>
    /// A column number clicks that column's button, r the restart button. Returns why the click
    /// reached no button, or null when it did.
    /// </summary>
    public string Click(string input)
    {
        if (input == "r")
        {
            if (!Restart.activeSelf) return "The restart button is not shown.";
            Manager.restart_button();
        }
        else if (int.TryParse(input, out int column) && column >= 1 && column <= 11)
        {
            if (!Buttons[column - 1].activeSelf) return "The button of column " + column + " is not shown.";
            Manager.add_cylinder(column);
        }
        else return "No such button: type 1 to 11 or r.";
        return null;
    }

    /// <summary>
    /// The board's 8 rows, top first: R red, B blue, . empty. Each cylinder falls in the column of
    /// the spawn point where it was made, on top of the ones made there before it.
    /// </summary>
    public string[] Board()
    {
        char[][] rows = Enumerable.Range(0, 8).Select(_ => new string('.', 11).ToCharArray()).ToArray();
        int[] filled = new int[11];
        foreach (GameObject cylinder in GameObject.Scene.Where(o => o.name.EndsWith("Cylinder(Clone)")))
        {
            int column = Array.FindIndex(Spawns, s => s.transform.position.x == cylinder.transform.position.x);
            rows[7 - filled[column]++][column] = cylinder.name[0];
        }
        return rows.Select(r => new string(r)).ToArray();
    }

    public string Screen()
    {
        return string.Join("\n", Board()) + "\n" + Manager.info.text + "   red " + Manager.redScoreText.text + " : "
            + Manager.blueScoreText.text + " blue" + (Restart.activeSelf ? "   [r] restart" : "");
    }
}
