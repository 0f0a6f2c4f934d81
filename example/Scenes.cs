/*
 * Builds the game's two scenes in code for the stub engine. Build is the hook SceneManager.build
 * calls on each load: index 0 gives the menu and any other index gives the gameplay scene. Each
 * scene's key behaviours go into the static fields for the host and tests to drive. Every object
 * is made under a root that stays inactive until its references are wired, so the stub calls
 * OnEnable only once all of them are set; Start follows on the first frame of Engine.Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as their scene files would hold them; art is a named
/// placeholder. Each is built under an inactive root, its fields wired, and then activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each build of a scene replaces these fields, so a reference taken before a reload still
    /// points at the destroyed objects.
    /// </summary>
    public static UI_Manager Menu;
    public static HoldToStart Hold;
    public static AudioController Sound;
    public static GamePlay Game;
    public static enemiescount Counter;
    public static TankDestroy Tank;
    public static Siren Siren;

    public static void Build(int index)
    {
        var root = new GameObject("Scene " + index);
        // While the root is inactive, the stub's AddComponent skips OnEnable; activating the root
        // below calls it once on each behaviour in the tree.
        root.SetActive(false);
        if (index == 0) BuildMenu(root.transform);
        else BuildGamePlay(root.transform);
        // The EventSystem's OnEnable sets EventSystem.current, which level selection reads as the
        // selected object.
        Make("EventSystem", root.transform).AddComponent<EventSystem>();
        root.SetActive(true);
    }

    static GameObject Make(string name, Transform parent, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The range is inclusive. For example, ("Locked", 2, 6) gives Locked2 to Locked6, five
    /// objects, and an empty name gives "2" to "6".
    /// </summary>
    static GameObject[] Many(string name, Transform parent, int from, int to, bool active = true) =>
        Enumerable.Range(from, to - from + 1).Select(i => Make(name + i, parent, active)).ToArray();

    /// <summary>Level 1's button, always open, then for levels 2 to 6 a button and its locked twin.</summary>
    static (GameObject[], GameObject[]) LevelButtons(Transform panel)
    {
        // Level 1's button sits directly under the panel, so the host finds it by the name "1".
        Make("1", panel);
        // Index 0 of each array is level 2. The tests show that the selected button's name becomes
        // the saved level, so Levels[1], named "3", selects level 3.
        return (Many("", Make("Levels", panel).transform, 2, 6), Many("Locked", Make("LockedLevels", panel).transform, 2, 6));
    }

    static void BuildMenu(Transform root)
    {
        var manager = Make("UI_Manager", root);
        var audio = manager.AddComponent<AudioSource>();
        Menu = manager.AddComponent<UI_Manager>();
        // The car selection and level selection panels start hidden.
        Menu.CarsSelection = Make("CarsSelection", root, false);
        // Next and Previous are found by name; the host reads Previous's active state.
        Make("Next", Menu.CarsSelection.transform);
        Make("Previous", Menu.CarsSelection.transform);
        Menu.SelectButton = Make("SelectButton", Menu.CarsSelection.transform);
        Make("Text", Menu.SelectButton.transform).AddComponent<Text>();
        Menu.LockIcon = Make("LockIcon", Menu.CarsSelection.transform);
        Menu.LevelSelection = Make("LevelSelection", root, false);
        (Menu.Levels, Menu.LockedLevels) = LevelButtons(Menu.LevelSelection.transform);
        // Three inactive objects each, indexes 0 to 2; the host looks for the first active one.
        Menu.AdsResult = Many("AdsResult", root, 0, 2, false);
        Menu.Cars = Many("Car", root, 0, 2, false);
        Menu.LoadingScreen = Make("LoadingScreen", root, false);
        Menu.LoadingScreen.AddComponent<LoadingHandler>();
        var tips = Make("Tips", Menu.LoadingScreen.transform);
        tips.AddComponent<Text>();
        // The tips object gets a Text and a Typer, and the host reads its text while the loading
        // screen is shown.
        tips.AddComponent<Typer>();

        var start = Make("StartButton", root);
        Hold = start.AddComponent<HoldToStart>();
        Hold.img = start.AddComponent<Image>();
        Hold.start = start.AddComponent<CanvasGroup>();
        Hold.LoadingScreen = Make("StartLoading", root, false);
        // The Animator starts disabled; the stub's Animator measures its one-second state from the
        // moment it is enabled.
        Hold.LoadingScreen.AddComponent<LoadingWait>().CarSelection = Menu.CarsSelection;
        Hold.LoadingScreen.AddComponent<Animator>().enabled = false;

        var toggle = Make("Sound", root);
        toggle.AddComponent<Image>();
        toggle.AddComponent<Toggle>();
        Sound = toggle.AddComponent<AudioController>();
        // The toggle shares the menu manager's AudioSource, so muting through it is seen on the
        // manager too.
        Sound.audio = audio;
        Sound.On = new Sprite("SoundOn");
        Sound.Off = new Sprite("SoundOff");
        Make("AdManager", root).AddComponent<AdManager>();
    }

    static void BuildGamePlay(Transform root)
    {
        var manager = Make("GamePlay", root);
        manager.AddComponent<AudioSource>();
        Game = manager.AddComponent<GamePlay>();
        Game.Ground = Make("Ground", root);
        Game.Ground.AddComponent<Renderer>();
        // Four textures, Ground0 to Ground3; the tests expect levels 4, 5, 10 and 15 to get them
        // in that order.
        Game.groundTextures = Enumerable.Range(0, 4).Select(i => new Texture("Ground" + i)).ToArray();
        // Help1 to Help6, hidden; the tests expect level 2 to show index 1.
        Game.HelpGameObjects = Many("Help", root, 1, 6, false);
        Make("Controls", root, tag: "Player");

        // UI's child order matters: Hud, LevelSelection, FailPanel, PausePanel, so GetChild(3) is
        // the pause panel.
        var ui = Make("UI", root, tag: "UI").transform;
        var hud = Make("Hud", ui).transform;
        (Game.Levels, Game.LockedLevels) = LevelButtons(Make("LevelSelection", ui).transform);
        var car = Make("Car", root, tag: "car");
        car.AddComponent<Rigidbody>();
        var hits = car.AddComponent<hitsController>();
        hits.panelfail = Make("FailPanel", ui, false);
        hits.hits = Make("Hits", hud).AddComponent<Text>();
        Make("PausePanel", ui, false);
        // The parking spot is tagged Destination, while the barrier is left untagged; the tests
        // expect only the barrier to cost a hit.
        Make("Parking", root, tag: "Destination");
        Make("Barrier", root);

        // Two enemies, each with health and a body and head hit receiver whose RootObject is the
        // enemy, so the counter starts at 2.
        for (int i = 1; i <= 2; i++)
        {
            var enemy = Make("Enemy" + i, root, tag: "Enemy");
            enemy.AddComponent<Status1>();
            Make("Body", enemy.transform).AddComponent<Hit_Body>().RootObject = enemy;
            Make("Head", enemy.transform).AddComponent<Hit_Head>().RootObject = enemy;
        }
        Make("Helicopter", root, tag: "Heli");
        Counter = Make("Counter", root).AddComponent<enemiescount>();
        Counter.enemy = Make("Enemies", hud).AddComponent<Text>();
        Counter.heli = Make("Helies", hud).AddComponent<Text>();

        var tank = Make("Tank", root);
        Tank = tank.AddComponent<TankDestroy>();
        // The tank's own object is the one that is exploded and later removed.
        Tank.Tank = tank;
        Tank.explosion = Make("Explosion", tank.transform, false);
        var police = Make("PoliceCar", root);
        Siren = police.AddComponent<Siren>();
        Siren.BlueLight = Make("BlueLight", police.transform);
        Siren.RedLight = Make("RedLight", police.transform);
    }
}
