/*
 * Runs a click-through dialogue over a UI panel. Start records each character's position and fades
 * the content mask in, then Speaking moves the current speaker to its stand point and types its
 * line. OnPointerClick either completes the line in progress (FinishSpeak) or walks the speaker
 * back and starts the next line (NextSpeak). After the last line, EndSpeak restores positions,
 * fades the mask out, applies the open/close objects, optionally records them in GameSave and
 * destroys this object. The speaking, starting and ending flags keep clicks from overlapping these
 * tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.EventSystems;
public class DialogueControl : MonoBehaviour, IPointerClickHandler
{

    public List<Transform> characters;  //说话的角色
    public Transform contentMask;       //说话内容背景
    public Transform posA, posB;        //角色站位
    public Text dialogueContent;        //内容输出
    List<Vector3> rawPositions;         //记录角色初始位置以便复位
    List<string> contents;              //说话内容
    /// <summary>
    /// Each entry is an index into characters and pairs with the same index in contents; 0 stands
    /// at posA, any other value at posB.
    /// </summary>
    List<int> order;                    //说话顺序
    int speakingIndex;                  //正在被说话的角色的索引
    int dialogueNum;                    //当前对话的索引
    bool ending;                        //是否已经结束对话
    bool starting;                      //是否已经开始对话
    bool speaking;                      //角色是否在说话
    public GameObject open, close;      //通过对话打开或关闭什么
    /// <summary>
    /// When true, EndSpeak still opens and destroys its targets but records neither path in
    /// GameSave.
    /// </summary>
    bool notSave;
    public void Set_Order_Contents(List<string> contents, List<int> order)
    {
        this.contents = contents;
        this.order = order;
    }
    /// <summary>
    /// Must be called before Start, which reads contents and order immediately.
    /// </summary>
    public void Set_Order_Contents(List<string> contents, List<int> order,GameObject open,GameObject close,bool Nsa)
    {
        this.contents = contents;
        this.order = order;
        this.open = open;
        this.close = close;
        notSave = Nsa;
    }
    // Use this for initialization
    //所有设置都应已完成
    void Start()
    {
        if (contents.Count < 0 || order.Count < 0)
        {
            Debug.Log("empty string or order");
            return;
        }
        dialogueContent.GetComponent<Text>().font = Resources.Load<Font>("AaWanWan");
        rawPositions = new List<Vector3>();
        // FinishSpeak, NextSpeak and EndSpeak move characters back to these remembered positions.
        for (int i = 0; i < characters.Count; i++)
        {
            rawPositions.Add(characters[i].position);
        }
        StartSpeak();
        speaking = true;
    }

    /// <summary>
    /// 播放第 X 段话
    /// </summary>
    /// <param name="contentIndex"></param>
    void Speaking(int contentIndex)
    {
        speaking = true;
        speakingIndex = order[contentIndex];
        string content = contents[contentIndex];
        Transform pos = order[contentIndex] == 0 ? posA : posB;
        // The text uses OnKill instead of OnComplete, so it also starts if the move is killed
        // early. Typing takes 0.1 s per character, so a 20-character line types over 2 s.
        characters[order[contentIndex]].DOMove(pos.position, .4f).OnKill(() =>
        {
            dialogueContent.DOText(content, content.Length * .1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                speaking = false;
            });
        });
    }
    /// <summary>
    /// 当前角色还在播放中时，如果点击，应该让当前播放交互并不可见
    /// </summary>
    void FinishSpeak()
    {
        // Killing the type tween skips its OnComplete, so speaking is cleared by hand at the end.
        dialogueContent.DOKill();

        speakingIndex = order[dialogueNum];
        //2020.2.7 修复位置
        for (int j = 0; j < characters.Count; j++)
        {
            characters[j].DOKill();
            characters[j].position = rawPositions[j];
        }

        // All characters are snapped home first and only then is the current speaker placed. This
        // way a half-finished walk-out of the previous speaker does not leave two characters at
        // the stand points.
        Transform pos = order[dialogueNum] == 0 ? posA : posB;
        characters[order[dialogueNum]].position = pos.position;
        dialogueContent.text = contents[dialogueNum];
        speaking = false;
    }
    /// <summary>
    /// 跳到下一段对话，如果对话结束，执行结束语句
    /// 其他情况下：当前角色离开移动到复位位置，然后 Speaking（）
    /// </summary>
    void NextSpeak()
    {
        dialogueContent.DOKill();
        dialogueContent.text = string.Empty;

        // dialogueNum moves forward before the end check. With 3 lines, the click after line index
        // 2 makes it 3 and ends the dialogue.
        dialogueNum++;
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].DOKill();
        }
        if (dialogueNum >= contents.Count)
        {
            EndSpeak();
            return;
        }
        speaking = true;
        // The previous speaker walks back, and the next line starts when that move ends or is
        // killed.
        characters[speakingIndex].DOMove(rawPositions[speakingIndex], .4f).OnKill(() =>
        {
            Speaking(dialogueNum);
        });
    }
    void StartSpeak()
    {
        speakingIndex = 0;
        dialogueNum = 0;
        Image ima = contentMask.GetComponent<Image>();
        starting = true;
        ima.DOFade(1, .6f).OnKill(() =>
        {
            Speaking(0);
            starting = false;
        });
    }
    public void EndSpeak()
    {
        ending = true;
        dialogueContent.DOKill();
        //2020.2.7 修复位置
        for (int j = 0; j < characters.Count; j++)
        {
            characters[j].DOKill();
            characters[j].position = rawPositions[j];
        }

        dialogueContent.gameObject.SetActive(false);
        Image ima = contentMask.GetComponent<Image>();

        //保存初始颜色
        Color rawContentColor = ima.color;

        // The mask fades to alpha 0 and then gets its stored colour back, so it has its original
        // alpha if it is shown again.
        ima.DOFade(0, .4f).OnComplete(() =>
        {
            ima.color = rawContentColor;
            ima.gameObject.SetActive(false);
            ending = false;
            if (open != null)
            {
                open.SetActive(true);

                if (!notSave)
                {
                    GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(open.transform, string.Empty));
                }

            }
            if (close != null)
            {
                // Destroy takes effect at the end of the frame, so close.transform can still be
                // read for the save path below.
                Destroy(close);
                if (!notSave)
                {
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(close.transform, string.Empty));
                }
            }
            Destroy(gameObject);
        });
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks during the opening fade or the closing fade are ignored.
        if (!ending && !starting)
        {
            if (speaking)
            {
                FinishSpeak();
            }
            else
            {
                NextSpeak();
            }
        }
    }
}
