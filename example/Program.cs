// The host's part, in place of the game's scene: it builds the scene's objects with the real scripts
// and runs frames from typed lines, `tap` or `wait SECONDS`, printing what the screen shows after each.
// Usage: dotnet run --project example [-- SEED]
using System;
using System.Globalization;
using UnityEngine;

GameObject camera = Scene.Build(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
Console.WriteLine(Scene.Status(camera));
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 1 && words[0] == "tap")
        Scene.Tap();
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        Scene.Wait(seconds);
    else
    {
        Console.WriteLine("type tap or wait SECONDS");
        continue;
    }
    Console.WriteLine(Scene.Status(camera));
}

public static class Scene
{
    /// <summary>
    /// Builds the scene and runs its first frame; returns the "Main Camera" object that holds the managers.
    /// </summary>
    public static GameObject Build(int seed)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(seed);
        GameObject camera = new GameObject("Main Camera");
        GameManager gameManager = camera.AddComponent<GameManager>();
        UIManager uiManager = camera.AddComponent<UIManager>();
        camera.AddComponent<AdManager>();

        uiManager.tapToPlayCanvas = Canvas("Tap To Play Canvas", "TAP TO PLAY", true);
        uiManager.tapToPlayCanvas.AddComponent<TapToPlay>();
        uiManager.gameCanvas = Canvas("Game Canvas", "0", false);
        uiManager.gameScoreText = uiManager.gameCanvas.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>();
        uiManager.tapToStartNextRoundCanvas = Canvas("Tap To Start Next Round Canvas", "TAP TO START NEXT ROUND", false);
        uiManager.gameOverCanvas = Canvas("Game Over Canvas", "GAME OVER", false);

        // Sizes: a knife held at y -0.4 touches the circle and not at y -1, where it already touches
        // an obstacle or a stuck knife at the circle's bottom.
        gameManager.knifePrefab = new GameObject("Knife") { tag = "knife" };
        gameManager.knifePrefab.AddComponent<Knife>().enabled = false;
        gameManager.knifePrefab.AddComponent<Collider2D>().radius = 0.5f;
        Engine.Prefab(gameManager.knifePrefab);
        gameManager.zeroObstaclesCirclePrefab = Circle("Zero Obstacles Circle", 0);
        gameManager.twoObstaclesCirclePrefab = Circle("Two Obstacles Circle", 2);
        gameManager.threeObstaclesCirclePrefab = Circle("Three Obstacles Circle", 3);
        gameManager.fourObstaclesCirclePrefab = Circle("Four Obstacles Circle", 4);

        Engine.Frame(false);
        return camera;
    }

    /// <summary>
    /// A frame with a tap, then the three frames in which a thrown knife flies up from y -3 and lands.
    /// </summary>
    public static void Tap()
    {
        Engine.Frame(true);
        Wait(3 * Time.deltaTime);
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Engine.Frame(false);
    }

    public static string Status(GameObject camera)
    {
        GameManager gameManager = camera.GetComponent<GameManager>();
        UIManager uiManager = camera.GetComponent<UIManager>();
        string screen = uiManager.gameOverCanvas.activeInHierarchy ? "game over"
            : uiManager.tapToStartNextRoundCanvas.activeInHierarchy ? "tap to start next round"
            : uiManager.tapToPlayCanvas.activeInHierarchy ? "tap to play" : "game";
        Transform circle = gameManager.mainCircle.transform;
        int knives = 0;
        for (int i = 0; i < circle.childCount; i++)
            if (circle.GetChild(i).gameObject.tag == "knife") knives++;
        return $"{screen} | score {uiManager.gameScoreText.text} | hit points {uiManager.circleHitPoints} | "
            + $"{gameManager.mainCircle.name} at {circle.eulerAngles.z:0} degrees | knives stuck {knives}";
    }

    static GameObject Canvas(string name, string text, bool active)
    {
        GameObject canvas = new GameObject(name);
        GameObject child = new GameObject("Text");
        child.transform.SetParent(canvas.transform);
        UnityEngine.UI.Text label = child.AddComponent<UnityEngine.UI.Text>();
        label.text = text;
        label.color = new Color(1, 1, 1, 1);
        canvas.SetActive(active);
        return canvas;
    }

    static GameObject Circle(string name, int obstacles)
    {
        GameObject circle = new GameObject(name) { tag = "main circle" };
        circle.AddComponent<MainCircle>();
        circle.AddComponent<Collider2D>().radius = 2.0f;
        // Obstacles stand evenly on the rim, none at the bottom where the knife lands.
        for (int i = 0; i < obstacles; i++)
        {
            GameObject obstacle = new GameObject("Obstacle");
            obstacle.AddComponent<Collider2D>().radius = 0.4f;
            obstacle.transform.SetParent(circle.transform);
            double angle = (i + 0.5) * 2 * Math.PI / obstacles;
            obstacle.transform.position = new Vector3(2.75f * (float)Math.Sin(angle), -2.75f * (float)Math.Cos(angle), 0);
        }
        Engine.Prefab(circle);
        return circle;
    }
}
