/*
 * Item bar: the Bag and its Tools root are found by name under the panel and cached, InitTools
 * creates an icon there with a sprite from Resources "Tools/", the dimmed colour and a
 * ClickOnTools handler, and usingTool records the selected item.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tools
{
    static Transform _bag;
    static Transform _toolRoot;
    public static Transform usingTool;//正在使用的道具
    public static Color unUsingColor = new Color(0.6f, 0.6f, 0.6f, 1f);//未选中道具的颜色

    /// <summary>
    /// 道具飞去的背包
    /// </summary>
    public static Transform bag
    {
        get
        {
            // Unity's overloaded == makes a destroyed transform compare as null, so after a scene
            // reload the bag is looked up again.
            if (_bag == null)
                _bag = PanelManager.GetInstance().panel.Find("Bag");
            return _bag;
        }
    }

    /// <summary>
    /// 放道具图标的根节点
    /// </summary>
    public static Transform ToolRoot
    {
        get
        {
            if (_toolRoot == null)
                _toolRoot = bag.Find("Tools");
            return _toolRoot;
        }
    }

    public static string GetUsingName()
    {
        // With nothing selected the name is empty, not null.
        return usingTool == null ? string.Empty : usingTool.name;
    }

    public static void InitTools(string name, string spriteName)
    {
        InitTools(name, spriteName, string.Empty);
    }

    public static void InitTools(string name, string spriteName, string tag)
    {
        // Defaults to one use and no combine partner.
        InitTools(name, spriteName, tag, 1, string.Empty);
    }

    /// <summary>
    /// 在背包里添加一个道具图标
    /// </summary>
    public static void InitTools(string name, string spriteName, string tag, int useTimes, string combineName)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(ToolRoot, false);
        if (!string.IsNullOrEmpty(tag))
            go.tag = tag;
        Image ima = go.AddComponent<Image>();
        ima.sprite = Resources.Load<Sprite>("Tools/" + spriteName);
        ima.color = unUsingColor;
        ClickOnTools c = go.AddComponent<ClickOnTools>();
        c.SetUseTimes(useTimes);
        c.combineName = combineName;
    }

    public static void CleanToolsColor()
    {
        foreach (Transform tr in ToolRoot)
        {
            // Dims every icon; usingTool itself is left as it is.
            tr.GetComponent<Image>().color = unUsingColor;
        }
    }
}
