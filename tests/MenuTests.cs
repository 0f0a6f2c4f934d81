/*
 * Drives the menu scene through its saved-key start-up, car browsing, ad unlocks, level choice,
 * timed loading, tips, sound toggle, hold-to-start and banner request. Each test opens scene 0
 * with SceneTest.Open, which clears PlayerPrefs, runs the optional setup that writes saved keys,
 * then loads. Engine.Run then advances time so start-up and delayed steps can be checked.
 * PlayerPrefs, Application fields, SceneManager loads and BannerView.loaded are static and shared
 * across tests, which is why parallel runs are disabled.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
    static UI_Manager Menu => Scenes.Menu;
    /// <summary>
    /// Reads the select button's caption; its text and font size show whether the car now shown is
    /// locked.
    /// </summary>
    static Text Label => Menu.SelectButton.transform.Find("Text").GetComponent<Text>();
    /// <summary>
    /// Active state of a named child of the car panel, used for the Previous and Next arrows.
    /// </summary>
    static bool Shown(string child) => Menu.CarsSelection.transform.Find(child).gameObject.activeSelf;

    [Fact]
    public void MenuOpensWithAudioTheSavedCarAndTheLevelLocks()
    {
        Open(0);
        // One short step lets start-up read the cleared prefs: Audio is written as "On", car 0
        // shows, and every level stays locked.
        Engine.Run(0.02f);
        Assert.Equal("On", PlayerPrefs.GetString("Audio"));
        Assert.False(Menu.GetComponent<AudioSource>().mute);
        Assert.True(Menu.Cars[0].activeSelf);
        Assert.Equal("Select", Label.text);
        Assert.False(Menu.LockIcon.activeSelf);
        Assert.All(Menu.Levels, level => Assert.False(level.activeSelf));
        Assert.All(Menu.LockedLevels, level => Assert.True(level.activeSelf));

        // The lowercase "off" matches what the sound toggle itself saves (see the sound test), so
        // start-up mutes on it.
        Open(0, () =>
        {
            PlayerPrefs.SetString("Start", "On");
            PlayerPrefs.SetString("Audio", "off");
            PlayerPrefs.SetInt("SelectedVehicle", 2);
            PlayerPrefs.SetString("Level3", "unlocked");
        });
        Engine.Run(0.02f);
        Assert.True(Menu.GetComponent<AudioSource>().mute);
        Assert.True(Menu.Cars[2].activeSelf);
        Assert.Equal(("Watch Ad To Unlock", 15), (Label.text, Label.fontSize));
        Assert.True(Menu.LockIcon.activeSelf);
        // Levels[1] stands for "Level3", as the level test confirms by saving "3" from it.
        Assert.True(Menu.Levels[1].activeSelf && !Menu.LockedLevels[1].activeSelf);
        Assert.False(Menu.Levels[0].activeSelf);
    }

    [Fact]
    public void BrowsingCarsClampsTheIndexAndFollowsEachCarsLock()
    {
        // Only car 2 is saved as unlocked, so car 1 must show the ad caption while car 2 shows
        // Select.
        Open(0, () => PlayerPrefs.SetString("Vehicle2", "Unlocked"));
        Menu.CarsSelection.SetActive(true);
        Engine.Run(0.02f);
        Assert.False(Shown("Previous"));
        Assert.True(Shown("Next"));

        Menu.Next();
        Assert.Equal(new[] { false, true, false }, Menu.Cars.Select(car => car.activeSelf));
        Assert.Equal("Watch Ad To Unlock", Label.text);
        Assert.True(Menu.LockIcon.activeSelf);

        // From index 1, two steps reach 2 and then clamp at the last car instead of wrapping; the
        // arrows flip because index 2 is the end.
        Menu.Next();
        Menu.Next();
        Engine.Run(0.02f);
        Assert.True(Menu.Cars[2].activeSelf);
        Assert.Equal("Select", Label.text);
        Assert.False(Menu.LockIcon.activeSelf);
        Assert.False(Shown("Next"));
        Assert.True(Shown("Previous"));

        // Three steps back from 2 reach 0 and clamp there.
        Menu.Previous();
        Menu.Previous();
        Menu.Previous();
        Assert.Equal(new[] { true, false, false }, Menu.Cars.Select(car => car.activeSelf));
    }

    [Fact]
    public void ALockedCarIsUnlockedOnlyWithANetworkAndAnOpenOneIsSaved()
    {
        Open(0);
        Engine.Run(0.02f);
        Menu.CarsSelection.SetActive(true);
        Menu.Next();

        // With no network the first result panel shows and "Vehicle1" stays unset, read back as
        // the empty default.
        Application.internetReachability = NetworkReachability.NotReachable;
        Menu.SaveSelectedVehicleAndAds();
        Assert.True(Menu.AdsResult[0].activeSelf);
        Assert.Equal("", PlayerPrefs.GetString("Vehicle1"));
        Assert.Equal("Watch Ad To Unlock", Label.text);

        // Once reachable, the third result panel shows and the car is saved unlocked, but the menu
        // stays on car selection.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Menu.SaveSelectedVehicleAndAds();
        Assert.True(Menu.AdsResult[2].activeSelf);
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Vehicle1"));
        Assert.Equal("Select", Label.text);
        Assert.False(Menu.LevelSelection.activeSelf);

        // A second press on the now-unlocked car saves it as the selected vehicle and moves on to
        // level selection.
        Menu.SaveSelectedVehicleAndAds();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.False(Menu.CarsSelection.activeSelf);
        Assert.True(Menu.LevelSelection.activeSelf);
    }

    [Fact]
    public void PickingALevelSavesItsNameAndLoadsTheGameSixSecondsLater()
    {
        Open(0, () => PlayerPrefs.SetString("Level3", "unlocked"));
        Engine.Run(0.02f);
        Menu.LevelSelection.SetActive(true);
        // SaveSelectedLevel works from the EventSystem's selected object, so the level must be
        // selected first.
        EventSystem.current.SetSelectedGameObject(Menu.Levels[1]);
        Menu.SaveSelectedLevel();
        Assert.Equal("3", PlayerPrefs.GetString("Level"));
        Assert.False(Menu.LevelSelection.activeSelf);
        Assert.True(Menu.LoadingScreen.activeSelf);
        // 5.9 s then 0.2 s brackets the six-second delay; LastLoaded stays 0, the menu scene,
        // until the game scene 1 loads.
        Engine.Run(5.9f);
        Assert.Equal(0, LastLoaded);
        Engine.Run(0.2f);
        Assert.Equal(1, LastLoaded);
    }

    [Fact]
    public void RateUsAndMoreOpenTheStoreAndExitQuits()
    {
        Open(0);
        Menu.RateUs();
        // Application.openedURL records the last link, so each check sees only the most recent
        // call.
        Assert.Contains("store/apps/details?id=", Application.openedURL);
        Menu.More();
        Assert.Contains("store/apps/developer?id=", Application.openedURL);
        Menu.Exit();
        Assert.True(Application.quit);
    }

    [Fact]
    public void SoundToggleFollowsAndSavesAudio()
    {
        Open(0);
        var sound = Scenes.Sound;
        var toggle = sound.GetComponent<Toggle>();
        var image = sound.GetComponent<Image>();
        // No time is run here, so these are the values the scene opens with.
        Assert.True(sound.audio.mute);
        Assert.False(toggle.isOn);
        Assert.Same(sound.Off, image.sprite);

        // Setting isOn alone is not relied on; AudioControl is called to apply and save the
        // toggle.
        toggle.isOn = true;
        sound.AudioControl();
        Assert.Equal(("On", false), (PlayerPrefs.GetString("Audio"), sound.audio.mute));
        Assert.Same(sound.On, image.sprite);
        toggle.isOn = false;
        sound.AudioControl();
        Assert.Equal(("off", true), (PlayerPrefs.GetString("Audio"), sound.audio.mute));
        Assert.Same(sound.Off, image.sprite);

        // Re-enabling the object makes it reread "Audio", so a value saved while it was hidden
        // takes effect.
        sound.gameObject.SetActive(false);
        PlayerPrefs.SetString("Audio", "On");
        sound.gameObject.SetActive(true);
        Assert.True(toggle.isOn);
        Assert.False(sound.audio.mute);
        Assert.Same(sound.On, image.sprite);
    }

    [Fact]
    public void HoldingStartDrainsTheButtonIntoLoadingAndTheFlagsSkipOrReset()
    {
        Open(0);
        Engine.Run(0.02f);
        var hold = Scenes.Hold;
        hold.Down();
        Engine.Run(0.5f);
        // Half a second into the hold the fill is partway down, and the start group's alpha equals
        // it to three decimals.
        Assert.InRange(hold.img.fillAmount, 0.1f, 0.9f);
        Assert.Equal(hold.img.fillAmount, hold.start.alpha, 3);
        Assert.False(hold.LoadingScreen.activeSelf);
        // By 1.1 s in total the fill is empty, loading shows and the hold button hides itself.
        Engine.Run(0.6f);
        Assert.Equal(0, hold.img.fillAmount);
        Assert.True(hold.LoadingScreen.activeSelf);
        Assert.False(hold.gameObject.activeSelf);

        // A saved "no" for Hold skips the hold, goes straight to loading and resets the key to
        // "Yes".
        Open(0, () => PlayerPrefs.SetString("Hold", "no"));
        Engine.Run(0.02f);
        Assert.True(Scenes.Hold.LoadingScreen.activeSelf);
        Assert.False(Scenes.Hold.gameObject.activeSelf);
        Assert.Equal("Yes", PlayerPrefs.GetString("Hold"));

        // With Loader also "no", both flags reset to "Yes", the selected car returns to 0 and the
        // hold button stays up.
        Open(0, () =>
        {
            PlayerPrefs.SetString("Loader", "no");
            PlayerPrefs.SetString("Hold", "no");
            PlayerPrefs.SetInt("SelectedVehicle", 2);
        });
        Engine.Run(0.02f);
        Assert.Equal(("Yes", "Yes", 0), (PlayerPrefs.GetString("Hold"), PlayerPrefs.GetString("Loader"), PlayerPrefs.GetInt("SelectedVehicle")));
        Assert.True(Scenes.Hold.gameObject.activeSelf);
    }

    [Fact]
    public void StartLoadingWaitsSixSecondsAndOneAnimationCycleBeforeCarSelection()
    {
        Open(0);
        Engine.Run(0.02f);
        var loading = Scenes.Hold.LoadingScreen;
        loading.SetActive(true);
        // The animator turns on between 5.9 s and 6.1 s; the screen then lasts until between 6.9 s
        // and 7.2 s before car selection shows.
        Engine.Run(5.9f);
        Assert.False(loading.GetComponent<Animator>().enabled);
        Engine.Run(0.2f);
        Assert.True(loading.GetComponent<Animator>().enabled);
        Engine.Run(0.8f);
        Assert.True(loading.activeSelf);
        Assert.False(Menu.CarsSelection.activeSelf);
        Engine.Run(0.3f);
        Assert.False(loading.activeSelf);
        Assert.True(Menu.CarsSelection.activeSelf);
    }

    [Fact]
    public void LoadingScreenLoadsTheGameSevenSecondsAfterItStarts()
    {
        Open(0, () => PlayerPrefs.SetString("Level", "1"));
        Menu.LoadingScreen.SetActive(true);
        // No prior step here, so the seven seconds count from activation: no load at 7.0 s, scene
        // 1 by 7.1 s.
        Engine.Run(7f);
        Assert.Equal(0, LastLoaded);
        Engine.Run(0.1f);
        Assert.Equal(1, LastLoaded);
    }

    [Fact]
    public void TipsAreTypedALetterEachTenthOfASecond()
    {
        Open(0);
        var tips = Menu.LoadingScreen.transform.Find("Tips").GetComponent<Text>();
        Menu.LoadingScreen.SetActive(true);
        Engine.Run(0.02f);
        // Letters arrive every 0.1 s from the start: one at 0.02 s, two at 0.12 s, all fifteen of
        // the greeting by 1.42 s.
        Assert.Equal("H", tips.text);
        Engine.Run(0.1f);
        Assert.Equal("He", tips.text);
        Engine.Run(1.3f);
        Assert.Equal("Hello There !! ", tips.text);
        Engine.Run(1.2f);
        // After a pause the text restarts with a new line, and any of five two-letter openings is
        // accepted.
        Assert.Matches("^(Wa|Av|Ri|Tu|To)$", tips.text);
    }

    [Fact]
    public void BannerIsRequestedAtTheBottomLeftAfterTheSdkStarts()
    {
        // The banner list is static and keeps entries from earlier tests, so only the growth is
        // checked.
        int before = BannerView.loaded.Count;
        // Clearing the id first shows that opening the scene is what sets it.
        MobileAds.appId = null;
        Open(0);
        Engine.Run(0.02f);
        Assert.Equal("YOUR_ADMOB_APP_ID", MobileAds.appId);
        Assert.Equal(before + 1, BannerView.loaded.Count);
        var banner = BannerView.loaded.Last();
        Assert.Equal(("YOUR_ADMOB_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.BottomLeft), (banner.adUnitId, banner.size, banner.position));
    }
}
