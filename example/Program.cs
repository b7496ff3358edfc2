// Plays the part of the Unity editor's scene and assets: builds the objects and the story's steps in
// code and runs the game in the console. An empty line clicks the play button; 1, 2 or 3 presses
// that number key.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    // Each step: its name, its story text, then the steps that keys 1 to 3 lead to.
    private static readonly string[][] story =
    [
        ["Başlangıç", "Düşman ordusu sınırı geçti. Askerlerini topla ve ülkeni kurtar.\nBaşlamak için OYNA düğmesine bas.", "0"],
        ["0", "Yol üçe ayrılıyor.\n1: Köye git.\n2: Hana git.\n3: Ormana gir.", "1.1", "1.2", "2"],
        ["1.1", "Köylüler sana katıldı.\n1: Ormana yürü.", "Kurt Savaşı."],
        ["1.2", "Handaki paralı askerler sana katıldı.\n1: Haydutlara saldır.", "Han Savaşı"],
        ["2", "Orman karanlık.\n1: Kurtların izini sür.\n2: Bataklığa gir.", "Kurt Savaşı.", "9.2"],
        ["Kurt Savaşı.", "Kurtlar saldırıyor!\n1: Yola devam et.", "3.1"],
        ["Han Savaşı", "Haydutlar kılıçlarını çekti!\n1: Yola devam et.", "3.1"],
        ["3.1", "Bir köy daha sana katıldı.\n1: Yaralı kurt yavrusuna bak.\n2: Düşman kampına saldır.", "Kurt 1.", "Kamp Savaşı"],
        ["Kurt 1.", "Kurt yavrusu artık seninle.\n1: Düşman kampına saldır.", "Kamp Savaşı Kurtlu"],
        ["Kamp Savaşı Kurtlu", "Kurdunla kampa daldın!\n1: Bataklığa git.", "9.2"],
        ["Kamp Savaşı", "Kampa daldın!\n1: Bataklığa git.", "9.2"],
        ["9.2", "Bataklık askerlerini yuttu.\n1: Kaleye git.\n2: Başkente git.", "12.1", "17"],
        ["12.1", "Kale muhafızları saldırıyor!\n1: Köprüye git.", "15"],
        ["15", "Köprüde pusu!\n1: Başkente git.", "17"],
        ["17", "Başkentin ordusu sana katıldı.\n1: Müttefiklerini çağır.", "17.1"],
        ["17.1", "Müttefiklerin geldi.\n1: Büyük savaşa gir.", "Büyük Savaş"],
        ["Büyük Savaş", "Büyük düşman ordusu karşında!\n1: Savaş alanına bak.", "23"],
        ["23", "Ülken kurtuldu.\n1: Oyundan çık.", "23"],
    ];

    /// <summary>
    /// Loads the scene afresh and returns its TheGame; the serialized fields are set as the engine's
    /// serializer would.
    /// </summary>
    public static TheGame Load()
    {
        Engine.LoadScene();
        Dictionary<string, State> states = new Dictionary<string, State>();
        foreach (string[] step in story)
        {
            states[step[0]] = new State { name = step[0], currentImage = new Sprite { name = step[0] } };
        }
        foreach (string[] step in story)
        {
            Set(states[step[0]], "storyText", step[1]);
            Set(states[step[0]], "nextStates", step[2..].Select(next => states[next]).ToArray());
        }
        TheGame game = new GameObject("Oyun").AddComponent<TheGame>();
        Stats stats = game.gameObject.AddComponent<Stats>();
        Set(game, "text", Add<Text>("Hikaye", true));
        Set(game, "startingState", states[story[0][0]]);
        Set(game, "image", Add<Image>("Resim", false));
        Set(game, "playbutton", Add<Button>("Oyna", true));
        stats.soldierText = Add<Text>("Asker", false);
        stats.soldierText.text = "Soldier: 0";
        stats.enemyText = Add<Text>("Düşman", false);
        return game;
    }

    /// <summary>
    /// Clicks the play button while it is there: GAMESTART destroys it.
    /// </summary>
    public static void Click(TheGame game)
    {
        if (Engine.objects.Contains(Get<Button>(game, "playbutton").gameObject))
        {
            game.GAMESTART();
        }
    }

    /// <summary>
    /// What the screen shows: the story text, then the picture, soldier and enemy texts that are
    /// enabled.
    /// </summary>
    public static string Screen(TheGame game)
    {
        Stats stats = game.gameObject.GetComponent<Stats>();
        Image image = Get<Image>(game, "image");
        List<string> shown = new List<string>();
        if (image.enabled)
        {
            shown.Add("[" + image.sprite.name + "]");
        }
        foreach (Text text in new[] { stats.soldierText, stats.enemyText }.Where(text => text.enabled))
        {
            shown.Add(text.text);
        }
        return game.getText.text + "\n" + string.Join(" | ", shown);
    }

    public static void Main()
    {
        TheGame game = Load();
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Add(line);
            }
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        string shown = null;
        while (!Engine.quit && !lines.IsCompleted)
        {
            if (lines.TryTake(out string line))
            {
                if (line == "")
                {
                    Click(game);
                }
                else if (line is "1" or "2" or "3")
                {
                    // KeyCode.Alpha1 to Alpha3 are the characters '1' to '3'.
                    Engine.Press((KeyCode)line[0]);
                }
            }
            Engine.Frame(0.05f);
            string screen = Screen(game);
            if (screen != shown)
            {
                shown = screen;
                Console.WriteLine("\n" + shown);
            }
            Thread.Sleep(50);
        }
    }

    private static T Add<T>(string name, bool enabled) where T : MonoBehaviour, new()
    {
        T component = new GameObject(name).AddComponent<T>();
        component.enabled = enabled;
        return component;
    }

    private static FieldInfo Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
    }

    private static T Get<T>(object target, string name)
    {
        return (T)Field(target, name).GetValue(target);
    }

    private static void Set(object target, string name, object value)
    {
        Field(target, name).SetValue(target, value);
    }
}
