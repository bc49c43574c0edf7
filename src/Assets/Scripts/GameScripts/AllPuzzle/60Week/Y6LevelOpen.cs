using UnityEngine;
using UnityEngine.UI;

public class Y6LevelOpen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Re-enables the L5 button on load once Y6JokeChoose has stored the correct answer.
        if (PlayerPrefs.GetInt("Y6Joke") == 6)
        {
            OpenLevel5();
        }
    }

    public static void OpenLevel5()
    {
        GameObject.Find("Canvas/Panel/Options/Mask2/Things/L5").GetComponent<Button>().interactable = true;
    }
}
