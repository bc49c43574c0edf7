/*
 * JokeMan takes the chosen person index and spawns an auto-starting, unsaved dialogue at order 2.
 * Index 3 switches the dialogue to JokeCorrect, saves Y6Joke as 6, enables the L5 button and hides
 * its F5 child, saves Y6BigMask as deleted and sets jokeCorrect to open. Any other index keeps
 * JokeWrong and opens jokeWrong.
 */
using UnityEngine;

public class Y6JokeChoose : MonoBehaviour
{
    public GameObject jokeCorrect;
    public GameObject jokeWrong;
    public void JokeMan(int i)
    {
        GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Em"), PanelManager.GetInstance().panel, false);
        g.AddComponent<ClickToShowDialogue>().autoStart = true;
        g.GetComponent<ClickToShowDialogue>().dialogueIndexes = new System.Collections.Generic.List<string>() { "JokeWrong" };
        g.GetComponent<ClickToShowDialogue>().order = new System.Collections.Generic.List<int>() { 2 };
        g.SetActive(false);
        g.SetActive(true);
        g.GetComponent<ClickToShowDialogue>().doNotSave = true;
        if (i == 3)//jokeMan = 3
        {
            g.GetComponent<ClickToShowDialogue>().dialogueIndexes = new System.Collections.Generic.List<string>() { "JokeCorrect" };
            // Y6HideMask and Y6LevelOpen read Y6Joke equal to 6 on later loads.
            PlayerPrefs.SetInt("Y6Joke", 6);
            GameObject.Find("/Canvas/Panel/Options/Mask2/Things/L5").GetComponent<UnityEngine.UI.Button>().interactable = true;
            GameObject.Find("/Canvas/Panel/Options/Mask2/Things/L5").transform.Find("F5").gameObject.SetActive(false);
            g.GetComponent<ClickToShowDialogue>().open = this.jokeCorrect;
            GameSave.instance.SaveDeletePath("Mains/Y6/Y6BigMask");
        }
        else
        {
            g.GetComponent<ClickToShowDialogue>().open = jokeWrong;
        }
    }
}
