/*
 * On start, spawns the Em prefab under the panel with a ClickToShowDialogue that auto-starts the
 * "photo" dialogue at order 0 and is not saved. Turning the object off and on runs its enable
 * callbacks again after the fields are assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class Y3PhotoSpeak : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GameObject g = Instantiate(Resources.Load<GameObject>("Em"), PanelManager.GetInstance().panel, false);
        g.AddComponent<ClickToShowDialogue>().autoStart = true;
        g.GetComponent<ClickToShowDialogue>().dialogueIndexes = new List<string>() { "photo" };
        g.GetComponent<ClickToShowDialogue>().order = new List<int>() { 0 };
        g.SetActive(false);
        g.SetActive(true);
        g.GetComponent<ClickToShowDialogue>().doNotSave = true;
    }
}
