// ゲームの起動。Unity（ホスト）の役をする：シーンを組み立て、標準入力のコマンドでゲームを動かして画面を表示する。
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program
{
    /// <summary>
    /// Count of Engine.Log entries already printed. Print writes only the entries after this index,
    /// so each log line appears once across commands.
    /// </summary>
    static int shownLog;

    static void Main()
    {
        // Boot only queues scene 0. Run(0.1) is three frames: the first builds the scene at its
        // end, the second runs Awake and Start, and the third builds and starts any story scene
        // that Manager.Start queued.
        Boot();
        Engine.Run(0.1f);
        Print();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // The limit of two parts keeps everything after the first space as one argument, so a
            // label with spaces such as "NEXT >>" stays whole.
            string[] words = line.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "click": Engine.Click(words[1]); break;
                // The number is parsed without the local culture, so "wait 1.5" is always 1.5 s,
                // which is 45 frames at 30 per second.
                case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "touch": Touch(); break;
                // Ends the round the way a fall does. When no active Manager exists, as in the
                // story scenes, nothing happens.
                case "fall": UnityEngine.Object.FindObjectOfType<Manager>()?.GameOver(); break;
                // Sends the message to every active object, as the platform does when the app goes
                // to the background.
                case "pause": Engine.SendToAll("OnApplicationPause", true); break;
                case "resume": Engine.SendToAll("OnApplicationPause", false); break;
                // An unknown command skips the frame and the print below.
                default: Console.WriteLine("commands: click LABEL, wait SECONDS, touch, fall, pause, resume, quit"); continue;
            }
            // Run(0) still runs one frame, so a queued click is pressed in that frame's OnGUI pass
            // and the result is printed.
            Engine.Run(0);
            Print();
        }
    }

    // 端末の画面とレイヤー表を設定し、シーン0を読み込む。
    public static void Boot()
    {
        // At 320 dpi Density.Value is 2, so font sizes set in BuildScene are read back doubled;
        // the tests expect the result window's 18 to read 36.
        Screen.width = 1136;
        Screen.height = 640;
        Screen.dpi = 320;
        // The player object below is put on layer 8, and Touch finds the player by that layer.
        Engine.Layers[8] = "Player";
        // Called with the level index whenever a LoadLevel takes effect at the end of a frame.
        Engine.Scenes = BuildScene;
        Application.LoadLevel(0);
    }

    // シーンファイルの代わりに、オブジェクトとインスペクターの値を組み立てる。
    public static void BuildScene(int level)
    {
        // Levels 1 and 2 are the two story scenes. Any other index, 0 included, builds the game
        // scene.
        if (level == 1)
        {
            Story1 story1 = new GameObject("Story1").AddComponent<Story1>();
            story1.buttonStyle = Style("Next", 20);
            story1.textStyle = Style("StoryText", 16);
            return;
        }
        if (level == 2)
        {
            Story2 story2 = new GameObject("Story2").AddComponent<Story2>();
            story2.buttonStyle = Style("Next", 20);
            story2.textStyle = Style("StoryText", 16);
            return;
        }
        new GameObject("Manager").AddComponent<Manager>();
        new GameObject("StartButton").AddComponent<StartButton>().style = Style("Start", 24);
        new GameObject("WeightText").AddComponent<WeightText>();
        ResultWindow resultWindow = new GameObject("ResultWindow").AddComponent<ResultWindow>();
        resultWindow.textStyle = Style("ResultText", 18);
        resultWindow.specialTextStyle = Style("SpecialText", 22);
        resultWindow.twitterStyle = Style("Twitter", 16);
        resultWindow.facebookStyle = Style("Facebook", 16);
        resultWindow.lineStyle = Style("LINE", 16);
        resultWindow.googleAnalytics = new GameObject("GoogleAnalytics").AddComponent<GoogleAnalyticsV3>();
        resultWindow.bestText = new GameObject("BestText");
        resultWindow.bestText.SetActive(false);
        GameObject player = new GameObject("Player") { layer = 8 };
        player.AddComponent<Collider2D>();
        GameObject addWeightText = new GameObject("AddWeightText");
        Engine.Objects.Remove(addWeightText); // プレハブはシーンに置かない
        for (int i = 0; i < 3; i++)
        {
            GameObject item = new GameObject("SpecialItem");
            // The three items sit at x = 30, 50 and 70.
            item.transform.position = new Vector3(30 + 20 * i, 2, 0);
            item.AddComponent<Collider2D>();
            item.AddComponent<SpecialItem>().addWeightText = addWeightText;
        }
        for (int i = 0; i < 5; i++)
        {
            GameObject block = new GameObject("StartBlocks");
            // The five blocks start at x = 0, 5, 10, 15 and 20.
            block.transform.position = new Vector3(5 * i, -2, 0);
            block.AddComponent<Rigidbody2D>();
            block.AddComponent<StartBlocks>();
        }
    }

    static GUIStyle Style(string name, int fontSize)
    {
        return new GUIStyle { name = name, fontSize = fontSize };
    }

    // プレイヤーが次のスペシャルアイテムに触れる。
    static void Touch()
    {
        // Returns the first active item in creation order. A touched item is removed at the end of
        // its frame, so repeated touches take the items from x 30 onward.
        SpecialItem item = UnityEngine.Object.FindObjectOfType<SpecialItem>();
        if (item != null)
        {
            // The item's trigger handler receives the collider of the first layer-8 object, the
            // same way a real contact with the player would.
            item.gameObject.SendMessage("OnTriggerEnter2D", Engine.Objects.First(o => o.layer == 8).GetComponent<Collider2D>());
        }
    }

    /// <summary>
    /// Shows one frame's state: the active objects with their positions, the texts from the last
    /// OnGUI pass, both weight texts, then only the log lines added since the previous print.
    /// </summary>
    static void Print()
    {
        Console.WriteLine("----");
        foreach (GameObject gameObject in Engine.Objects.Where(o => o.activeSelf))
        {
            Console.WriteLine(gameObject.name + " " + gameObject.transform.position);
        }
        foreach (string text in Engine.Drawn)
        {
            // Multi-line labels keep the "| " prefix on every line.
            Console.WriteLine("| " + text.Replace("\n", "\n| "));
        }
        WeightText weightText = UnityEngine.Object.FindObjectOfType<WeightText>();
        if (weightText != null)
        {
            Console.WriteLine("weight: " + weightText.getWeightText() + "  " + weightText.getLightWeightText());
        }
        foreach (string log in Engine.Log.Skip(shownLog))
        {
            Console.WriteLine("log: " + log);
        }
        shownLog = Engine.Log.Count;
    }
}
