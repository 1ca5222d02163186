using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts on a fresh engine stand-in and a fresh, empty save folder.
public abstract class GameTest : IDisposable
{
    protected readonly string saveFolder = Directory.CreateTempSubdirectory("game-test").FullName;

    protected GameTest()
    {
        EngineLoop.Reset();
        Application.persistentDataPath = saveFolder;
    }

    public void Dispose()
    {
        EngineLoop.Reset();
        Directory.Delete(saveFolder, true);
    }
}
