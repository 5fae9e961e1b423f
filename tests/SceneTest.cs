using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine and the menu scene as the example builds it, with the log captured.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly MenuScene scene;

    protected SceneTest()
    {
        Engine.Reset();
        Console.SetOut(log);
        scene = new MenuScene();
    }

    protected string Shown()
    {
        return MenuScene.Shown(scene.widgets);
    }
}
