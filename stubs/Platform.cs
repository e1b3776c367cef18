// Stand-in for the game engine's input, screen, settings and log, the touch controls' virtual input, the ad service and the headset SDK: written from what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Gyroscope
    {
        public bool enabled;
        public Vector3 gravity, rotationRate, rotationRateUnbiased, userAcceleration;
    }

    public static class Input
    {
        // The legacy axes give 0: the game reads its sticks through the virtual input.
        public static float GetAxis(string axisName) => 0;
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
    }

    public static class Screen
    {
        public static int width { get; set; } = 1024;
        public static int height { get; set; } = 576;
        /// <summary>
        /// Width and height can be set directly here and SetResolution changes them at once, unlike
        /// Unity, where both are read-only and a new resolution takes effect at the end of the
        /// frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GameData");
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogDensity { get; set; } = 0.01f;
        public static Color fogColor { get; set; } = Color.gray;
        internal static void Clear() { fog = false; fogDensity = 0.01f; fogColor = Color.gray; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message ?? "Null");
        public static void LogError(object message) => Console.WriteLine("ERROR: " + (message ?? "Null"));
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    using UnityEngine;

    // The touch controls' virtual buttons and axes, by name.
    public static class CrossPlatformInputManager
    {
        class Button { public bool held; public int downFrame = -1; }
        static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static Button Get(string name)
        {
            if (!buttons.TryGetValue(name, out Button b)) buttons[name] = b = new Button();
            return b;
        }
        internal static void Clear() { buttons.Clear(); axes.Clear(); }

        // Down for the frame being run, or for the next one when called between frames.
        public static void SetButtonDown(string name)
        {
            Button b = Get(name);
            b.downFrame = Engine.inFrame ? Time.frameCount : Time.frameCount + 1;
            b.held = true;
        }
        public static void SetButtonUp(string name) => Get(name).held = false;
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButton(string name) => buttons.TryGetValue(name, out Button b) && b.held;
        public static bool GetButtonDown(string name) => buttons.TryGetValue(name, out Button b) && b.downFrame == Time.frameCount;
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    // An ad plays for 50 frames, then its callback gets the result.
    public static class Advertisement
    {
        public static bool TestNotReady, TestFail;
        static int framesLeft;
        static ShowOptions playing;

        internal static void Clear() { TestNotReady = TestFail = false; framesLeft = 0; playing = null; }

        public static bool IsReady() => framesLeft <= 0 && !TestNotReady;
        public static bool IsReady(string placementId) => IsReady();
        public static void Show() => Show(null, null);
        public static void Show(string placementId, ShowOptions options = null)
        {
            if (!IsReady()) { options?.resultCallback?.Invoke(ShowResult.Failed); return; }
            framesLeft = 50;
            playing = options ?? new ShowOptions();
        }

        internal static void Step()
        {
            if (framesLeft <= 0 || --framesLeft > 0) return;
            ShowOptions done = playing;
            playing = null;
            done.resultCallback?.Invoke(TestFail ? ShowResult.Failed : ShowResult.Finished);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}

public class Cardboard : UnityEngine.MonoBehaviour
{
    public bool VRModeEnabled;
}

public class CardboardHead : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform target;
}

public class StereoController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform centerOfInterest;
}
