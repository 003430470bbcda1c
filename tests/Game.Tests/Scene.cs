using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's scene and PlayerPrefs are static, as in one Unity player.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs in a new player with an empty persistent data folder.</summary>
public abstract class Scene : IDisposable
{
    protected Scene()
    {
        Application.platform = RuntimePlatform.WindowsEditor;
        Application.identifier = "com.example.game";
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game-tests-").FullName;
    }

    public void Dispose()
    {
        Player.Quit();
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }
}
