// The host program: starts the game in the menu, then reads commands from standard input and runs
// 2 s of frames after each: click PATH (under Canvas/Panel), wait SECONDS, show [PATH], quit.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // LoadScene only stores the index in Engine.pendingScene, so nothing of the menu exists
        // until the Run that follows supplies frames.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run(2);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A split count of 2 keeps spaces inside the argument: "click Bag/Tools/Y1 Key" gives
            // the command "click" and the argument "Bag/Tools/Y1 Key".
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "click":
                    // The leading slash makes Find start from the root, and Find returns only
                    // active objects, so a hidden button is reported as missing rather than
                    // clicked.
                    GameObject go = GameObject.Find("/Canvas/Panel/" + arg);
                    if (go == null)
                        Console.WriteLine("no active object Canvas/Panel/" + arg);
                    else
                        Engine.Click(go);
                    break;
                case "wait":
                    // The invariant culture makes "0.5" parse the same on any machine locale; an
                    // unparsable number falls through to the usage line and, as with every
                    // default, skips the 2 s run.
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        goto default;
                    Engine.Run(seconds);
                    break;
                case "show":
                    GameObject root = GameObject.Find(arg == string.Empty ? "/Canvas/Panel" : "/Canvas/Panel/" + arg);
                    if (root != null)
                        Show(root.transform, string.Empty);
                    // This line is printed even when the path is not found, and it shows 0 while
                    // "Counts" has never been set.
                    Console.WriteLine("gold: " + PlayerPrefs.GetInt("Counts"));
                    break;
                case "quit":
                    return;
                case "":
                    continue;
                default:
                    Console.WriteLine("commands: click PATH, wait SECONDS, show [PATH], quit");
                    continue;
            }
            // Only click, wait and show reach this line, so "wait 1" advances 3 s in all.
            Engine.Run(2);
        }
    }

    // The active hierarchy, with texts.
    static void Show(Transform tr, string indent)
    {
        Text text = tr.GetComponent<Text>();
        Console.WriteLine(indent + tr.name + (text != null ? " \"" + text.text + "\"" : string.Empty));
        foreach (Transform child in tr)
        {
            // Only activeSelf is checked, because Find has already proved the starting object
            // active; an inactive child is left out together with its whole subtree.
            if (child.gameObject.activeSelf)
                Show(child, indent + "  ");
        }
    }
}
