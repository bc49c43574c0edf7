/*
 * Handles a cat hole in the Y4 puzzle. Clicking with the toy cat or the cat ball fades that item
 * in, spends a use, adds a step named after this object and blocks further clicks. The ball also
 * plays the real cat's clip for this hole and saves the hole number under Y4Cat, which Y4CatSave
 * reads on load. The other public methods are not called here. MouseMove picks the mouse's route
 * from which hole steps are done.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Y4MouseHole : MonoBehaviour, IPointerClickHandler
{
    public string stepAdd;

    public GameObject toyCat;
    public GameObject realCat;//真实猫
    public GameObject mouse;
    public GameObject paper;
    public GameObject ball;

    public void OnPointerClick(PointerEventData eventData)
    {
        PutCatOrToyBall();
    }

    private void PutCatOrToyBall()
    {
        if (Tools.GetUsingName() == "Y4ToyCat")
        {
            PutToyCat();
        }else if (Tools.GetUsingName() == "Y4CatBall")
        {
            PutToyBall();
        }
        else
        {
            return;
        }
        // The step takes this GameObject's name, so PutToyBall and MouseMove only match when the
        // holes are named Y4CatHoleClick1 and Y4CatHoleClick2.
        Steps.AddStep(name);
        // Raycasts are turned off and the hole is saved as deleted, so it cannot be used again,
        // either now or after a reload.
        GetComponent<Image>().raycastTarget = false;
        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(transform));
    }

    void PutToyCat()
    {
        Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        toyCat.SetActive(true);
        Image ima = toyCat.GetComponent<Image>();
        // Starting from clear and tweening to white fades the toy cat in over 1.2 s.
        ima.color = Color.clear;
        ima.DOColor(Color.white ,1.2f);
        GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(toyCat.transform));
        GameSave.instance.SaveTools();
    }

    void PutToyBall()
    {
        Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        ball.SetActive(true);
        Image ima = ball.GetComponent<Image>();
        ima.color = Color.clear;
        ima.DOColor(Color.white, 0.8f);
        // Y4CatHoleClick1 plays Y4Cat and saves 1. Any other name plays Y4CatMove2 and saves 2.
        if(name == "Y4CatHoleClick1")
        {
            realCat.GetComponent<Animator>().Play("Y4Cat");
        }
        else
        {
            realCat.GetComponent<Animator>().Play("Y4CatMove2");
        }
        if (name == "Y4CatHoleClick1")
        {
            PlayerPrefs.SetInt("Y4Cat", 1);

        }
        else
        {
            PlayerPrefs.SetInt("Y4Cat", 2);
        }
        GameSave.instance.SaveTools();
    }

    public void AnimationFinish()
    {
        // Turns off this object's animator if it has one, leaving the clip on its last pose.
        Animator ani = GetComponent<Animator>();
        if (ani != null)
        {
            ani.enabled = false;
        }
    }

    public void MouseMove()
    {
        Animator ani = mouse.GetComponent<Animator>();
        ani.enabled = true;
        // Hole 1 not done gives Y4MouseMoveTop. Hole 1 done but hole 2 not gives Y4MouseMove. Both
        // done plays Y4MouseMove3 and saves the layout after the mouse leaves.
        if (!Steps.CheckStep(new List<string>() { "Y4CatHoleClick1" }))
        {
            ani.Play("Y4MouseMoveTop");
        }else if (!Steps.CheckStep(new List<string>() { "Y4CatHoleClick2" }))
        {
            ani.Play("Y4MouseMove");
        }
        else
        {
            ani.Play("Y4MouseMove3");
            // On reload, the paper click and Y4FalseNum39 are opened, and the mouse and Y4Num39
            // are deleted.
            GameSave.instance.SaveOpenPath("Mains/Y4/Loads/Y4Num39PaperClick");
            GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(mouse.transform));
            GameSave.instance.SaveOpenPath("Mains/Y4/Y4FalseNum39");
            GameSave.instance.SaveDeletePath("Mains/Y4/Y4Num39");
            Debug.Log("Save");
        }
    }

    public void MouseFade()
    {
        // This object's own image fades over 0.6 s; the mouse is destroyed once the fade
        // completes.
        GetComponent<Image>().DOFade(0, 0.6f).SetEase(Ease.Linear).OnComplete(()=> {
            Destroy(mouse);
        });
    }

    public void GetPaper()
    {
        // The paper is parented here so it moves with this object, and its old path is saved as
        // deleted.
        paper.transform.SetParent(transform);
        GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(paper.transform));
    }

    public void ThrowOutPaper()
    {
        paper.transform.SetParent(PanelManager.mainRoot.Find("Y4"));
    }

    public void ShowPaperClick()
    {
        PanelManager.mainRoot.Find("Y4/Loads/Y4Num39PaperClick").gameObject.SetActive(true);
    }

    public void Lose()
    {
        GameObject.Instantiate(Resources.Load<GameObject>("Lose1"), PanelManager.GetInstance().panel, false);
    }
}
