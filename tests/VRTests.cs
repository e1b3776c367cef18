/*
 * Compares a normal start, where the Cardboard objects stay off, with starts under VR_ENABLED. In
 * VR the player walks by itself, a MovementTouchpad_Y push changes the walk, and "rate" and
 * "gravity" lines move the head. Actions such as entering a car or opening the menu fire once a
 * gaze bar has been held.
 */
using MelsaVex.VRSystem;
using UnityEngine;
using Xunit;

public class VRTests : Play
{
    static float Z => HumanType.Singleton.transform.position.z;

    /// <summary>
    /// Returns how far along z the player moved while the lines ran plus one more second.
    /// </summary>
    static float Walked(params string[] lines)
    {
        float z = Z;
        Run(lines);
        Run("wait 1");
        return Z - z;
    }

    [Fact]
    public void VRCountsDownWalksByHeadEntersAndLeavesACarByGazeAndRestartsAfterDeath()
    {
        Playing();
        Assert.False(Find<Cardboard>("Cardboard").gameObject.activeSelf);
        Assert.False(Find<CardboardHead>("CameraHandler").enabled || Find<StereoController>("CameraHandler").enabled);

        // A second Host.Start with VR on restarts the game. After the tap a countdown shows 4, and
        // 1 three seconds later.
        Host.Start("VR_ENABLED=true", "VR_MENU_ENABLED=false");
        Run("wait 5", "press TapToStartButton", "wait 0.1");
        Assert.Equal("4", Text("TapToStartText"));
        Run("wait 3");
        Assert.Equal("1", Text("TapToStartText"));
        Run("wait 2");
        Assert.True(Find<Cardboard>("Cardboard").gameObject.activeSelf && Find<Cardboard>("Cardboard").VRModeEnabled);
        Assert.True(Find<CardboardHead>("CameraHandler").enabled && Find<StereoController>("CameraHandler").enabled);
        Assert.False(Find<ItemShopHandler>("ItemShopHandler").gameObject.activeSelf || Find<WeaponSelectorHandler>("WeaponSelectorHandler").gameObject.activeSelf);

        // Set on a clear street 16 m short of the parked car, whose side the gaze meets ahead on the left
        CarType car = Find<CarType>("ParkedCar");
        // Puts the player 2.2 m to the side of the car and 16 m behind it along z.
        HumanType.Singleton.transform.position = car.transform.position + new Vector3(2.2f, 0, -16);
        // Alone the player walks about 2 m a second. A forward push adds over 1 m, and a backward
        // push stops the walk to within 0.005 m.
        float walk = Walked();
        Assert.InRange(walk, 1.5f, 2.5f);
        Assert.True(Walked("axis MovementTouchpad_Y 1", "wait 0.2", "axis MovementTouchpad_Y 0") > walk + 1);
        Walked("axis MovementTouchpad_Y -1", "wait 0.4", "axis MovementTouchpad_Y 0");
        Assert.Equal(0, Walked(), 2);

        // After 3.5 s of walking, the gaze on the car shows ENTER CAR with a two-digit percentage;
        // 3 s more puts the player in the car.
        Run("axis MovementTouchpad_Y 1", "wait 0.2", "axis MovementTouchpad_Y 0", "wait 3.5");
        Assert.Equal("ENTER CAR", Text("VR_LoadingBarTextLeft"));
        Assert.Matches("^[1-9][0-9]%$", Text("VR_LoadingBarPercentajeRight"));
        Run("wait 3");
        Assert.Equal(car, TotalHandler.Singleton.MainActor);
        Assert.False(HumanType.Singleton.gameObject.activeSelf);

        float z = car.transform.position.z;
        Run("wait 0.5");
        Assert.True(car.transform.position.z > z + 3);
        // Turning the head brings up LEAVE VEHICLE. 1.6 s later the car's z is unchanged and the
        // player stands 2.5 m to its right.
        Run("rate -1 0 0", "wait 0.4", "rate 0 0 0", "wait 1.5");
        z = car.transform.position.z;
        Assert.Equal("LEAVE VEHICLE", Text("VR_LoadingBarTextLeft"));
        Run("wait 1.6");
        Assert.Equal(z, car.transform.position.z);
        Assert.Equal(HumanType.Singleton, TotalHandler.Singleton.MainActor);
        Assert.InRange(Vector3.Distance(car.transform.position + 2.5f * car.transform.right, HumanType.Singleton.transform.position), 0, 0.1f);

        // Looking up (standing still) inside Negan's reach
        Run("axis MovementTouchpad_Y -1", "wait 0.4", "axis MovementTouchpad_Y 0");
        HumanType.Singleton.transform.position = Find<NeganType>("Negan").transform.position + Vector3.forward;
        // Checks every 0.1 s, for up to 60 s, until Negan's strikes kill the player.
        for (int n = 0; n < 600 && HumanType.Singleton.Alive; n++) Run("wait 0.1");
        // The automatic restart is logged between 3.9 and 4.1 s after the death is seen, with the
        // player alive again below z 1.
        Run("wait 3.9");
        Assert.DoesNotContain("VR Automatic Restarting", Log);
        Run("wait 0.2");
        Assert.Contains("VR Automatic Restarting", Log);
        Assert.True(HumanType.Singleton.Alive && Z < 1);
    }

    [Fact]
    public void GazeButtonsHoldInTheirAreaAndRestartWhenLeftAndThePromptShowsThePercentage()
    {
        Playing("VR_ENABLED=true");
        Run("wait 2.5");
        GuiHandler.Singleton.NoticeSomethingInteresting(1.5f, "HALF");
        Run("wait 0.02");
        Assert.Equal("50%", Text("VR_LoadingBarPercentajeLeft"));
        Assert.Equal("50%", Text("VR_LoadingBarPercentajeRight"));

        // Holding the turned head for 2.6 s shows GO TO MENU. 0.5 s more opens the VR menu and
        // stops time.
        Run("rate -1 0 0", "wait 0.4", "rate 0 0 0", "wait 2.6");
        Assert.Equal("GO TO MENU", Text("VR_LoadingBarTextLeft"));
        Run("wait 0.5");
        Assert.True(SystemDefines.WE_ARE_ON_VR_MENU);
        Assert.Equal(0, Time.timeScale);

        VRButton continueButton = Find<VRButton>("ContinueButtonFromVR");
        // Each pair is the first two gravity components. The Continue button counts for x within
        // ±0.1 and y from 0.34 to 0.66, but not at ±0.11, 0.68 or 0.32.
        foreach ((string gravity, bool on) in new[] { ("0.1 0.5", true), ("0.11 0.5", false), ("-0.1 0.5", true), ("-0.11 0.5", false),
            ("0 0.66", true), ("0 0.68", false), ("0 0.34", true), ("0 0.32", false) })
        {
            Run("gravity " + gravity + " -0.8", "wait 0.1");
            Assert.Equal(on, continueButton.PressingCounter > 0);
        }

        // The hold is 2 s in, 2 s out, then 2.9 s in. The menu only closes 0.3 s later, so leaving
        // the area restarts the hold rather than pausing it.
        Run("gravity 0 0.5 -0.8", "wait 2", "gravity 0 -0.5 -0.8", "wait 2", "gravity 0 0.5 -0.8", "wait 2.9");
        Assert.True(SystemDefines.WE_ARE_ON_VR_MENU);
        Run("wait 0.3");
        Assert.False(SystemDefines.WE_ARE_ON_VR_MENU);
        Assert.Equal(1, Time.timeScale);
    }
}
