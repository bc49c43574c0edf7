/*
 * Opens and closes objects once a puzzle is solved and records each change in GameSave. Path lists
 * are resolved under the main root's sceneName node and saved as "Mains/" + sceneName + "/" +
 * path; the object lists are saved by their full transform path. isDestory picks destroying over
 * hiding for closed objects.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 解锁后打开、关闭场景里的节点并保存
/// </summary>
public class ShowAndHide
{
    public static void ShowHide(string sceneName, List<string> pathsClose, List<string> pathsOpen, List<GameObject> openTars, List<GameObject> closeTars, bool isDestory)
    {
        // Without a scene name both path lists are skipped and only the object lists are applied.
        if (!string.IsNullOrEmpty(sceneName))
        {
            foreach (var item in pathsOpen)
            {
                PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject.SetActive(true);
                GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + item);
            }
            foreach (var item in pathsClose)
            {
                if (isDestory)
                    Object.Destroy(PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject);
                else
                    PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject.SetActive(false);
                GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + item);
            }
        }
        foreach (var item in closeTars)
        {
            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(item.transform));
            if (isDestory)
                Object.Destroy(item);
            else
                item.SetActive(false);
        }
        foreach (var item in openTars)
        {
            item.SetActive(true);
            GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(item.transform));
        }
    }
}
