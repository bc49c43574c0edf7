using UnityEngine;

public class Y6HideMask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Checked 0.2 s after Start. Hides the mask once "Y6Joke" is 6.
        Invoke("Hide", 0.2f);
    }

    void Hide()
    {
        if (PlayerPrefs.GetInt("Y6Joke") == 6)
        {
            gameObject.SetActive(false);
        }
    }

}
