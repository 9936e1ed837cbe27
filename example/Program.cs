// The start: does the engine's part, building the scenes SplashScreen, level1 and GameOver in code as
// the editor would hold them, then loads SplashScreen and plays the player's typed actions.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Settle runs the builder named by Engine.pending on a fresh object list, so each GameObject a
    /// builder creates joins the new scene. Register must run before the first Engine.Run after
    /// LoadScene, or the dictionary lookup throws KeyNotFoundException.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["SplashScreen"] = () => new GameObject("SplashScreen").AddComponent<SplashScreenScript>();
        Engine.scenes["level1"] = Level1;
        Engine.scenes["GameOver"] = GameOver;
    }

    /// <summary>
    /// Siblings are added in creation order, so GetChild(i) is the i-th child made here. The
    /// child's activeInHierarchy also follows its parent.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Level1()
    {
        new GameObject("Exit").AddComponent<exitScript>();
        Text points = new GameObject("Points").AddComponent<Text>();
        points.text = "0";

        GameObject controller = new GameObject("GameController");
        // GameOverScreen is child 0 of GameController; the tests reach it by GetChild(0), so
        // adding an earlier child would change what they find.
        GameObject gameOverScreen = Child(controller, "GameOverScreen");
        AudioSource efxSource = gameOverScreen.AddComponent<AudioSource>();
        // With length 3, AudioSource.isPlaying stays true for 3 simulated seconds after Play.
        efxSource.clip = new AudioClip { name = "waves", length = 3f };
        gameOverScreen.AddComponent<wavesScript>().efxSource = efxSource;
        controller.AddComponent<GCScript>().txtPoints = points;

        // Children 2 and 6 are the wide ones; 0 and 1 keep places of their own.
        GameObject spawner = new GameObject("Spawner");
        // The array order fixes the child indices: Television is 0, Lamp 1, Fridge 2, and so on up
        // to Washer 6.
        string[] devices = { "Television", "Lamp", "Fridge", "Microwave", "Toaster", "Computer", "Washer" };
        foreach (string device in devices)
        {
            GameObject aparelho = Child(spawner, device);
            GameObject progressbar = Child(aparelho, "LoadProgressbar");
            AparelhosScript script = aparelho.AddComponent<AparelhosScript>();
            script.LoadProgressbar = progressbar;
            // The script and the RadialProgressBarScript share one Image instance, so both read
            // and write the same fillAmount.
            script.fillImg = progressbar.AddComponent<Image>();
            progressbar.AddComponent<RadialProgressBarScript>().fillImg = script.fillImg;
        }
        // Only children 0 and 1 are placed here; the others keep the zero position of a new
        // Transform.
        spawner.transform.GetChild(0).localPosition = new Vector2(-250f, 60f);
        spawner.transform.GetChild(1).localPosition = new Vector2(-166f, 60f);
        // It is added after all seven children exist, and Awake runs only in the Settle after the
        // builder, so it sees the whole hierarchy.
        spawner.AddComponent<ObjectsSpawnScript>();

        GameObject list = new GameObject("List");
        // The tag is how Act and the tests find the list. FindGameObjectWithTag returns only an
        // active object.
        list.tag = "ListaItens";
        list.AddComponent<Animator>();
        Lista lista = list.AddComponent<Lista>();
        lista.txtLista = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject item = new GameObject("Item" + i);
            lista.txtLista[i] = item.AddComponent<Text>();
            item.AddComponent<ItemDaLista>();
        }
    }

    static void GameOver()
    {
        GameObject finalPoints = new GameObject("FinalPoints");
        finalPoints.AddComponent<Text>();
        finalPoints.AddComponent<FinalPointsScript>();
        new GameObject("Exit").AddComponent<exitScript>();
    }
}

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene("SplashScreen");
        // With zero seconds no frame runs, but the final Settle swaps in SplashScreen and calls
        // Awake and Start, so Show prints the built scene. Input is then read until ReadLine
        // returns null.
        Engine.Run(0f);
        Show();
        string line;
        while ((line = Console.ReadLine()) != null) Act(line);
    }

    // One player action: wait S, hold DEVICE S, tap or back; then the screen.
    public static void Act(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0f;
        // The last word counts as seconds only when there is more than one word; "hold Lamp 11"
        // gives 11, while "wait x" fails to parse and ends as an unknown action.
        bool timed = words.Length > 1 && float.TryParse(words[words.Length - 1], out seconds);
        GameObject list = GameObject.FindGameObjectWithTag("ListaItens");
        if (timed && words.Length == 2 && words[0] == "wait")
        {
            Engine.Run(seconds);
        }
        else if (timed && words.Length == 3 && words[0] == "hold")
        {
            // Only active objects that carry AparelhosScript match, so a hidden device or its
            // progress bar child is never chosen.
            GameObject device = Engine.objects.FirstOrDefault(o => o.name == words[1] && o.activeInHierarchy && o.GetComponent<AparelhosScript>() != null);
            if (device == null)
            {
                Console.WriteLine("There is no device " + words[1] + " on screen.");
                return;
            }
            // Eleven seconds run 704 frames of 1/64 s between the press and the release.
            device.SendMessage("OnMouseDown");
            Engine.Run(seconds);
            device.SendMessage("OnMouseUp");
        }
        else if (line.Trim() == "tap" && list != null)
        {
            // Tap calls the pointer-down and then the pointer-up handlers, and one frame follows
            // so Update sees the result.
            Engine.Tap(list);
            Engine.Run(Time.deltaTime);
        }
        else if (line.Trim() == "back")
        {
            // Run(deltaTime) loops exactly once, since t goes from 0 to 1/64, so GetKey(Escape) is
            // true during a single Update pass.
            Input.held.Add(KeyCode.Escape);
            Engine.Run(Time.deltaTime);
            Input.held.Remove(KeyCode.Escape);
        }
        else
        {
            Console.WriteLine("Unknown action here: " + line + " (try wait S, hold DEVICE S, tap or back)");
            return;
        }
        Show();
    }

    // The scene's name, then each active object with its text, bar fill, list state or place.
    static void Show()
    {
        // Indentation grows by two spaces per ancestor: Spawner gets 2 spaces, Television 4 and
        // its LoadProgressbar 6. A fill of 0.5 prints as 50%, and an unset "hide" prints as shown.
        Console.WriteLine("== " + Engine.sceneName);
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + o.name;
            for (Transform t = o.transform.parent; t != null; t = t.parent) line = "  " + line;
            Text text = o.GetComponent<Text>();
            if (text != null) line += ": " + text.text;
            Image bar = o.GetComponent<Image>();
            if (bar != null) line += ": " + Math.Round(bar.fillAmount * 100f) + "%";
            Animator animator = o.GetComponent<Animator>();
            if (animator != null) line += animator.GetBool("hide") ? " (hidden)" : " (shown)";
            if (o.GetComponent<AparelhosScript>() != null) line += " at x " + o.transform.localPosition.x;
            Console.WriteLine(line);
        }
    }
}
