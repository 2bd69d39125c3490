using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host on a new save folder and hands it commands, as a player would.</summary>
public abstract class Play : IDisposable
{
    protected readonly string save = Directory.CreateTempSubdirectory().FullName;

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    protected void StartMenu()
    {
        Host.Start(save);
        Run("wait 2");
    }

    protected void StartBoard()
    {
        StartMenu();
        Run("scene 2", "wait 0.1");
    }

    protected static T Get<T>(string path) => Host.Find(path).GetComponent<T>();
    protected static string Text(string path) => Get<TextMeshProUGUI>(path).text;
    protected static bool Shown(string path) => Engine.Roots.Any(r => r.name == path.Split('/')[0]) && Host.Find(path).activeInHierarchy;
    public void Dispose() => Directory.Delete(save, true);

    protected string File(string name) => System.IO.File.ReadAllText(Path.Combine(save, name));
}
