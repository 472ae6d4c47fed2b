/*
 * Test helper that resets saved keys and global flags, registers scenes, loads one and advances
 * frames. It then lets tests send host command lines and read objects, components, text and active
 * state by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Starts the example's scenes with chosen saved keys and drives them as the host does.</summary>
static class Play
{
    public static StringWriter Log;

    public static void Start(int scene = 3, int v = 2, bool release = false, params (string key, int value)[] prefs)
    {
        // Console output goes into Log, which is a fresh writer on each Start, so a test reads
        // only what its own run printed.
        Log = new StringWriter();
        Console.SetOut(Log);
        // Clearing all keys before writing v and prefs keeps saved values from leaking in from an
        // earlier test; v defaults to 2.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("v", v);
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        VoodooSauce.SetPlayerCohort(null);
        VoodooSauce.rewardedVideoAvailable = true;
        VoodooSauce.purchasesPaid = false;
        Scenes.Register(release);
        SceneManager.LoadNow(scene);
        Host.Frames(2);
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    public static GameObject Find(string name) => Host.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static string Text(string name) => Get<Text>(name).text;
    public static bool Active(string name) => Find(name).activeSelf;
    public static int SceneIndex => SceneManager.GetActiveScene().buildIndex;
}
