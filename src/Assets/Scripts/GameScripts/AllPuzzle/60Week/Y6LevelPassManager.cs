/*
 * Decides whether a level counts as finished. Levels 1, 3, 4 and 6 need saved evidence names, and
 * levels 2 and 5 need a PlayerPrefs value of 6. Start uses this for visibility: with hide false,
 * the object is deactivated if any listed level is unfinished. With hide true, it is deactivated
 * only when every listed level is finished. Other scripts call the static methods directly.
 */
using UnityEngine;

public class Y6LevelPassManager : MonoBehaviour
{
    /// <summary>
    /// With an empty array, hide false leaves the object active and hide true deactivates it.
    /// </summary>
    public int[] checkLevels;
    public bool hide;
    // Start is called before the first frame update
    void Start()
    {
        if (!hide)
        {
            for (int i = 0; i < checkLevels.Length; i++)
            {
                if (!FinishLevel(checkLevels[i]))
                {
                    gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < checkLevels.Length; i++)
            {
                if (!FinishLevel(checkLevels[i]))
                {
                    return;
                }
            }
            gameObject.SetActive(false);
        }
    }

    public static bool FinishLevel(int level)
    {
        if (level == 1)
        {
            // Level 1 accepts either of two evidence items.
            return HaveEvidence("Y1EvidenceMP3") || HaveEvidence("Y1Radio");
        }
        else if (level == 2)
        {
            return PlayerPrefs.GetInt("Y2Paper") == 6;
        }
        else if (level == 3)
        {
            return HaveEvidence("Y3DogDaliyPaper");
        }
        else if (level == 4)
        {
            return HaveEvidence("Y4DogNet");
        }
        else if (level == 5)
        {
            return PlayerPrefs.GetInt("Level5Pass") == 6;
        }
        else if (level == 6)
        {
            return HaveEvidence("Y6Information");
        }
        // Any other number, such as 0 or 7, counts as unfinished.
        return false;
    }

    public static bool HaveEvidence(string name)
    {
        // With no saved list, no evidence is found, so levels 1, 3, 4 and 6 count as unfinished.
        if (GameSave.instance.df.evidences == null)
        {
            return false;
        }
        for (int i = 0; i < GameSave.instance.df.evidences.Length; i++)
        {
            if (GameSave.instance.df.evidences[i] == name)
            {
                return true;
            }
        }
        return false;
    }

    public static bool Finish1_4()
    {
        return FinishLevel(1) && FinishLevel(2) && FinishLevel(3) && FinishLevel(4);
    }
}
