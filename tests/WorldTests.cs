/*
 * Follows the world from the logo fade and map load through taxis looping over waypoints and
 * switched off far away. It also covers entering and driving cars, the camera, smaller scene
 * pieces, waypoint linking and which car counts as near. Tests that act before the tap call
 * Host.Start and Run themselves, and one replaces the map scene through
 * SceneManager.RegisterScene. SplineTests uses no host and drives a BasicSpline directly.
 */
using System;
using System.Linq;
using MelsaVex.VRSystem;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests : Play
{
    static float Alpha(string name) => Find<Image>(name).color.a;
    static Transform At(string name) => Find<Transform>(name);
    static bool Shown(string name) => At(name).gameObject.activeInHierarchy;
    /// <summary>
    /// Positions match when under 1 cm apart; a failure shows both vectors.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) => Assert.True(Vector3.Distance(a, b) < 0.01f, a + " " + b);
    static string Main => TotalHandler.Singleton.MainActor.name;

    [Fact]
    public void TheLogoFadesTheMapLoadsAndATapStartsPlay()
    {
        Host.Start();
        // At 1.9 s the logo is opaque and the version is shown. By 2.5 s it is about half faded
        // and no TotalHandler exists yet.
        Run("wait 1.9");
        Assert.Equal(1, Alpha("CompanyBackGround"));
        Assert.Equal("0.1.4.4", Text("VersionText"));
        Run("wait 0.6");
        Assert.InRange(Alpha("CompanyBackGround"), 0.4f, 0.6f);
        Assert.Null(UnityEngine.Object.FindObjectOfType<TotalHandler>());
        // By 3.5 s the map has loaded with the player as main actor, no opening video is ready and
        // the loading fade is part-way.
        Run("wait 1");
        Assert.Equal("Player", Main);
        Assert.False(Find<AdsHandler>("SystemLoader").showVideoInTheBeginning);
        Assert.False(Advertisement.IsReady());
        Assert.InRange(Alpha("LoadingBackGround"), 0.01f, 0.9f);
        // Joystick input before the tap leaves the player at the origin. After the tap the player
        // passes z 1 within 1.5 s.
        Run("wait 1.5", "axis Joystick_Vertical 1", "wait 0.5");
        Assert.Equal(0, Alpha("LoadingBackGround"));
        Assert.Equal(Vector3.zero, At("Player").position);
        Run("press TapToStartButton", "wait 1.5");
        Assert.Equal(0, Alpha("TapToStartBackGround"));
        Assert.True(At("Player").position.z > 1);
    }

    [Fact]
    public void TaxisDriveRoundTheLoopAndSwitchOffFarAway()
    {
        Host.Start();
        // Each taxi starts within 1 m of the waypoint with its number.
        Run("wait 3.1");
        for (int i = 1; i <= 4; i++)
            Assert.True(Vector3.Distance(At("Taxi_" + i).position, At("Waypoint_" + i).position) < 1);
        string route = "";
        // Samples Taxi_1's waypoint every second for 24 s. It appends the number after the
        // nine-character "Waypoint_" only when that number changes. 23412 shows the route wrapping
        // from 4 to 1.
        for (int i = 0; i < 24; i++)
        {
            Run("wait 1");
            string next = Find<TrafficCarType>("Taxi_1").ActualWaypoint.name.Substring(9);
            if (!route.EndsWith(next)) route += next;
        }
        Assert.Equal("23412", route);
        Assert.Equal(5, VehicleHandler.Singleton.TotalEnabledCars);

        // Far from everything by a set position: driving there would be long.
        At("Player").position = new Vector3(0, 0, -100);
        Run("wait 0.1");
        Assert.Equal(0, VehicleHandler.Singleton.TotalEnabledCars);
        Assert.False(Shown("Taxi_2"));
        At("Player").position = Vector3.zero;
        Run("wait 0.1");
        Assert.Equal(5, VehicleHandler.Singleton.TotalEnabledCars);
        Assert.True(Shown("Taxi_2"));
    }

    [Fact]
    public void ThePlayerEntersANearCarDrivesItAndLeavesOnItsRight()
    {
        Playing();
        Assert.False(Shown("EnterOrExitVehicleButton"));
        // Walking 1.3 s toward the parked car brings up the enter button.
        Run("axis Joystick_Vertical 1", "wait 1.3", "axis Joystick_Vertical 0", "wait 0.2");
        Assert.True(Shown("EnterOrExitVehicleButton"));
        Run("press EnterOrExitVehicleButton", "wait 0.1");
        Assert.Equal("ParkedCar", Main);
        Assert.False(Shown("Player"));
        Assert.True(Shown("CarVehicleButtons"));

        // Steering right for a second turns the car to a 90° heading and takes it past x 8.
        Run("axis Joystick_Vertical 1", "axis Joystick_Horizontal 1", "wait 1", "axis Joystick_Vertical 0", "axis Joystick_Horizontal 0");
        Transform car = At("ParkedCar");
        Assert.Equal(90, car.eulerAngles.y, 0);
        Assert.True(car.position.x > 8);
        Assert.True(Shown("EnterOrExitVehicleButton"));
        // Facing +x at 90°, the car's right side is toward −z, so leaving puts the player 2.5 m
        // along −z from it.
        Run("press EnterOrExitVehicleButton", "wait 0.1");
        Assert.Equal("Player", Main);
        Near(car.position - 2.5f * Vector3.forward, At("Player").position);
        Assert.False(Shown("CarVehicleButtons"));

        // A driving-only map forces the player into its car, even after leaving it.
        Find<CarType>("Taxi_1").gameObject.AddComponent<DrivableForcer>();
        // A DrivableForcer on Taxi_1 puts the player in it within 0.1 s. The exit button then
        // leaves Taxi_1 as main actor.
        Run("wait 0.1");
        Assert.Equal("Taxi_1", Main);
        Run("press EnterOrExitVehicleButton", "wait 0.1");
        Assert.Equal("Taxi_1", Main);
        Assert.False(Shown("Player"));
    }

    [Fact]
    public void TheCameraFollowsEachActorTypeAndBlursUnderMenus()
    {
        Playing();
        Transform cam = Camera.main.transform;
        BlurOptimized blur = Find<BlurOptimized>("CameraHandler");
        // On foot the camera sits 3.1 m up and 1.5 m behind the origin, with a 45° field of view.
        Near(new Vector3(0, 3.1f, -1.5f), cam.position);
        Assert.Equal(45, Camera.main.fieldOfView);
        Assert.False(blur.enabled);

        // The selector turns the blur on. Choosing the first weapon turns it off, and 3 s later
        // the camera is 0.4 m to the side.
        Run("press EnterWeaponSelector", "wait 0.2");
        Assert.True(blur.enabled);
        Run("press WeaponSelectionButton_1", "wait 3");
        Assert.False(blur.enabled);
        Assert.Equal(0.4f, cam.position.x, 1);
        Assert.Equal(-1.5f, cam.position.z, 2);

        // Beside the parked car by a set position, to enter it at once.
        At("Player").position = new Vector3(0, 0, 8);
        // In the car the camera settles at (3, 2.5, 4.5) with a 60° field of view.
        Run("wait 0.1", "press EnterOrExitVehicleButton", "wait 1");
        Assert.Equal("ParkedCar", Main);
        Near(new Vector3(3, 2.5f, 4.5f), cam.position);
        Assert.Equal(60, Camera.main.fieldOfView);
    }

    [Fact]
    public void ScenePiecesClockFollowerFacerRotatorShakerWaterAndSounds()
    {
        Playing();
        // The clock may read the time from before or after the half-second walk, in case the
        // minute turns in between.
        string before = DateTime.Now.ToShortTimeString();
        Run("axis Joystick_Vertical 1", "wait 0.5", "axis Joystick_Vertical 0", "wait 0.1");
        Assert.Contains(Text("Clock"), new[] { before, DateTime.Now.ToShortTimeString() });
        // The shadow follows the player exactly, the street sign faces the camera to within 0.1°
        // and the editor grid is hidden.
        Assert.Equal(At("Player").position, At("PlayerShadow").position);
        Transform sign = At("StreetSign");
        Assert.True(Vector3.Angle(sign.forward, Camera.main.transform.position - sign.position) < 0.1f);
        Assert.False(At("EditorGrid").gameObject.activeSelf);

        float wheel = At("LoadingWheel").eulerAngles.z;
        Vector3 antenna = At("Antenna").position;
        float water = At("Water").position.y;
        Run("wait 0.3");
        // In 0.3 s the wheel turns 27°, which is 90° a second. The antenna shakes within 0.15 m of
        // (-3, 4, 10), and the water moves between -1 and -0.9.
        Assert.Equal(27, Mathf.DeltaAngle(wheel, At("LoadingWheel").eulerAngles.z), 1);
        Assert.NotEqual(antenna, At("Antenna").position);
        Assert.True(Vector3.Distance(At("Antenna").position, new Vector3(-3, 4, 10)) <= 0.15f);
        Assert.NotEqual(water, At("Water").position.y);
        Assert.InRange(At("Water").position.y, -1f, -0.9f);

        Assert.Equal("MaleScream", SoundHandler.Singleton.GetRandomScreamAudio(SystemEnums.cGender.male).name);
        Assert.Equal("FemaleScream", SoundHandler.Singleton.GetRandomScreamAudio(SystemEnums.cGender.female).name);
        // Here the space and colon are dropped and the letters lowered.
        Assert.Equal("playerone12", SystemFunctions.GetForBundleString("Player One: 12"));
    }

    [Fact]
    public void WaypointsLinkIntoALoopUpToTheFirstGap()
    {
        Host.Start();
        // Renaming Waypoint_3 while the map is built leaves a gap. Linking stops there, so
        // waypoints 1 and 2 loop, Waypoint_4 has no Next and stays visible, and two taxis exist.
        SceneManager.RegisterScene(1, () => { Scenes.Map(); At("Waypoint_3").name = "Waypoint_x"; });
        Run("wait 5");
        Assert.Equal(2, VehicleHandler.Singleton.WaypointList.Count);
        Assert.Equal("Waypoint_2", Find<TrafficCarWaypoint>("Waypoint_1").Next.name);
        Assert.Equal("Waypoint_1", Find<TrafficCarWaypoint>("Waypoint_2").Next.name);
        Assert.Null(Find<TrafficCarWaypoint>("Waypoint_4").Next);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<TrafficCarType>().Length);
        Assert.False(Find<Renderer>("Waypoint_1").enabled);
        Assert.True(Find<Renderer>("Waypoint_4").enabled);
    }

    [Fact]
    public void TheVehicleNearTheMainHumanIsTheFirstRegisteredWithinFourMetres()
    {
        Playing();
        VehicleHandler vehicles = VehicleHandler.Singleton;
        HumanType player = HumanType.Singleton;
        Assert.Null(vehicles.GetVehicleNearMainHumanType());

        // Taxi_1 and Taxi_2 are 3 m apart. At x 55 only Taxi_2 is within 4 m. At x 53.5 both are,
        // at 3.5 and 0.5 m, and Taxi_1 wins by being registered first. A dead player has no near
        // car.
        At("Taxi_1").position = new Vector3(50, 0, 50);
        At("Taxi_2").position = new Vector3(53, 0, 50);
        player.transform.position = new Vector3(55, 0, 50);
        Assert.Equal("Taxi_2", vehicles.GetVehicleNearMainHumanType().name);
        player.transform.position = new Vector3(53.5f, 0, 50);
        Assert.Equal("Taxi_1", vehicles.GetVehicleNearMainHumanType().name);
        player.Health = 0;
        Assert.Null(vehicles.GetVehicleNearMainHumanType());
    }
}

public class SplineTests
{
    [Fact]
    public void SplineUpdateWrapsPastTheEndAndUpdateUntilEndStops()
    {
        BasicSpline s = new BasicSpline();
        s.AddPoint(Vector3.zero, false);
        s.AddPoint(new Vector3(4, 0, 0), false);
        s.AddPoint(new Vector3(4, 3, 0), true);
        // The segments are 4 and 3 long. Update(5) goes 4 to the corner and 1 up, giving (4,1,0).
        // Update(4) reaches 9, past the length of 7, and wraps to 2 along the first segment.
        s.Update(5);
        Assert.Equal(new Vector3(4, 1, 0), s.GetActualPoint());
        s.Update(4);
        Assert.Equal(new Vector3(2, 0, 0), s.GetActualPoint());
        // UpdateUntilEnd stops at the last point instead of wrapping and stays there. A plain
        // Update(1) from 7 then wraps to 1, giving (1,0,0).
        s.UpdateUntilEnd(9);
        Assert.Equal(new Vector3(4, 3, 0), s.GetActualPoint());
        s.UpdateUntilEnd(1);
        Assert.Equal(new Vector3(4, 3, 0), s.GetActualPoint());
        s.Update(1);
        Assert.Equal(new Vector3(1, 0, 0), s.GetActualPoint());
        s.Restart();
        Assert.Equal(Vector3.zero, s.GetActualPoint());
    }
}
