/*
 * Implements a code-entry lock. Start hands each key object, its InputText entry and colours to
 * ClickToInput.AddClickToInput. InputAKey builds nowKey in free or strict order and calls
 * CheckKeys after every key. Once nowKey equals CorrectText and the required steps are present,
 * CheckKeys adds a step and opens or closes nodes by scene path, direct reference and page-root
 * path. It can also remove a tool and move to another scene, recording changes in GameSave.
 * ClearInPut resets the input and key colours.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InputDoor : MonoBehaviour
{
    public List<GameObject> Keys;//影响颜色的按钮
    public List<string> InputText;//寻到的按钮赋予输入
    public Color clearColor = Color.clear;//干净时颜色
    public Color normalColor = Color.white;//非干净时颜色
    public Color choosingColor = Color.black;//选中时颜色
    public Text ShowNowText;//可视化输入
    public string CorrectText=string.Empty;//输入正确时
    /// <summary>
    /// Start replaces zero or less with the length of CorrectText.
    /// </summary>
    public int MaxInputLength;//最大长度
    public bool MustCorrectOrder;//输入必须按照顺序
    /// <summary>
    /// When true, each key's own Image colour overwrites normalColor before that key is registered.
    /// </summary>
    public bool rawColor;//给予界面上已知颜色
    public bool canRepeat;//可以选中多次
    public bool useCollider;//选中后碰撞失效
    public Button clearButton;

    public List<string> Steps_Need;
    public string Steps_Add = string.Empty;

    public List<string> CloseTarsInScene;//需要删除的节点
    public List<string> OpenTarsInScene;//需要打开节点

    public string SceneName = string.Empty;//要操作的Scene的名字

    public List<GameObject> CloseTars;//需要删除的节点
    public List<GameObject> OpenTars;//需要打开节点
    public string destoryToolName;//需要删除的工具

    public List<string> closePath;
    public List<string> openPath;
    public bool IsDestory;//删除
    public bool unloadScenes;//切换场景

    /// <summary>
    /// The input typed so far, compared as a whole string against CorrectText.
    /// </summary>
    string nowKey = string.Empty;
    // Use this for initialization
    void Start()
    {
        if (ShowNowText != null)
            ShowNowText.text = nowKey;
        if (MaxInputLength <= 0)
            MaxInputLength = CorrectText.Length;
        for (int i = 0; i < Keys.Count; i++)
        {
            // Registration stops at the first key without an InputText entry, so that key and all
            // later keys get no input.
            if (i >= InputText.Count)
            {
                Debug.Log("InputText.Count Out Of Rang!!!!!");
                return;
            }
            Image ima = Keys[i].GetComponent<Image>();
            if (rawColor)
                normalColor = ima.color;

            // With useCollider the key images stop being raycast targets; ClearInPut turns them
            // back on.
            if (useCollider)
                ima.raycastTarget = false;

            ClickToInput.AddClickToInput(this, InputText[i], Keys[i], normalColor, choosingColor);
        }
        if (clearButton != null)
            clearButton.onClick.AddListener(() =>
            {
                ClearInPut();
            });
       
    }
    public virtual void InputAKey(string str)
    {
        // In free order, with MaxInputLength 4, nowKey "1234" plus "5" becomes "12345". That
        // exceeds 4, so it resets to empty and the new key is dropped too.
        if (!MustCorrectOrder)
        {
            nowKey += str;
            if (nowKey.Length > MaxInputLength)
                nowKey = string.Empty;
        }
        else
        {
            // Strict order accepts a key only if it equals the next character of CorrectText, and
            // any key after the full length restarts. With CorrectText "3141", keys 3,1,3 reset on
            // the second 3. Because 3 is the first character, nowKey restarts as "3".
            if (nowKey.Length >= CorrectText.Length || str != CorrectText.Substring(nowKey.Length, 1))
            {
                nowKey = string.Empty;
                if (str == CorrectText.Substring(0, 1))
                {
                    nowKey = CorrectText.Substring(0, 1);
                }
            }
            else
                nowKey += str;
        }
        if (ShowNowText != null)
            ShowNowText.text = nowKey;
        // Runs on every key, so the unlock fires as soon as the last correct key arrives.
        CheckKeys();

        SoundsManager.PlaySound_Key();
    }

    /// <summary>
    /// 清空输入
    /// </summary>
    public void ClearInPut()
    {
        nowKey = string.Empty;
        if (ShowNowText != null)
            ShowNowText.text = string.Empty;
        foreach (var item in Keys)
        {
            Image i = item.GetComponent<Image>();
            i.color = clearColor;
            i.raycastTarget = true;
        }

    }


    /// <summary>
    /// 检查当前输入是否正确
    /// </summary>
    public void CheckKeys()
    {
        // Only an exact full-string match continues.
        if (CorrectText != nowKey)
        {
            Debug.Log(nowKey + " :  " + CorrectText);
            return;
        }
        // A correct code without the required steps is wiped, so it must be typed again once the
        // steps exist.
        if (Steps_Need.Count > 0)
            if (!Steps.CheckStep(Steps_Need))
            {
                nowKey = string.Empty;
                if (ShowNowText != null)
                    ShowNowText.text = nowKey;
                return;
            }

        if (!string.IsNullOrEmpty(Steps_Add))
        {
            Steps.AddStep(Steps_Add);
        }


        if (!string.IsNullOrEmpty(SceneName))
        {

            if (OpenTarsInScene.Count > 0)
            {
                foreach (var item in OpenTarsInScene)
                {
                    PanelManager.mainRoot.Find(SceneName + "/" + item).gameObject.SetActive(true);
                    GameSave.instance.SaveOpenPath("Mains/" + SceneName + "/" + item);
                }
            }
            // Scene paths are looked up under PanelManager.mainRoot/SceneName and saved as
            // "Mains/" + SceneName + "/" + item, for both destroyed and hidden nodes.
            if (CloseTarsInScene.Count > 0)
            {
                foreach (var item in CloseTarsInScene)
                {

                    if (IsDestory)
                        Destroy(PanelManager.mainRoot.Find(SceneName).Find(item).gameObject);
                    else
                        PanelManager.mainRoot.Find(SceneName + "/" + item).gameObject.SetActive(false);


                    GameSave.instance.SaveDeletePath("Mains/" + SceneName + "/" + item);
                }
            }
        }
        if (OpenTars.Count > 0)
        {
            foreach (var item in OpenTars)
            {
                item.SetActive(true);
                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(item.transform,string.Empty));
            }
        }
        if (CloseTars.Count > 0)
        {
            foreach (var item in CloseTars)
            {
                if (IsDestory)
                    Destroy(item);
                else
                    item.SetActive(false);

                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(item.transform, string.Empty));
            }
        }
        if (closePath.Count > 0)
        {
            for (int i = 0; i < closePath.Count; i++)
            {
                // closePath and openPath are relative to PanelManager.pageRoot; a node that is not
                // found is skipped for the destroy or open.
                Transform temTr = PanelManager.pageRoot.Find(closePath[i]);
                if (temTr != null)
                    Destroy(temTr.gameObject);
                GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(temTr, string.Empty));
            }
        }
        if (openPath.Count > 0)
        {
            for (int i = 0; i < openPath.Count; i++)
            {
                Transform temTr = PanelManager.pageRoot.Find(openPath[i]);
                if (temTr != null)
                    temTr.gameObject.SetActive(true);

                GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(temTr, string.Empty));
            }
        }

        if (!string.IsNullOrEmpty(destoryToolName))
        {
            // The tool is found by name under Tools.ToolRoot, and tool state is saved afterwards.
            Destroy(Tools.ToolRoot.Find(destoryToolName).gameObject);
            GameSave.instance.SaveTools();
            Debug.Log("SaveTools");
        }
        if (unloadScenes)
        {
            // The loop starts at 1, so child 0 of pageRoot stays active while later pages are
            // hidden before ClickToLoad loads the next scene.
            for (int i = 1; i < PanelManager.pageRoot.childCount; i++)
            {
                PanelManager.pageRoot.GetChild(i).gameObject.SetActive(false);
            }
            PanelManager.GetInstance().BackToMain.SetActive(false);
            ClickToLoad c = GetComponent<ClickToLoad>();
            if (c != null)
                c.LoadScene();
        }
    }

    public void ClearButtonColor()
    {
        
        // Sets key images to fully transparent Color.clear rather than clearColor and leaves
        // raycastTarget unchanged; keys without an Image are skipped.
        foreach (var item in Keys)
        {
            Image i = item.GetComponent<Image>();
            if (i != null)
                i.color = Color.clear;
        }
    }
}
