using System;
using System.IO;
using System.Linq;
using CI.QuickSave;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each case starts from nothing, with its own save folder, and plays through the scenes as the example builds them.
public abstract class Play : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());

    protected Play()
    {
        Host.Reset(saves);
        Scenes.Register();
        UnityEngine.Random.InitState(7);
        Console.SetOut(Log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Host.Reset(saves);
        Directory.Delete(saves, true);
    }

    // Starts the game again on the same saves.
    protected void Launch()
    {
        Host.Reset(saves);
        Host.LoadScene("Menu");
        Host.Frame();
    }

    // A player's command, then one frame, as the example runs them.
    protected void Do(string target, string member, string value = null)
    {
        Assert.Null(Program.Command(target, member, value));
        Host.Frame();
    }

    protected void EnterBattle()
    {
        Launch();
        Do("MenuNavigationButtons", "ButtonBattle");
        Host.Run(0.2f);
        Assert.Equal("Test_Playground", Host.SceneName);
    }

    protected static GameObject Find(string name) => Host.Objects.LastOrDefault(go => go.name == name);

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    protected static UnitController[] Units(bool enemies) => Host.Objects.Select(go => go.GetComponent<UnitController>()).Where(u => u != null && u.isEnemy == enemies).ToArray();

    protected static QuickSaveReader Save(string root) => QuickSaveReader.Create(root, SaveSettings.GetSaveSettings());
}
