using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GamePlayTests
{
    /// <summary>Opens a scene of the example host from the given saved keys.</summary>
    internal static void Open(int scene, params (string key, string value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetString(key, value);
        UnityEngine.SceneManagement.SceneManager.build = Scenes.Build;
        Engine.Load(scene);
        Engine.Run(0.02f);
    }

    [Fact]
    public void SirenLightsAlternateEveryThreeTenthsOfASecond()
    {
        Open(1, ("Level", "1"));
        var siren = Scenes.Siren;
        Assert.True(siren.BlueLight.activeSelf);
        Assert.False(siren.RedLight.activeSelf);
        Engine.Run(0.3f);
        Assert.False(siren.BlueLight.activeSelf);
        Assert.True(siren.RedLight.activeSelf);
        Engine.Run(0.3f);
        Assert.True(siren.BlueLight.activeSelf);
    }
}
