/*
 * On level 6 only, rebuilds the evidence items from the saved evidence list. Any item already
 * under ToolRoot is skipped, so no duplicates are made. On other levels this object is
 * deactivated.
 */
using UnityEngine;

public class Y6Bag2Init : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if(GameStart.level != 6)
        {
            gameObject.SetActive(false);
            return;
        }
        
        if (GameSave.instance.df.evidences != null)
        {
            foreach (string evi in GameSave.instance.df.evidences)
            {
                if (Tools.ToolRoot.Find(evi) == null)
                {
                    Tools.InitTools(evi, evi, "Evidence");
                }
            }
        }
        else
        {
            Debug.Log("null");
        }
    }
}
