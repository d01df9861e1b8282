// Plays the game in a console, doing the host's part: it builds the game scene, runs its frames,
// and turns each typed command into the UI button's click it stands for. Debug output goes to
// standard error.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string usage = "commands: next | cam N | light | wait N | state NAME | win | lose | restart | menu | menulevel";
    static readonly string[] typeNames = { "corpse", "knight", "ghost", "bear" };

    public static void Main()
    {
        Application.levels["game"] = GameScene.Build;
        Application.levels["menu"] = () =>
        {
            Console.WriteLine("The menu scene is not in the source; progress is saved. Goodbye.");
            Environment.Exit(0);
        };
        Application.OpenLevel("game");
        Application.RunFrame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries))) Show();
                else Console.WriteLine(usage);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
            }
        }
    }

    /// <summary>A click happens within a frame, so each one is followed by that frame.</summary>
    static bool Run(string[] words)
    {
        var cc = UnityEngine.Object.FindObjectOfType<ControlCam>();
        var gm = UnityEngine.Object.FindObjectOfType<GameManager>();
        int n = 0;
        if (words.Length == 2 && (words[0] == "cam" || words[0] == "wait") && !int.TryParse(words[1], out n)) return false;
        switch (string.Join(" ", words.Take(1)) + "/" + words.Length)
        {
            case "next/1": cc.StartGame(); break;
            case "cam/2": cc.Cam(n); break;
            case "light/1": cc.light(); break;
            case "wait/2":
                for (int i = 0; i < n; i++) Application.RunFrame();
                return true;
            case "state/2": gm.ChangeState(words[1]); break;
            case "win/1": gm.Win(); break;
            case "lose/1": gm.Lose(); break;
            case "restart/1":
                // One frame loads the scene, the frame after starts it.
                gm.LevelRestart();
                Application.RunFrame();
                break;
            case "menu/1": gm.LoadMenu(); break;
            case "menulevel/1": gm.LoadMenulLevel(); break;
            default: return false;
        }
        Application.RunFrame();
        return true;
    }

    static void Show()
    {
        var cc = UnityEngine.Object.FindObjectOfType<ControlCam>();
        var enemy = UnityEngine.Object.FindObjectOfType<Enemy>();
        Console.WriteLine("night {0} | clock {1} | energy {2:0.00} | camera {3} | time {4}", cc.gameMode, cc.time.text,
            cc.energy.fillAmount, cc.activCam, Time.timeScale > 0 ? "runs" : "frozen");
        Console.WriteLine("shown: " + string.Join(", ", GameScene.screens.Where(s => s.activeInHierarchy).Select(s => s.name)));
        Console.WriteLine(string.Join(" | ", cc.enemy.Select(e => e.GetComponent<botcontroller>())
            .Select(b => typeNames[b.type] + " zone " + b.CurZone + " " + b.transform.position)) + " | Enemy " + enemy.transform.position);
    }
}
