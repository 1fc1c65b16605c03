// Plays the host of the Unity engine stand-in: builds the scenes, and turns commands into input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Start only queues the menu; the first Run, with the empty command, runs the frame that
        // builds it.
        Start();
        // Each input line runs as one command, until input ends or Application.Quit has set
        // quitting.
        for (var command = ""; command != null && !Application.quitting; command = Console.ReadLine())
            Console.WriteLine(Run(command));
    }

    public static void Start()
    {
        SceneManager.scenes["Menu"] = () => new GameObject("Menu").AddComponent<MenuScript>().highScore = new GameObject("HighScore").AddComponent<Text>();
        SceneManager.scenes["Game"] = () =>
        {
            Body("Player", -4, 1).AddComponent<PlayerMovement>();
            var manager = Body("GameManager", -6, 10).AddComponent<GameManager>();
            manager.pauseImage = new GameObject("PauseImage");
            manager.endImage = new GameObject("EndImage");
            manager.score = new GameObject("Score").AddComponent<Text>();
            var spawn = new GameObject("EnemySpawn").AddComponent<EnemySpawn>();
            // Three spawn points at x -2, 0 and 2, six units up, level with the player's lanes.
            spawn.spawnPoints = new[] { -2f, 0, 2 }.Select(x => new Transform { position = new(x, 6, 0) }).ToArray();
            spawn.EnemyPrefub = Body("Enemy", 0, 1);
            spawn.EnemyPrefub.AddComponent<Rigidbody2D>();
            // The enemy template leaves the scene so frames neither move nor collide it, while
            // Instantiate still copies its collider and body.
            GameObject.scene.Remove(spawn.EnemyPrefub);
        };
        SceneManager.LoadScene("Menu");
    }

    // Tagged with its name.
    static GameObject Body(string name, float y, float width)
    {
        var body = new GameObject(name) { tag = name, transform = { position = new(0, y, 0) } };
        body.AddComponent<Collider2D>().size = new(width, 1, 0);
        return body;
    }

    // Runs a command, then a frame; returns the scene.
    public static string Run(string command)
    {
        var words = command.Split(' ');
        // wait s runs round(s × 60) frames in all, the last one by the Frame below: wait 3 gives
        // 179 here plus one.
        if (words[0] == "wait")
            for (var frame = 1; frame < Math.Round(float.Parse(words[1]) * 60); frame++) Engine.Frame();
        else if (words[0] == "touch")
            Input.touches = [new(TouchPhase.Began, new(float.Parse(words[1]), 0))];
        else if (Enum.TryParse(words[0], out KeyCode key))
            Input.key = key;
        else if (words[0].Split('.') is [var type, var method])
        {
            // First throws when no component on any object, active or not, has that class name.
            var script = GameObject.scene.SelectMany(obj => obj.components).First(component => component.GetType().Name == type);
            // The remaining words go as string arguments to a public method, so
            // MenuScript.LoadScene Game calls LoadScene with "Game".
            script.GetType().GetMethod(method).Invoke(script, words[1..]);
        }
        Engine.Frame();
        // Inactive objects are left out; a Text shows its text, others their position to two
        // decimals, as Player <2, -4, 0>.
        return string.Join(" | ", GameObject.scene.Where(obj => obj.activeSelf)
            .Select(obj => obj.name + (obj.GetComponent<Text>() is Text text ? ": " + text.text : $" {obj.transform.position:0.##}")));
    }
}
