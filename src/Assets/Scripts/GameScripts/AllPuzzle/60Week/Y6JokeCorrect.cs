using UnityEngine;

public class Y6JokeCorrect : MonoBehaviour
{
    public bool correct;
    // Start is called before the first frame update
    void Start()
    {
        // A correct choice calls Menu.PlayGame(5). Otherwise "ChooseWrong" is spawned.
        if (correct)
        {
            Menu.PlayGame(5);
        }
        else
        {
            GameObject.Instantiate(Resources.Load("ChooseWrong"), PanelManager.GetInstance().panel, false);
        }
    }
}
