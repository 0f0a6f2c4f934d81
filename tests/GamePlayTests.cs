/*
 * Checks the gameplay scene's behaviours on the stub engine. Each test opens scene 1 with chosen
 * saved prefs, drives GamePlay and the scene's objects by direct calls, SendMessage and frames of
 * Engine.Run, and reads the objects Scenes wired. Timings count whole frames of 0.02 s, so bounds
 * such as 2.9 s and 3.1 s place a delay between two frames.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GamePlayTests : SceneTest
{
    static GamePlay Game => Scenes.Game;

    /// <summary>
    /// Saves the level to open, and optionally marks one level key unlocked, before the load; then
    /// runs one frame so Start runs.
    /// </summary>
    static void OpenLevel(string level, string unlocked = null)
    {
        Open(1, () =>
        {
            PlayerPrefs.SetString("Level", level);
            if (unlocked != null) PlayerPrefs.SetString(unlocked, "unlocked");
        });
        Engine.Run(0.02f);
    }

    [Fact]
    public void SceneOpensWithTheLevelsGroundTheAudioAndTheLevelLocks()
    {
        // Each pair is a level and the ground texture index it is expected to get.
        foreach (var (level, texture) in new[] { ("4", 0), ("5", 1), ("10", 2), ("15", 3) })
        {
            OpenLevel(level);
            Assert.Same(Game.groundTextures[texture], Game.Ground.GetComponent<Renderer>().material.mainTexture);
        }
        // With no Audio pref of "On", the scene is expected to start muted.
        Assert.True(Game.GetComponent<AudioSource>().mute);

        // timeScale is set to 0 first, so the assertion below shows that opening the scene resets
        // it to 1.
        Time.timeScale = 0;
        Open(1, () =>
        {
            PlayerPrefs.SetString("Level", "2");
            PlayerPrefs.SetString("Audio", "On");
            PlayerPrefs.SetString("Level2", "unlocked");
        });
        Engine.Run(0.02f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.GetComponent<AudioSource>().mute);
        // Level2 is unlocked, so level 2's button shows instead of its locked twin, while level 3
        // stays locked.
        Assert.True(Game.Levels[0].activeSelf && !Game.LockedLevels[0].activeSelf);
        Assert.True(!Game.Levels[1].activeSelf && Game.LockedLevels[1].activeSelf);
    }

    [Fact]
    public void PauseSwapsThePausePanelAndTheControlsAndStopsTime()
    {
        OpenLevel("1");
        var panel = GameObject.FindGameObjectWithTag("UI").transform.GetChild(3).gameObject;
        var controls = GameObject.FindGameObjectWithTag("Player");
        Game.Pause();
        Assert.True(panel.activeSelf);
        // The held reference is read because FindGameObjectWithTag skips inactive objects.
        Assert.False(controls.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Game.Resume();
        Assert.False(panel.activeSelf);
        Assert.True(controls.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartReloadsTheGameEvenFromPauseAndMainMenuSkipsTheStartButton()
    {
        OpenLevel("1");
        var game = Game;
        Game.Pause();
        Game.Restart();
        // Even though Pause set timeScale to 0, the old scene is still open after four frames and
        // has been replaced after six.
        Engine.Run(0.08f);
        Assert.Same(game, Game);
        Engine.Run(0.04f);
        Assert.Equal(1, LastLoaded);
        Assert.NotSame(game, Game);

        Game.MainMenu();
        // The Hold pref is written at once, before any frame, and the menu then opens straight on
        // the start loading screen.
        Assert.Equal("no", PlayerPrefs.GetString("Hold"));
        Engine.Run(0.04f);
        Assert.Equal(0, LastLoaded);
        Assert.True(Scenes.Hold.LoadingScreen.activeSelf);
    }

    [Fact]
    public void SkipUnlocksTheNextLevelAndAChosenLevelLoads()
    {
        OpenLevel("2");
        Game.Skip();
        Assert.Equal("unlocked", PlayerPrefs.GetString("Level3"));
        Assert.True(Game.Levels[1].activeSelf && !Game.LockedLevels[1].activeSelf);

        var game = Game;
        // Levels[1] is named "3", so the saved level is "3", and one frame later the scene
        // reloads.
        EventSystem.current.SetSelectedGameObject(Game.Levels[1]);
        Game.SaveSelectedLevel();
        Assert.Equal("3", PlayerPrefs.GetString("Level"));
        Engine.Run(0.02f);
        Assert.NotSame(game, Game);
    }

    [Fact]
    public void HelpShowsTheLevelsHelpForThreeSeconds()
    {
        OpenLevel("2");
        Game.Help();
        Assert.True(Game.HelpGameObjects[1].activeSelf);
        // After 2.9 s help is still shown, and by 3.1 s it is hidden, so the timer ends near 3 s.
        Engine.Run(2.9f);
        Assert.True(Game.HelpGameObjects[1].activeSelf);
        Engine.Run(0.2f);
        Assert.False(Game.HelpGameObjects[1].activeSelf);
    }

    [Fact]
    public void TheThirdRealHitFailsAndFreezesTheCar()
    {
        OpenLevel("1");
        var car = GameObject.FindGameObjectWithTag("car");
        var hits = car.GetComponent<hitsController>();
        var barrier = Game.transform.parent.Find("Barrier").gameObject;
        Assert.Equal("3", hits.hits.text);
        // Ground and parking cost nothing. Barriers lower the count from 3 to 1, and the third
        // barrier takes it to 0, which shows the fail panel and freezes the car.
        car.SendMessage("OnCollisionEnter", new Collision(Game.Ground));
        car.SendMessage("OnCollisionEnter", new Collision(GameObject.FindGameObjectWithTag("Destination")));
        Assert.Equal("3", hits.hits.text);
        car.SendMessage("OnCollisionEnter", new Collision(barrier));
        car.SendMessage("OnCollisionEnter", new Collision(barrier));
        Assert.Equal("1", hits.hits.text);
        Assert.False(hits.panelfail.activeSelf);
        car.SendMessage("OnCollisionEnter", new Collision(barrier));
        Assert.Equal("0", hits.hits.text);
        Assert.True(hits.panelfail.activeSelf);
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void CounterFollowsTheEnemiesAndHelicoptersEachFrame()
    {
        OpenLevel("1");
        Assert.Equal(("Enemies are: 2", "Helies are: 1"), (Scenes.Counter.enemy.text, Scenes.Counter.heli.text));
        // A hidden helicopter no longer matches the tag search, so after one frame's Update the
        // count is 0.
        GameObject.FindGameObjectWithTag("Heli").SetActive(false);
        Engine.Run(0.02f);
        Assert.Equal("Helies are: 0", Scenes.Counter.heli.text);
    }

    [Fact]
    public void HeadShotsTripleTheDamageAndAnEnemyOutOfHealthIsGone()
    {
        OpenLevel("1");
        var enemy = GameObject.FindGameObjectWithTag("Enemy");
        var health = enemy.GetComponent<Status1>();
        var bullet = new GameObject("Bullet").AddComponent<AS_Bullet>();
        // With Damage 10, a body shot takes 10 (to 90) and a head shot takes 30 (to 60). At Damage
        // 20, a head shot takes 60 and reaches exactly 0, which Status1 counts as death.
        bullet.Damage = 10;
        void Shoot(string part) => enemy.transform.Find(part).GetComponent<AS_BulletHiter>().OnHit(new RaycastHit(), bullet);
        Shoot("Body");
        Assert.Equal(90, health.Health);
        Shoot("Head");
        Assert.Equal(60, health.Health);
        Assert.True(enemy);
        bullet.Damage = 20;
        Shoot("Head");
        Assert.False(enemy);
        Engine.Run(0.02f);
        Assert.Equal("Enemies are: 1", Scenes.Counter.enemy.text);
    }

    [Fact]
    public void OnlyARocketExplodesTheTankWhichGoesASecondLater()
    {
        OpenLevel("1");
        var tank = Scenes.Tank.gameObject;
        // An object without the rocketBullet tag leaves the explosion hidden.
        tank.SendMessage("OnCollisionEnter", new Collision(new GameObject("Stone")));
        Assert.False(Scenes.Tank.explosion.activeSelf);
        tank.SendMessage("OnCollisionEnter", new Collision(new GameObject("Rocket") { tag = "rocketBullet" }));
        Assert.True(Scenes.Tank.explosion.activeSelf);
        // 48 frames later the tank is still there, and 51 frames later it is gone, so it is
        // removed about a second after the hit.
        Engine.Run(0.96f);
        Assert.True(tank);
        Engine.Run(0.06f);
        Assert.False(tank);
    }

    [Fact]
    public void SirenLightsAlternateEveryThreeTenthsOfASecond()
    {
        OpenLevel("1");
        var siren = Scenes.Siren;
        Assert.True(siren.BlueLight.activeSelf && !siren.RedLight.activeSelf);
        // The lights start blue and swap every 15 frames.
        Engine.Run(0.3f);
        Assert.True(!siren.BlueLight.activeSelf && siren.RedLight.activeSelf);
        Engine.Run(0.3f);
        Assert.True(siren.BlueLight.activeSelf && !siren.RedLight.activeSelf);
    }
}
