/*
 * Tracks passed level steps as a static in-memory list of names and persists each newly added name
 * through GameSave. Adding ignores duplicates, and the checks look names up in the list.
 * RemoveSteps and ClearSteps change only the in-memory list, without calling GameSave.
 */
using System.Collections.Generic;
using UnityEngine;

public class Steps
{
    static List<string> gameSteps = new List<string>();

    /// <summary>
    /// 添加a过关卡之后到游戏进度
    /// </summary>
    public static void AddStep(string str)
    {
        if (!gameSteps.Contains(str))
        {
            gameSteps.Add(str);
            GameSave.instance.SaveStep(str);
            Debug.Log("Save& add: " + str);
        }
    }

    /// <summary>
    /// 检查这几个关卡有没有都通关
    /// </summary>
    public static bool CheckStep(List<string> strs)
    {
        // Keeps looping after a miss so every name is logged. An empty list returns true.
        bool b = true;
        foreach (var v in strs)
        {
            if (!gameSteps.Contains(v))
            {
                b = false;
            }
            Debug.Log("check: " + v + "  " + b);
        }
        return b;
    }

    /// <summary>
    /// 检查这个关卡有没有通关
    /// </summary>
    public static bool CheckStep(string str)
    {
        return gameSteps.Contains(str);
    }

    /// <summary>
    /// 把某些关卡重置为未通关
    /// </summary>
    public static void RemoveSteps(string[] removes)
    {
        foreach (var v in removes)
        {
            if (gameSteps.Contains(v))
            {
                gameSteps.Remove(v);
            }
        }
    }

    public static void ClearSteps()
    {
        gameSteps = new List<string>();
    }

    public static string[] levelSteps
    {
        get
        {
            return gameSteps.ToArray();
        }
    }
}
