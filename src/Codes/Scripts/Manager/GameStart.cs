/*
 * Loads the scene for the static GameStart.level by creating prefab "Y1" to "Y6" under
 * PanelManager.mainRoot, then sets the VagueMain image to the matching entry of vagueMains.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameStart : MonoBehaviour {
    public static int level;
    public List<Sprite> vagueMains;
    void Start () {
        PanelManager.GetInstance();
        // A level outside 1 to 6 loads nothing, and level 0 or below also leaves the sprite
        // unchanged.
        if (level == 1)
        {
            PanelManager.GetInstance().Load("Y1", "Y1", PanelManager.mainRoot);
        }
        else if (level == 2)
        {
            PanelManager.GetInstance().Load("Y2", "Y2", PanelManager.mainRoot);
        }
        else if (level == 3)
        {
            PanelManager.GetInstance().Load("Y3", "Y3", PanelManager.mainRoot);
        }
        else if (level == 4)
        {
            PanelManager.GetInstance().Load("Y4", "Y4", PanelManager.mainRoot);
        }
        else if (level == 5)
        {
            PanelManager.GetInstance().Load("Y5", "Y5", PanelManager.mainRoot);
        }
        else if (level == 6)
        {
            PanelManager.GetInstance().Load("Y6", "Y6", PanelManager.mainRoot);
        }
        if (level > 0)
        {
            // The index is level minus one, so level 3 uses vagueMains[2]; the list needs at least
            // level entries.
            PanelManager.pageRoot.Find("VagueMain").GetComponent<Image>().sprite = vagueMains[level - 1];
        }
    }
}
