/*
 * Gives the tests a clean start for a level or the menu, and ways to click and read the running
 * scene. Fresh resets the engine, PlayerPrefs, steps, tool selection and the PJSwitch flag, and
 * redirects Console.Error to a new StringWriter. NoErrors later searches that writer for the word
 * Exception. Level and MenuScene then load a scene and run 0.2 s of frames. Paths given to Active
 * and Click are relative to /Canvas/Panel, and Add puts new objects into the current level's room
 * unless a parent is given. The assembly attribute turns off parallel test runs, since Log and the
 * game state are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example's scenes afresh for a test and reads them.
static class Game
{
    public static StringWriter Log;

    static void Fresh()
    {
        Scenes.Register();
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Steps.ClearSteps();
        Tools.usingTool = null;
        PJSwitch.switchOpen = false;
        Log = new StringWriter();
        // The error log starts over here, so NoErrors sees only what this test wrote.
        Console.SetError(Log);
    }

    // The game scene of a level, started as the menu starts it.
    public static void Level(int level)
    {
        Fresh();
        Menu.PlayGame(level);
        Engine.Run(0.2f);
    }

    public static void MenuScene()
    {
        Fresh();
        SceneManager.LoadScene(0);
        Engine.Run(0.2f);
    }

    public static Transform Panel { get { return PanelManager.GetInstance().panel; } }

    /// <summary>
    /// The room is the child of mainRoot named "Y" plus the level number, for example Y1 in level
    /// 1; Transform.Find also sees inactive children.
    /// </summary>
    public static Transform Room { get { return PanelManager.mainRoot.Find("Y" + GameStart.level); } }

    // Null unless the object is there and active.
    public static GameObject Active(string path)
    {
        return GameObject.Find("/Canvas/Panel/" + path);
    }

    public static void Click(string path, float seconds = 2)
    {
        // Unlike Active, Panel.Find reaches inactive objects. A missing path throws a
        // NullReferenceException, because .gameObject is read from null.
        Click(Panel.Find(path).gameObject, seconds);
    }

    public static void Click(GameObject go, float seconds = 2)
    {
        Engine.Click(go);
        Engine.Run(seconds);
    }

    // A new object in the current room (or under parent), with its components.
    public static GameObject Add(string name, Transform parent = null, params Type[] components)
    {
        return Scenes.Node(name, parent ?? Room, components);
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        // Every component made this way also gets an Image, so the object can carry a color.
        return Add(name, parent, typeof(Image), typeof(T)).GetComponent<T>();
    }

    public static GameObject Hidden(string name, Transform parent = null)
    {
        GameObject go = Add(name, parent, typeof(Image));
        go.SetActive(false);
        return go;
    }

    public static void Tool(string name, string tag = "", int times = 1)
    {
        Tools.InitTools(name, name, tag, times, string.Empty);
        Engine.Run(0.2f);
    }

    public static void Select(string tool)
    {
        Click("Bag/Tools/" + tool, 1);
    }

    public static string[] Saved(Func<DataForSave, string[]> field)
    {
        // A level's save is JSON stored under "Y" plus the level number, for example "Y1".
        return field(JsonUtility.FromJson<DataForSave>(PlayerPrefs.GetString("Y" + GameStart.level))) ?? new string[0];
    }

    public static void NoErrors()
    {
        Assert.DoesNotContain("Exception", Log.ToString());
    }
}
