// Plays Unity's part for the cross-promotion scripts, and no more: sets the platform, the app's
// identifier and the persistent data folder, builds the scene, runs the player's load and its
// frames, then makes the clicks named on the command line (icon1, icon2, icon3, ad, banner, x).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Main(string[] args)
    {
        Application.platform = Enum.Parse<RuntimePlatform>(Setting("UNITY_PLATFORM", "WindowsEditor"));
        Application.identifier = Setting("APP_IDENTIFIER", "com.example.game");
        Application.persistentDataPath = Setting("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-host"));

        MoreGames panel = BuildScene();
        Player.Load();
        RunFrames();
        for (int n = 0; n < 3; n++)
        {
            Console.WriteLine("icon " + (n + 1) + ": " + Describe(panel.transform.GetChild(n).GetComponent<Image>().sprite));
        }

        foreach (string click in args)
        {
            Console.WriteLine("click " + click);
            Click(click == "banner" ? "FG" : click == "x" ? "Close" : click);
            if (click == "ad")
            {
                Console.WriteLine("banner: " + Describe(GameObject.Find("FG").GetComponent<Image>().sprite));
            }
        }
        Player.Quit();
    }

    static string Setting(string name, string fallback)
    {
        return Environment.GetEnvironmentVariable(name) ?? fallback;
    }

    /// <summary>
    /// A DefaultData with blank placeholder sprites, and a More Games panel: three icon buttons
    /// (icon1..icon3) and its ad button (ad).
    /// </summary>
    public static MoreGames BuildScene()
    {
        DefaultData defaults = new GameObject("DefaultData").AddComponent<DefaultData>();
        defaults.icon_1 = Placeholder("default icon_1");
        defaults.icon_2 = Placeholder("default icon_2");
        defaults.icon_3 = Placeholder("default icon_3");
        defaults.fg = Placeholder("default fg");

        GameObject panel = new GameObject("MoreGames");
        foreach (string name in new[] { "icon1", "icon2", "icon3", "ad" })
        {
            GameObject button = new GameObject(name);
            button.AddComponent<Image>();
            button.AddComponent<Button>();
            button.transform.SetParent(panel.transform);
        }
        MoreGames moreGames = panel.AddComponent<MoreGames>();
        for (int n = 1; n <= 3; n++)
        {
            int id = n;
            panel.transform.GetChild(n - 1).GetComponent<Button>().onClick.AddListener(() => moreGames.GoToGameStore(id));
        }
        panel.transform.Find("ad").GetComponent<Button>().onClick.AddListener(moreGames.ShowAd);
        return moreGames;
    }

    /// <summary>Frames until no coroutine is left, for 20 seconds at most.</summary>
    public static void RunFrames()
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (Player.Frame() && clock.Elapsed < TimeSpan.FromSeconds(20))
        {
            Thread.Sleep(10);
        }
    }

    /// <summary>Clicks the active button of that name, as the player would.</summary>
    public static void Click(string name)
    {
        GameObject button = GameObject.Find(name);
        if (button)
        {
            button.GetComponent<Button>().onClick.Invoke();
        }
        else
        {
            Console.WriteLine("no button " + name + " on screen");
        }
    }

    public static string Describe(Sprite sprite)
    {
        return sprite.texture.loadedBytes == null ? sprite.name : "cached image, " + sprite.texture.loadedBytes.Length + " bytes";
    }

    static Sprite Placeholder(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero, 100f);
        sprite.name = name;
        return sprite;
    }
}
