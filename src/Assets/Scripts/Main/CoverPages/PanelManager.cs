/*
 * Keeps the UI roots found under /Canvas/Panel. GetInstance lazily builds a single component on a
 * new GameObject and fills the static mainRoot and pageRoot and the instance roots by child name,
 * so it must run before the static methods that use them. Load shows a named prefab under a root,
 * reusing an existing child or instantiating one from Resources, and manages the BackToMain button
 * for secondary pages. The static UnLoad methods hide main views, fade out open pages, or shrink
 * away tools in use.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelManager : MonoBehaviour
{

    public static Transform mainRoot;//场景的主界面
    public static Transform pageRoot;//场景的其他界面
    public Transform panel;//所有UI的根目录
    public Transform usingRoot;//序幕的根目录
    public Transform tipsRoot;
    public Transform shopRoot;
    static PanelManager instance = null;//unity自身的类型决定了不能使用泛型，main就是停一下的序幕
    [HideInInspector]
    public GameObject BackToMain;

    static GameObject obj = null;
    public static PanelManager GetInstance()
    {
        // Only the first call builds the component; the roots are found once and then kept.
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "UIPanelControl";
            instance = obj.AddComponent(typeof(PanelManager)) as PanelManager;
            instance.panel = GameObject.Find("/Canvas/Panel").transform;
            mainRoot = instance.panel.Find("Mains");
            pageRoot = instance.panel.Find("Secondary");
            instance.usingRoot = instance.panel.Find("Using");
            instance.tipsRoot = instance.panel.Find("TipsRoot");
            instance.shopRoot = instance.panel.Find("ShopRoot");
            var BACK = instance.panel.Find("BackToMain");
            instance.BackToMain = BACK == null ? null : BACK.gameObject;
        }
        // Runs on every call, not only the first.
        Resources.UnloadUnusedAssets();
        return instance;
    }
    public GameObject Load(string folderName, string name, Transform tr)//载入物品 
    {
        // Secondary pages need a BackToMain button; it is created from Resources once and shown on
        // each load.
        if (tr == pageRoot)
        {
            if (BackToMain == null)
            {
                var Back = Instantiate(Resources.Load("BackToMain")) as GameObject;
                Back.transform.SetParent(GameObject.Find("/Canvas/Panel").transform, false);
                Back.name = "BackToMain";
                BackToMain = Back;
            }
            BackToMain.SetActive(true);
        }
        else if (tr == mainRoot)
        {
            // Opening a main view first hides every other one.
            UnLoadMain();
        }
        var t = FindChild(name, tr); 
        if (t == null)
        {
            // Without a folder the prefab is loaded by its bare name; folderName "Pages" and name
            // "Desk" load "Pages/Desk".
            if (string.IsNullOrEmpty(folderName))
                t = Instantiate(Resources.Load(name)) as GameObject;
            else
                t = Instantiate(Resources.Load(folderName + "/" + name)) as GameObject;
            t.transform.SetParent(tr, false);
        }
        tr.gameObject.SetActive(true);
        t.gameObject.SetActive(true);
        // Renaming drops the "(Clone)" suffix that Instantiate adds, so FindChild finds the object
        // by name next time.
        t.name = name;
        GameSave.instance.OpenOjs();
        GameSave.instance.DeletOjs();
        Debug.Log("Save_OpenObj,delete");
        return t;
    }
    GameObject FindChild(string name, Transform tr)//判断是否有此物品
    {
        if(tr.childCount == 0)
        {
            return null;
        }
        // Only direct children are checked, and the first match wins.
        for (int i = 0; i < tr.childCount; i++)
        {
            if (tr.GetChild(i).name == name)
            {
                return tr.GetChild(i).gameObject;
            }
        }
        return null;
    }
    //清除其他场景
    public  static void UnLoadScenes()
    {
        // The VagueMain image becomes transparent at once, while the pages fade.
        var ima = pageRoot.Find("VagueMain").GetComponent<Image>();
        ima.color = new Color(ima.color.r, ima.color.g, ima.color.b, 0);
        for (int i = 0; i < pageRoot.childCount ; i++)
        {
            var p = pageRoot.GetChild(i);
            if (p.gameObject.activeInHierarchy)
            {
                // The page itself ends inactive. Its children are faded with active true, so they
                // show again the next time the page opens.
                FadeTrs(p, false);
                if(p.childCount > 0)
                {
                    for (int j = 0; j < p.childCount; j++)
                    {
                        FadeTrs(p.GetChild(j), true);
                    }
                }
            }
        }
    }
    static void FadeTrs(Transform tr,bool active)
    {
        if (tr.gameObject.activeInHierarchy)
        {
            var ima = tr.GetComponent<Image>();
            var txt = tr.GetComponent<Text>();
            ima.DOKill();
            if (ima != null)
            {
                // The original colour is restored when the fade ends, so a later reactivation
                // shows the object unfaded.
                Color rawColor = ima.color;
                ima.DOColor(Color.clear, 0.4f).OnKill(() => {
                    tr.gameObject.SetActive(active);
                    ima.color = rawColor;
                });
            }
            else if (txt != null)
            {
                txt.DOKill();
                Color rawColor = txt.color;
                txt.DOColor(Color.clear, 0.4f).OnKill(() => {
                    tr.gameObject.SetActive(active);
                    txt.color = rawColor;
                });
            }
            else
                tr.DOScaleZ(1, 0.4f).OnComplete(() => {
                    tr.gameObject.SetActive(active);
                });
            if (tr.childCount > 0)
            {
                for (int i = 0; i < tr.childCount; i++)
                {
                    // Descendants are faded too and left active.
                    FadeTrs(tr.GetChild(i), true);
                }
            }
        }
    }
    //清除道具
    public static void UnLoadUsingTools()
    {
        // Starts at 1, so the first tool child is never shrunk. Each active tool scales to zero,
        // and then both it and the whole usingRoot are hidden.
        for (int i = 1; i < instance.usingRoot.childCount; i++)
        {
            Transform tr = instance.usingRoot.GetChild(i);
            if (tr.gameObject.activeInHierarchy)
            {
                tr.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(() =>
                {
                    tr.gameObject.SetActive(false);
                    instance.usingRoot.gameObject.SetActive(false);
                });
            }
        }
    }
    public static void UnLoadMain()
    {
        // Hides every child of mainRoot.
        for (int i = 0; i < mainRoot.childCount; i++)
        {
            mainRoot.GetChild(i).gameObject.SetActive(false);
        }
    }
}
