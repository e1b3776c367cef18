// The start: the host that plays the engine's part. It sets the build's settings, registers the two
// scenes, loads the loader and runs frames from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using MelsaVex.VRSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Starts a fresh run from Name=value settings, then plays typed commands; the engine steps a frame
/// only where a command runs one.
/// </summary>
public static class Host
{
    /// <summary>
    /// Start creates it if missing and makes it Application.persistentDataPath.
    /// </summary>
    public static string SaveFolder = "save";

    // The game's static settings and flags as the build starts, put back at every start.
    static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

    public static void Start(params string[] settings)
    {
        EngineHost.Reset();
        // Filled only at the first Start, before any setting is applied, so it keeps the build's
        // own values and each later start undoes the previous run's settings.
        if (initial.Count == 0)
            foreach (Type t in new[] { typeof(GeneralConfig), typeof(AdvertisingConfig), typeof(SystemDefines) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                    initial[f] = f.GetValue(null);
        foreach (KeyValuePair<FieldInfo, object> f in initial)
            f.Key.SetValue(null, f.Value);
        SavegamesHandler.Singleton = null;
        AdversitingHandler.Singleton = null;

        foreach (string setting in settings)
        {
            // Split at the first '=' only: "TIME_FOR_VR_ACTIONS=2.5" sets that GeneralConfig float
            // to 2.5, read in the invariant culture. An unknown name or a missing '=' throws.
            string[] pair = setting.Split('=', 2);
            FieldInfo field = typeof(GeneralConfig).GetField(pair[0]);
            field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }

        Directory.CreateDirectory(SaveFolder);
        Application.persistentDataPath = SaveFolder;
        SceneManager.RegisterScene(0, Scenes.Loader);
        SceneManager.RegisterScene(1, Scenes.Map);
        // Only the loader, scene 0, is loaded here.
        SceneManager.LoadScene(0);
    }

    public static void Run(string line)
    {
        // Empty words are dropped, so a blank line does nothing; a command short of arguments
        // throws.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        switch (w[0])
        {
            case "wait":
                // Seconds times 50 frames, rounded: "wait 2" runs 100 frames, "wait 0.5" runs 25,
                // and zero or less runs none.
                for (int n = (int)Math.Round(Number(w[1]) * 50); n > 0; n--) EngineHost.RunFrame();
                break;
            case "press":
                // Down for exactly one frame, then up before the next command.
                CrossPlatformInputManager.SetButtonDown(w[1]);
                EngineHost.RunFrame();
                CrossPlatformInputManager.SetButtonUp(w[1]);
                break;
            // Hold, release, axis and the gyro commands run no frame; their state waits for the
            // next wait or press.
            case "hold": CrossPlatformInputManager.SetButtonDown(w[1]); break;
            case "release": CrossPlatformInputManager.SetButtonUp(w[1]); break;
            case "axis": CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); break;
            case "gravity": Input.gyro.gravity = Vector(w); break;
            // Both gyro rates get the same vector.
            case "rate": Input.gyro.rotationRate = Input.gyro.rotationRateUnbiased = Vector(w); break;
            case "show": Console.Write(Show()); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    public static string Show()
    {
        StringWriter o = new StringWriter();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            o.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " | "));
        ActorTypeExpanded main = TotalHandler.Singleton ? TotalHandler.Singleton.MainActor : null;
        // Inactive actors are listed too, and the one TotalHandler holds as MainActor is tagged.
        foreach (ActorTypeExpanded a in UnityEngine.Object.FindObjectsOfType<ActorTypeExpanded>(true))
            o.WriteLine("actor " + a.name + " " + a.controllableType + " at " + a.transform.position + " yaw " + a.transform.eulerAngles.y.ToString("0")
                + " health " + a.Health + (a.gameObject.activeInHierarchy ? " active" : " inactive") + (a == main ? " (main actor)" : ""));
        o.WriteLine("timeScale " + Time.timeScale);
        if (Camera.main) o.WriteLine("camera at " + Camera.main.transform.position);
        o.WriteLine("fog " + RenderSettings.fogDensity + " " + RenderSettings.fogColor);
        return o.ToString();
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static Vector3 Vector(string[] w)
    {
        return new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args);
        // Arguments are settings; commands are then read one a line until input ends.
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
            Host.Run(line);
    }
}
