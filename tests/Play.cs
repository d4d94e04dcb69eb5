using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads a scene that example/ builds and plays it through the start's own input lines.
public abstract class Play
{
    protected Play()
    {
        Console.SetError(TextWriter.Null);
        Scenes.Register();
        Time.timeScale = 1;
    }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines) Scenes.Do(line);
    }

    protected static T Find<T>() where T : class => Scenes.Shown<T>().FirstOrDefault();
}
