/*
 * Lets the player write on the paper with the Y2Pencil tool. The pencil is animated over one of
 * two words, then that word fades in, one tool use is spent and progress is saved. The Y2RulerUsed
 * step decides which word is written. The writing flag blocks extra clicks from the start of
 * WriteWords until DoWrite clears it in the tween callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Y2Writing : MonoBehaviour, IPointerClickHandler
{
    public Transform pencil;
    public Transform word41;
    public Transform word40;
    /// <summary>
    /// Set true when writing starts and cleared in DoWrite, so clicks made while the pencil is
    /// moving are ignored.
    /// </summary>
    private bool writing;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (Tools.GetUsingName() !="Y2Pencil" || writing)
        {
            return;
        }
        WriteWords();
    }

    private void WriteWords()
    {
        writing = true;
        PanelManager.GetInstance().panel.Find("Options/Mask2/Things/L2/F2").gameObject.SetActive(true);
        if (Steps.CheckStep("Y2RulerUsed"))
        {
            // When the ruler step is done and word40 is already showing, nothing more is done for
            // this click.
            if (word40.gameObject.activeInHierarchy)
            {
                return;
            }
            pencil.gameObject.SetActive(true);
            // A Yoyo tween with 4 loops of 0.4 s moves the pencil out and back twice, about 1.6 s,
            // before OnComplete writes the word.
            pencil.DOMove(word40.position, 0.4f).SetLoops(4, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(()=> {
                DoWrite(word40.GetComponent<Image>());
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(word40));
                // The BackToMenuChoose prompt appears only the first time this word is written.
                // Storing 6 afterward marks it as done, and Y2Paper set to 6 is what
                // Y6LevelPassManager.FinishLevel(2) checks.
                if (PlayerPrefs.GetInt("Y2Paper40") != 6)
                {
                    GameObject.Instantiate(Resources.Load<GameObject>("BackToMenuChoose"), PanelManager.GetInstance().panel, false);
                }
                PlayerPrefs.SetInt("Y2Paper", 6);
                PlayerPrefs.SetInt("Y2Paper40", 6);
            });
        }
        else
        {
            pencil.gameObject.SetActive(true);
            pencil.DOMove(word41.position, 0.4f).SetLoops(4, LoopType.Yoyo).SetEase(Ease.Linear).OnComplete(()=> {
                DoWrite(word41.GetComponent<Image>());
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(word41));
                if (PlayerPrefs.GetInt("Y2Paper41") != 6)
                {
                    GameObject.Instantiate(Resources.Load<GameObject>("BackToMenuChoose"), PanelManager.GetInstance().panel, false);
                }
                PlayerPrefs.SetInt("Y2Paper", 6);
                PlayerPrefs.SetInt("Y2Paper41", 6);
            });
        }
    }

    /// <summary>
    /// Shows the image at zero alpha and fades it to full over 0.5 s, then saves the tools so the
    /// spent use is stored.
    /// </summary>
    private void FadeIma(Image ima)
    {
        ima.gameObject.SetActive(true);
        ima.color = new Color(ima.color.r, ima.color.g, ima.color.b, 0);
        ima.DOFade(1, 0.5f);
        GameSave.instance.SaveTools();
    }

    private void DoWrite(Image ima)
    {
        // Spends one use of the selected tool and clears writing, so the next click can write
        // again.
        Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        FadeIma(ima);
        pencil.gameObject.SetActive(false);
        writing = false;
    }
}
