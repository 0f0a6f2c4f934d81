using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tests' one way in: a scene of the example host, opened from the given saved keys.</summary>
public abstract class SceneTest
{
    protected static void Open(int scene, Action save = null)
    {
        PlayerPrefs.DeleteAll();
        save?.Invoke();
        SceneManager.build = Scenes.Build;
        Engine.Load(scene);
    }

    protected static int LastLoaded => SceneManager.loads[^1];
}
