/*
 * Shows a dialogue built from text keys: each index is turned into a line by Language.Dialogue, a
 * Dialogue prefab is instantiated under the panel, and its DialogueControl gets the lines, the
 * speaker order, the objects to open or close afterwards and the doNotSave flag.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// 显示一段对话：autoStart 时马上显示，否则点击时显示
/// </summary>
public class ClickToShowDialogue : MonoBehaviour, IPointerClickHandler
{
    public bool autoStart;
    public List<string> dialogueIndexes;//对话内容的索引
    public List<int> order;//说话的角色顺序
    public GameObject open, close;//对话结束后打开或关闭什么
    public bool doNotSave;

    //设置在 SetActive 之后还会被修改，所以在 Start 里读取
    void Start()
    {
        if (autoStart)
            ShowDialogue();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With autoStart the dialogue already ran from Start, so a click does nothing.
        if (!autoStart)
            ShowDialogue();
    }

    void ShowDialogue()
    {
        List<string> contents = new List<string>();
        foreach (var index in dialogueIndexes)
        {
            contents.Add(Language.Dialogue(index));
        }
        GameObject dialogue = Instantiate(Resources.Load<GameObject>("Dialogue"), PanelManager.GetInstance().panel, false);
        dialogue.GetComponent<DialogueControl>().Set_Order_Contents(contents, order, open, close, doNotSave);
    }
}
