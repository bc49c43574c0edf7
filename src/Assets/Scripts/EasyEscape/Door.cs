/*
 * Handles a click on a door-like object. After the sound it checks required steps and the selected
 * tool, uses up one tool use and adds a step. It then opens and closes nodes, both by path under
 * PanelManager.mainRoot and by direct reference, and records the changes in GameSave.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class Door : MonoBehaviour, IPointerClickHandler
{
    public string toolName;
    public List<string> step_Need;
    public string step_Add;
    public List<GameObject> closeTars, openTars;

    public string sceneName;
    public List<string> path_Close, path_Open;
    public bool onlyOnce;
    public bool isDestory = true;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The sound plays on every click, including ones later rejected by the step or tool
        // checks.
        SoundsManager.PlaySound_PutOrDoor();

        if (step_Need.Count > 0)
        {
            if (!Steps.CheckStep(step_Need))
                return;
        }
        if (!string.IsNullOrEmpty(toolName))
        {
            if (Tools.GetUsingName() != toolName)
                return;
            // Reached only when the selected tool matches; tool state is saved straight after the
            // use count drops.
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
            GameSave.instance.SaveTools();
        }

        if (!string.IsNullOrEmpty(step_Add))
        {
            Steps.AddStep(step_Add);
        }

        if (!string.IsNullOrEmpty(sceneName))
        {
            if (path_Open.Count > 0)
            {
                foreach (var item in path_Open)
                {
                    PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject.SetActive(true);
                    // Saved paths are "Mains/" + sceneName + "/" + item; sceneName "Room" with
                    // item "Key" gives "Mains/Room/Key".
                    GameSave.instance.SaveOpenPath("Mains/" + sceneName + "/" + item);
                }
            }
            if (path_Close.Count > 0)
            {
                foreach (var item in path_Close)
                {
                    if (isDestory)
                    {
                        Destroy(PanelManager.mainRoot.Find(sceneName).Find(item).gameObject);

                    }
                    else
                    {
                        PanelManager.mainRoot.Find(sceneName).Find(item).gameObject.SetActive(false);
                    }
                    // The delete path is recorded whether the node was destroyed or only hidden.
                    GameSave.instance.SaveDeletePath("Mains/" + sceneName + "/" + item);
                }
            }
        }
        //关闭原来的物体
        if (closeTars.Count > 0)
        {
            foreach (var item in closeTars)
            {
                // Only destroyed targets are recorded in GameSave; hidden ones are not saved.
                if (isDestory)
                {
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(item.transform, string.Empty));
                    Destroy(item);
                }
                else
                {
                    item.SetActive(false);
                }
            }
        }
        //打开物体
        if (openTars.Count > 0)
        {
            foreach (var item in openTars)
            {
                item.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(item.transform, string.Empty));
            }
        }

        if (onlyOnce)
        {
            // Turning off raycastTarget stops further clicks from reaching this handler.
            GetComponent<Image>().raycastTarget = false;
        }

    }
}
