/*
 * Tests the shop, medkits, video adverts, the weapon selector, the Slender and Negan objects and
 * the time scale. Each test starts through Playing() or Host.Start from the Play base. It then
 * presses named buttons, waits, and reads state from SavegamesHandler, HumanType and the UI texts.
 * Money lives in SavegamesHandler's parameters, so a test can set it directly and then see
 * purchases and video payments there.
 */
using System.Collections.Generic;
using System.IO;
using MelsaVex.VRSystem;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ShopAndMenuTests : Play
{
    static int Money => SavegamesHandler.Singleton.parameters.playerMoney;

    static bool Shown(string name) => Find<Transform>(name).gameObject.activeSelf;

    /// <summary>
    /// WeaponButton_5's child named Locked is active while that weapon is still locked, as the shop
    /// test shows.
    /// </summary>
    static bool LockShown() => SystemFunctions.GetTransformInChildsByName(Find<Transform>("WeaponButton_5"), "Locked").gameObject.activeSelf;

    /// <summary>
    /// A weapon counts as held when the player's child of that name is active.
    /// </summary>
    static bool Held(string weapon) => SystemFunctions.GetTransformInChildsByName(HumanType.Singleton.transform, weapon).gameObject.activeSelf;

    [Fact]
    public void TheShopSellsAWeaponForMoneyFromVideos()
    {
        Playing();
        // The fifth weapon button selects the Minigun, and the panel shows its 3000$ price and its
        // stats.
        Run("press EnterItemShopButton", "press WeaponButton_5", "wait 0.1");
        Assert.True(Shown("ItemsToBuy"));
        Assert.Equal("Minigun", Text("SeletecWeaponNameText"));
        Assert.Equal("3000$", Text("SeletecWeaponPrice"));
        Assert.True(LockShown());
        // The description is typed out over time. Read at once, it is a prefix of 1 to 10
        // characters; two seconds later it is the full four-line text.
        string typed = Text("SeletecWeaponDescriptionText");
        Run("wait 2");
        string full = "Dispersion... 4\nSpeed... 20\nDamage... 30\nBullet ratio... 2";
        Assert.Equal(full, Text("SeletecWeaponDescriptionText"));
        Assert.StartsWith(typed, full);
        Assert.InRange(typed.Length, 1, 10);

        // The first press shows the watching message. After 1.2 s, a second press and another 1.2
        // s, the score reads 4000$ starting from 0.
        Run("press WatchVideoButton", "wait 0.1");
        Assert.Equal("Watching\nvideo!", Text("SpecificStoreInformation"));
        Run("wait 1.2", "press WatchVideoButton", "wait 1.2");
        Assert.Equal("4000$", Text("MoneyScore"));

        Run("press UnlockButton", "wait 0.1");
        Assert.Equal(1000, Money);
        Assert.False(LockShown());
        Assert.False(Shown("UnlockButton"));
        string[] saved = File.ReadAllLines(SaveFile);
        Assert.Equal(("1000", "1"), (saved[0], saved[5]));

        Run("press ContinueButtonFromWE_ARE_ON_SHOPPING", "wait 0.1");
        Assert.False(Shown("ItemsToBuy"));
    }

    [Fact]
    public void MedkitsAreRefusedWhenNotNeededOrNotPaidForAndHealOtherwise()
    {
        Playing();
        HumanType player = HumanType.Singleton;
        // At full health the medkit is refused before any money is checked.
        Run("press EnterItemShopButton", "press GetMedkitButton", "wait 0.1");
        Assert.Equal("You don't need\nmedkits!", Text("SpecificStoreInformation"));

        // Set up: hurt, and a dollar short of the medkit's 500
        player.Health = 40;
        SavegamesHandler.Singleton.parameters.playerMoney = 499;
        // With 499, one short of 500, the refusal leaves health and money untouched.
        Run("press GetMedkitButton", "wait 0.1");
        Assert.Equal("You don't have\nenough money!", Text("SpecificStoreInformation"));
        Assert.Equal((40f, 499), (player.Health, Money));

        // Exactly 500 is enough: health goes back to 100 and money to 0.
        SavegamesHandler.Singleton.parameters.playerMoney = 500;
        Run("press GetMedkitButton", "wait 0.1");
        Assert.Equal((100f, 0), (player.Health, Money));

        // A dead player gets its own refusal and stays at 0 health.
        player.Health = 0;
        Run("press GetMedkitButton", "wait 0.1");
        Assert.Equal("Dead man don't\nneed medkits!", Text("SpecificStoreInformation"));
        Assert.Equal(0f, player.Health);
    }

    [Fact]
    public void VideosThatFailOrAreNotReadyPayNothingAndNoneLeavesTheCountBelowZero()
    {
        // Host.Start is called alone so the advert settings can change between start and the tap.
        Host.Start();
        // Set up: automatic videos every 10 s (a build setting); the first fails
        AdvertisingConfig.TIME_PERIOD_TO_SHOW_ADVERTISING = 10;
        Advertisement.TestFail = true;
        // Ten seconds after the tap the first automatic video is due; it fails, so money stays 0.
        Run("wait 5", "press TapToStartButton", "wait 10");
        Assert.Equal(0, Money);

        // Had a closed video left the count below zero, the press would owe none and show nothing
        Run("press EnterItemShopButton", "press WatchVideoButton", "wait 0.1");
        // The press still shows the watching message, then after a second the loading problem, and
        // pays nothing.
        Assert.Equal("Watching\nvideo!", Text("SpecificStoreInformation"));
        Run("wait 1");
        Assert.Equal("Problem\nloading\nvideos!", Text("SpecificStoreInformation"));
        Assert.Equal(0, Money);

        Advertisement.TestFail = false;
        // With failure off, the next automatic video, ten seconds later, pays 2000.
        Run("press ContinueButtonFromWE_ARE_ON_SHOPPING", "wait 10");
        Assert.Equal(2000, Money);

        // With no video ready, the press shows the disabled message, pays nothing and leaves
        // leftVideosToSee at 0.
        Advertisement.TestNotReady = true;
        Run("press EnterItemShopButton", "press WatchVideoButton", "wait 0.1");
        Assert.Equal("Video\ndisabled!", Text("SpecificStoreInformation"));
        Assert.Equal(2000, Money);
        Assert.Equal(0, AdversitingHandler.Singleton.leftVideosToSee);
    }

    [Fact]
    public void TheWeaponSelectorPausesTheGameAndArmsThePlayer()
    {
        Playing();
        // Opening the selector shows the weapon list and sets Time.timeScale to 0.
        Run("press EnterWeaponSelector", "wait 0.1");
        Assert.True(Shown("SelectableWeapons"));
        Assert.Equal(0, Time.timeScale);

        // The second weapon arms the Rifle, swaps the action sprite to the shooting one and closes
        // the list.
        Run("press WeaponSelectionButton_2", "wait 0.1");
        Assert.True(Held("Rifle"));
        Assert.Equal("ShootWeaponButton", Find<Image>("ShootOrStrikeButton").sprite.name);
        Assert.False(Shown("SelectableWeapons"));

        // Choosing hands disarms the player and brings back the strike sprite.
        Run("press EnterWeaponSelector", "wait 0.1", "press HandsSelectionButton", "wait 0.1");
        Assert.False(Held("Rifle"));
        Assert.Equal("StrikeButton", Find<Image>("ShootOrStrikeButton").sprite.name);

        // Continue closes the selector and sets timeScale back to 1.
        Run("press EnterWeaponSelector", "wait 0.1", "press ContinueButtonFromWeaponSelector", "wait 0.1");
        Assert.False(Shown("SelectableWeapons"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AdvertsPlayAtStartAndEveryFiveMinutesAndPayEveryPeriod()
    {
        Host.Start();
        // At 3.1 s no advert is ready, matching showVideoInTheBeginning being false in the world
        // test.
        Run("wait 3.1");
        Assert.False(Advertisement.IsReady());

        Run("wait 1.9", "press TapToStartButton");
        for (int i = 0; i < 20000 && Advertisement.IsReady(); i++) Run("wait 0.02");
        // Dividing the frame count by 50 gives seconds at the 0.02 s step used above. The advert
        // must end between 302.9 and 303.3 s into the run.
        Assert.InRange(Time.frameCount / 50f, 302.9f, 303.3f);
        Assert.Equal(0, Money);

        // Watching that advert paid nothing; 12 s later exactly one PerVideoMoneyIncrease has been
        // paid.
        Run("wait 12");
        Assert.Equal(AdversitingHandler.Singleton.PerVideoMoneyIncrease, Money);
    }

    [Fact]
    public void SlenderAppearsAtItsHandlerNearThePlayerAndHidesWhenFar()
    {
        Playing();
        GameObject slender = Find<HumanType>("Slender").gameObject;
        Assert.False(slender.activeSelf);
        // Set up: the player beside Slender's handler
        HumanType.Singleton.transform.position = new Vector3(0, 0, -18);
        // Polls every 0.02 s, for up to 6 s, until Slender appears, then expects it within 0.5 m
        // of its handler.
        for (int i = 0; i < 300 && !slender.activeSelf; i++) Run("wait 0.02");
        Assert.InRange(Vector3.Distance(slender.transform.position, Find<SlenderHandler>("SlenderHandler").transform.position), 0, 0.5f);

        // Staying near keeps Slender shown and the handler's audio playing. Moving to z 30 hides
        // it within 3 s.
        Run("wait 3");
        Assert.True(slender.activeSelf);
        Assert.True(Find<AudioSource>("SlenderHandler").isPlaying);

        HumanType.Singleton.transform.position = new Vector3(0, 0, 30);
        Run("wait 3");
        Assert.False(slender.activeSelf);
    }

    [Fact]
    public void NeganStrikesAtRandomIntervalsAndTheFogReddensWithTheWounds()
    {
        Playing();
        HumanType player = HumanType.Singleton;
        // Set up: the player beside Negan
        player.transform.position = new Vector3(-20, 0, -19);
        // Records the frame of each health drop over 1200 frames of 0.02 s, which is 24 s.
        List<int> hits = new List<int>();
        for (int frame = 0; frame < 1200; frame++)
        {
            float before = player.Health;
            Run("wait 0.02");
            if (player.Health < before) hits.Add(frame);
        }
        Assert.True(hits.Count >= 3);
        // Unequal gaps between the first three hits show the strikes are not on a fixed interval.
        Assert.NotEqual(hits[1] - hits[0], hits[2] - hits[1]);
        // Wounds are the fraction of 100 health that was lost. At 70 health they are 0.3, so the
        // fog's red must be 0.3 and its density 0.1 + 0.6 × 0.3 = 0.28, to three decimals.
        float wounds = 1 - player.Health / 100;
        Assert.InRange(wounds, 0.1f, 1);
        Assert.Equal(wounds, RenderSettings.fogColor.r, 3);
        Assert.Equal(0.1f + 0.6f * wounds, RenderSettings.fogDensity, 3);
    }

    [Fact]
    public void MenusStopTimeAndTheSlowMotionTimerSlowsItWithItsCamera()
    {
        Playing();
        Transform taxi = Find<CarType>("Taxi_1").transform;
        // With the shop open, time is stopped and the taxi stays put for a second. After Continue,
        // it moves within 0.5 s.
        Run("press EnterItemShopButton");
        Vector3 parked = taxi.position;
        Run("wait 1");
        Assert.Equal(parked, taxi.position);
        Run("press ContinueButtonFromWE_ARE_ON_SHOPPING", "wait 0.5");
        Assert.NotEqual(parked, taxi.position);

        // Set up as the larger program would: a slow-motion camera and a second of slow motion
        Camera slow = new GameObject("SlowMotionCamera").AddComponent<Camera>();
        slow.transform.position = new Vector3(0, 5, -10);
        SystemDefines.SLOW_MOTION_CAMERA = slow;
        SystemDefines.SLOW_MOTION_TIMER = 1;
        // Half a second into the one-second timer, timeScale is 0.2 and Camera.main is the slow
        // camera. A dot product near 1 between its forward and the unit vector to the player means
        // it faces the player.
        Run("wait 0.5");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Same(slow, Camera.main);
        Vector3 toPlayer = (HumanType.Singleton.transform.position - slow.transform.position).normalized;
        Assert.InRange(Vector3.Dot(slow.transform.forward, toPlayer), 0.99f, 1.01f);

        // Once the timer has run out, timeScale is 1 and the main camera is CameraHandler again.
        Run("wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("CameraHandler", Camera.main.name);
    }
}
