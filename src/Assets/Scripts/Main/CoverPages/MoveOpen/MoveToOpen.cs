/*
 * Runs a swap puzzle. Start registers each moveTars entry with ClickToMove, passing its list index
 * as a string. Clicks then arrive in ClickATarget. The first click selects a piece; a second click
 * on another piece swaps the two pieces' positions with DOTween and swaps their order values.
 * After every click UpdateOrders rebuilds nowOrder by joining each piece's order in list order.
 * When the moving tween ends and nowOrder equals correctOrder, FinishTrans checks the required
 * steps, opens and closes objects and scene paths, and locks the puzzle through _on.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class MoveToOpen : MonoBehaviour
{
    public List<string> stepsNeeds;//必须条件
    public string stepsAdd;//自动添加条件
    public string correctOrder;//正确的顺序
    [HideInInspector]
    public string nowOrder;//当前的顺序
    public List<GameObject> moveTars;//受控制的目标的集合
    public List<GameObject> openTars;//打开的目标的集合
    public List<GameObject> closeTars;//关闭的目标的集合

    public string sceneName;//场景路径
    public List<string> openPaths;//打开路径
    public List<string> closePaths;//关闭路径

    [HideInInspector]
    public Transform choosingTar;//当前选择的目标
    public float maxDistance = 1000;//可以交换的最大距离
    public Color normalColor = Color.white;//平时的颜色
    public Color choosingColor = Color.red;//选中时的颜色
    public bool isDestory = true;

    /// <summary>
    /// False while a swap tween runs and after the puzzle is solved; ClickATarget ignores every
    /// click while it is false.
    /// </summary>
    private bool _on = true;
	void Start () {
		for (int i = 0; i < moveTars.Count; i++)
		{
            ClickToMove.AddClickToMove(moveTars[i], this, i.ToString());//点击了某个牌子，那么这个牌子可以移动
		}
	}
	//点击某个目标
    public void ClickATarget(Transform tr)
    {
        if (!_on)
            return;
        if (choosingTar == null)//没有选择过
        {
            choosingTar = tr;
            tr.GetComponent<Image>().color = choosingColor;
        }
        else if (choosingTar == tr)//选中相同
        {
            choosingTar = null;
            tr.GetComponent<Image>().color = normalColor;
        }
        else
		{
            // A pair that is too far apart is refused, and the first piece stays selected so the
            // player can pick another partner.
            if (Vector3.Distance(tr.position, choosingTar.position) > maxDistance)
			{
                Debug.Log(Vector3.Distance(tr.position, choosingTar.position) + " > maxDistance");
                return;//距离太远不能交换
			}
            _on = false;
            var rawPos = tr.position;
            var targetPos = choosingTar.position;
            // The completion check runs in this callback, 0.6 s later. By then UpdateOrders at the
            // end of this method has already run, so nowOrder includes this swap. For example,
            // orders "1","0","2" give "102"; swapping the first two gives "012", which finishes
            // the puzzle if correctOrder is "012".
            tr.DOMove(targetPos, 0.6f).OnComplete(() =>
            {
                _on = true;
                if (correctOrder == nowOrder)
                    FinishTrans();
            });
            choosingTar.DOMove(rawPos,0.6f);
            ChangeOrder(choosingTar, tr);
            choosingTar.GetComponent<Image>().color = normalColor;
            choosingTar = null;
		}
        UpdateOrders();
    }
	//改变两个物体的顺序
    void ChangeOrder(Transform t,Transform t2)
    {
        var order = t.GetComponent<ClickToMove>().order;
        t.GetComponent<ClickToMove>().order = t2.GetComponent<ClickToMove>().order;
        t2.GetComponent<ClickToMove>().order = order;
        SoundsManager.PlaySound_Key();
    }
	//更新现在目标的顺序
    void UpdateOrders()
    {
        // Rebuilt on every click, including plain select and deselect, so it always matches the
        // current order values.
        nowOrder = string.Empty;
        foreach (var item in moveTars)
        {
            nowOrder += item.GetComponent<ClickToMove>().order;
        }
        Debug.Log(nowOrder);
    }
	//完成移动后的设置
    void FinishTrans()
    {
        SoundsManager.PlaySound_OpenDoor();
        // Only an unmet step list blocks the finish. The door sound above still plays, and _on is
        // already true again, so the pieces stay playable.
        if (stepsNeeds.Count > 0 && !Steps.CheckStep(stepsNeeds))
        {
            return;
        }
        for (int i = 0; i < moveTars.Count; i++)//禁用射线检测
        {
            moveTars[i].GetComponent<Image>().raycastTarget = false;
        }
        if (!string.IsNullOrEmpty(stepsAdd))
            Steps.AddStep(stepsAdd);
        if (openTars.Count > 0)
        {
            foreach (var item in openTars)
            {
                item.SetActive(true);
            }
        }
        if (closeTars.Count > 0)
        {
            foreach (var item in closeTars)
            {
                // isDestory chooses between removing and only hiding, both here and for closePaths
                // below.
                if (isDestory)
                    Destroy(item);
                else
                    item.SetActive(false);
            }
        }
        if (!string.IsNullOrEmpty(sceneName))
        {
            if (openPaths.Count > 0)
            {
                foreach (var item in openPaths)
                {
                    // Paths are resolved under mainRoot; for example, sceneName "Room" and item
                    // "Box" give "Room/Box".
                    PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject.SetActive(true);
                }
            }
            if (closePaths.Count > 0)
            {
                foreach (var item in closePaths)
                {
                    if (!isDestory)
                        PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject.SetActive(false);
                    else
                        Destroy(PanelManager.mainRoot.Find(sceneName + "/" + item).gameObject);
                }
            }
        }
        // Left false for good, so the solved puzzle takes no more clicks.
        _on = false;
    }
}
