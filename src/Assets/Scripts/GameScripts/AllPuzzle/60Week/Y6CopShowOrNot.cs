/*
 * When levels 1 to 4 are finished and level 6 is not, copMask is hidden. The first time (CopLeft
 * not yet 6), the j4 dialogue also auto-starts at order 1. In every other case the mask stays.
 */
using UnityEngine;

public class Y6CopShowOrNot : MonoBehaviour
{
    public GameObject copMask;
    // Start is called before the first frame update
    void Start()
    {
        if (Y6LevelPassManager.FinishLevel(1) && Y6LevelPassManager.FinishLevel(2) && 
            Y6LevelPassManager.FinishLevel(3) && Y6LevelPassManager.FinishLevel(4) && !Y6LevelPassManager.FinishLevel(6))
        {
            Debug.Log(PlayerPrefs.GetInt("CopLeft"));
            if (PlayerPrefs.GetInt("CopLeft") != 6)
            {
                // CopLeft is written before the dialogue is spawned, so the dialogue does not play
                // again on later loads, even if this one is left unfinished.
                PlayerPrefs.SetInt("CopLeft", 6);
                GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Em"), PanelManager.GetInstance().panel, false);
                g.AddComponent<ClickToShowDialogue>().autoStart = true;
                g.GetComponent<ClickToShowDialogue>().dialogueIndexes = new System.Collections.Generic.List<string>() { "j4" };
                g.GetComponent<ClickToShowDialogue>().order = new System.Collections.Generic.List<int>() { 1 };
                copMask.SetActive(false);
                // Turning the object off and on runs its enable callbacks again with the fields
                // assigned.
                g.SetActive(false);
                g.SetActive(true);
            }
            else
            {
                copMask.SetActive(false);
            }
        }
    }
}
