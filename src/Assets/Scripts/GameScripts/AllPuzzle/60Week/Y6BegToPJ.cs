using UnityEngine;

public class Y6BegToPJ : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Spawns "BegToPJ" only when GameStart.level is 2 or 4.
        if (GameStart.level==2 || GameStart.level == 4)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("BegToPJ"), PanelManager.GetInstance().panel, false);
        }
    }
}
