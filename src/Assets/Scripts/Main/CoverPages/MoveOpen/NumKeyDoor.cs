/*
 * A key lock. Start gives each non-null entry in Keys either a number-changing or a text-changing
 * helper, depending on NotNums, and each helper receives this component. UpdateNowKey joins the
 * Text of every key in list order and compares the result with CorrectKey. On a match with the
 * required steps met, it removes a tool, adds a step, and may clear other pages and load a scene.
 * It then destroys or opens pageRoot paths, recording each in GameSave, passes the rest to
 * ShowAndHide, and stops the keys taking clicks. RotatePanel animates a separate panel behind a
 * pressed key.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 各种按键装置
/// </summary>
public class NumKeyDoor : MonoBehaviour {
    public List<GameObject> Keys;//按键的集合，如密码
    public List<Transform> keysPanels;//键面的集合，如果需要自动旋转移动的话，keys将是按键数字，keysPanels则是放键面的transform
    public Transform rotatePanelY;//旋转键面的移动目标
    public string CorrectKey = string.Empty;//正确的密码
    public string Step_Add = string.Empty;//自动添加步骤条件
    public bool NotNums;//是否英文密码，是则是即更改text的英文密码，不是则是需要添加数字更改键
    public List<string> Step_Need;//需要的步骤
    public List<string> ChangeText;//可以更改按键的集合
    public List<GameObject> OpenTargets;//需要打开的目标
    public List<GameObject> CloseTargets;//需要关闭的目标
    public List<string> Paths_Close;//需要关闭路径
    public List<string> closePath;
    public List<string> Paths_Open;//需要打开路径
    public List<string> openPath;
    public string SceneName = string.Empty;//场景名称
    public bool IsDestory = true;//Material销毁是否是销毁
    public string destoryTool = string.Empty;//解锁后自动销毁的道具
    private string NowKey = string.Empty;//现在密码
    public bool unloadScene;//是否清空其他场景
	// Use this for initialization
	void Start () {
        foreach (var item in Keys)
        {
            if (item == null)
                continue;
            if (!NotNums)
                ClickToChangeNum.AddClickToChangeNum(item, this);//添加了增加按键值的键
            else
                ClickToChangeText.AddClickToChangeText(item,this,ChangeText);//定义英文按键集合
        }
	}
    public void UpdateNowKey()
    {
        SoundsManager.PlaySound_Key();
        NowKey = string.Empty;
        for (int i = 0; i < Keys.Count; i++)
        {
            // Keys showing "3", "1" and "4" give "314".
            NowKey += Keys[i].GetComponent<Text>().text;
        }
        if (NowKey == CorrectKey)//密码正确
        {
            // The open sound plays on any match, even if the step check below then stops the
            // unlock.
            SoundsManager.PlaySound_OpenDoor();
            if (Step_Need.Count > 0 && !Steps.CheckStep(Step_Need))
            {
                return;
            }
            if (!string.IsNullOrEmpty(destoryTool))
            {
                var tr = Tools.ToolRoot.Find(destoryTool);
                if(tr != null)
                {
                    Destroy(tr.gameObject);
                    // Destroy takes effect at the end of the frame, so saving 0.1 s later lets the
                    // saved tool list reflect the removal.
                    Invoke("SaveTool",0.1f);
                }
            }
            if (!string.IsNullOrEmpty(Step_Add))
                Steps.AddStep(Step_Add);
            if (unloadScene)
            {
                // Starts at 1, which leaves the first page child active.
                for (int i = 1; i < PanelManager.pageRoot.childCount; i++)
                {
                    PanelManager.pageRoot.GetChild(i).gameObject.SetActive(false);
                }
                PanelManager.GetInstance().BackToMain.SetActive(false);
                // A ClickToLoad on this same object, if there is one, performs the scene load.
                var t = GetComponent<ClickToLoad>();
                if (t != null)
                {
                    t.LoadScene();
                }
            }
            if (closePath.Count > 0)
            {
                foreach (var item in closePath)
				{
                    var t = PanelManager.pageRoot.Find(item);
					if (t != null)
					{
						Destroy(t.gameObject);
					}
                    // Records the removal in GameSave using the object's full path from
                    // GetEntirePath.
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(t, string.Empty));
				}
            }
            if (openPath.Count > 0)
            {
                foreach (var item in openPath)
				{
                    var t = PanelManager.pageRoot.Find(item);
					if (t != null)
					{
						t.gameObject.SetActive(true);
					}
                    // Records the opened object in GameSave using its full path.
                    GameSave.instance.SaveOpenPath(GameSave.GetEntirePath(t, string.Empty));
				}
            }
            // Paths_Open and Paths_Close are resolved by ShowAndHide under SceneName, unlike
            // openPath and closePath, which are looked up under pageRoot above.
            ShowAndHide.ShowHide(SceneName,Paths_Close, Paths_Open, OpenTargets, CloseTargets, IsDestory);
            for (int i = 0; i < Keys.Count; i++)
            {
                // Locks the keys so the solved code can no longer be changed.
                Keys[i].GetComponent<Text>().raycastTarget = false;
            }
        }
    }
    //旋转键盘上的面板
    public void RotatePanel(GameObject keyPanel)
    {
        // Does nothing unless keysPanels is filled. The pressed key's index in Keys selects its
        // panel, so both lists must line up entry by entry.
        if (keysPanels.Count > 0)
        {
            var p = keyPanel.GetComponent<Text>();
            if(p != null)
            {
                p.color = new Color(p.color.r, p.color.g, p.color.b, 0);
                p.raycastTarget = false;
                var index = Keys.IndexOf(keyPanel);
                if (index >= 0)
                {
                    var rotatingTar = keysPanels[index];
                    // Killing without completing fires the old tween's OnKill, which snaps the
                    // panel back before rawPos is read, so the panel always returns to its rest
                    // position.
                    rotatingTar.DOKill(false);
                    var rawPos = rotatingTar.position;
                    // The key text stays hidden while its panel slides to rotatePanelY's height
                    // over 0.3 s. Afterwards the text fades back in over 0.1 s and becomes
                    // clickable again only when that fade ends.
                    rotatingTar.DOMoveY(rotatePanelY.position.y, 0.3f).SetEase(Ease.Linear).OnKill(() => {
                        p.DOFade(1,0.1f).OnKill(() => {
                            p.raycastTarget = true;
                        });
                        rotatingTar.position = rawPos;
                    });
                }
            }
        }
    }
    void OnDestroy()
    {
        // Also saves the tool list when this lock is destroyed, provided it has a tool name set.
        SaveTool();
    }
    void SaveTool()
    {
        if(destoryTool.Length > 0)
        {
            GameSave.instance.SaveTools();
            Debug.Log("save_tool");
        }
    }
}
