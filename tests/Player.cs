/*
 * Helpers the test classes import statically: Menu wipes PlayerPrefs, applies the test's saved
 * values, gives the console empty input and reruns Program.Main, Mission then taps bridge 0 and a
 * level and runs two frames, and lookups go through Host.Find. Tests run one at a time since they
 * share static prefs, scene objects and console.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the example's scenes as the player does: typed commands from a freshly loaded menu.
static class Player
{
    public static void Menu(Action saved = null)
    {
        PlayerPrefs.DeleteAll();
        saved?.Invoke();
        Console.SetIn(new StringReader(""));
        Program.Main();
    }

    public static void Mission(int mission, Action saved = null)
    {
        Menu(saved);
        Does("tap Menu BTN_TryToBuyBridge 0", "tap Menu BTN_SelectLevel " + mission, "frames 2");
    }

    public static void Does(params string[] lines)
    {
        // Any line for which Program.Run returns something other than null fails the test.
        foreach (string line in lines) Assert.Null(Program.Run(line));
    }

    public static GameObject Find(string name) => Host.Find(name);
    public static bool Active(string name) => Host.Find(name).activeInHierarchy;
    public static string Text(string name) => Host.Find(name).GetComponent<Text>().text;
    public static float Fill(string name) => Host.Find(name).GetComponent<Image>().fillAmount;
    public static string Sprite(string name) => Host.Find(name).GetComponent<Image>().sprite?.name;
    public static Vector3 At(string name) => Host.Find(name).transform.position;
}
