/*
 * Drives the in-level hint button. A click first applies special gates for levels 1 and 6, then
 * unlocks the current hint page and shows it in a TipsPanel built on first use, or opens a
 * TipsShop panel when the page isn't owned and gold is short. Hint images load from the Resources
 * folder Tips{level}/T{id}, and text comes from ReadXml.tipsAll with id+1 as the page in the key.
 * activeTipsID is zero-based and keeps its value between openings.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Tips : MonoBehaviour {

    private GameObject tipsPanel;
    private GameObject panel;
    private GameObject btn_Last;
    private GameObject btn_Next;
    private GameObject btn_Close;
    private Image ima_Tips;

    private Text text_Tips;

    private Text text_TipsPage;
    private Transform tr;
    private int activeTipsID;//显示的提示ID
    private int totalPage;//总的提示页数；
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => { ClickTheTipsButton(); });
        //读取当前关卡下一共有多少个提示
        totalPage = Resources.LoadAll<Sprite>("Tips" + GameStart.level).Length;
        Resources.UnloadUnusedAssets();
        Debug.Log("Tipspage" + totalPage);
    }

    public void ClickTheTipsButton()
    {
        SoundsManager.PLaySound_Bubble();
        // Level 1 hints show the PJTips panel instead when switchOpen is true and HavePJ isn't 6.
        // Otherwise level 1 is marked as fully bought and the hint shows.
        if (GameStart.level == 1 && PlayerPrefs.GetInt("TipsG1") != 6)
        {
            if (PlayerPrefs.GetInt("HavePJ") != 6 && PJSwitch.switchOpen)
            {
                Instantiate(Resources.Load<GameObject>("PJTips"), PanelManager.GetInstance().panel, false);
                return;
            }
            else
            {
                PlayerPrefs.SetInt("TipsG1", 6);
            }
        }
        else if(GameStart.level == 6 && !Y6LevelPassManager.Finish1_4())
        {
            Instantiate(Resources.Load<GameObject>("Finish1_4"), PanelManager.GetInstance().panel, false);
            return;
        }
        if (CheckPermission(activeTipsID))
        {
            ShowTipsPanel();
        }
        UIDO.UpdateGoldText();
    }

    #region 读取图片的资源

    /// <summary>
    /// 显示TIPS的面板
    /// </summary>
    private void ShowTipsPanel()
    {
        // The panel and its listeners are built once; later calls reuse them, so listeners aren't
        // added twice.
        if (tipsPanel == null)
        {
            tipsPanel = PanelManager.GetInstance().Load(string.Empty, "TipsPanel", PanelManager.GetInstance().tipsRoot);
            btn_Last = tipsPanel.transform.Find("Last").gameObject;
            btn_Next = tipsPanel.transform.Find("Next").gameObject;
            btn_Close = tipsPanel.transform.Find("Close").gameObject;
            ima_Tips = tipsPanel.transform.Find("TipsPic").GetComponent<Image>();
            text_Tips = tipsPanel.transform.Find("TipsText").GetComponent<Text>();
            text_TipsPage = tipsPanel.transform.Find("PageText").GetComponent<Text>();
            text_Tips.font = Resources.Load<Font>("AaWanWan");
            
            btn_Last.GetComponent<Button>().onClick.AddListener(() => 
            {
                ClickLastTipsButton();
            });

            btn_Next.GetComponent<Button>().onClick.AddListener(() => 
            {
                ClickNextTipsButton();
            });

            btn_Close.GetComponent<Button>().onClick.AddListener(() => { CloseTipsPanel(); });

        }
        ShowAndHideNextLast();

        // Filled only on first display; UpdateTipsContent below sets the image and text again
        // anyway.
        if (ima_Tips.sprite == null)
            ima_Tips.sprite = Resources.Load<Sprite>("Tips" + GameStart.level + "/T" + activeTipsID);
        if(text_Tips.text == string.Empty)
        {
            string total = new TipsInfo(GameStart.level, activeTipsID + 1, Application.systemLanguage).total;
            if (ReadXml.tipsAll.ContainsKey(total))
            {
                text_Tips.text = ReadXml.tipsAll[total];
            }
            else
            {
                Debug.Log("not exist key");
            }
        }
        UpdateTipsContent();
        UIDO.UpdateGoldText();

        PanelManager.GetInstance().tipsRoot.gameObject.SetActive(true);
        // Scales from zero to 1 with an overshoot ease to pop the panel in.
        tipsPanel.transform.localScale = Vector3.zero;
        tipsPanel.transform.DOScale(1, 0.6f).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 关闭提示窗口
    /// </summary>
    private void CloseTipsPanel()
    {
        if (tipsPanel != null)
            tipsPanel.transform.DOScale(0, 0.4f).SetEase(Ease.InBack).OnComplete(() => 
            {
                PanelManager.GetInstance().tipsRoot.gameObject.SetActive(false);
            });
    }

    private void ClickNextTipsButton()
    {
        // The next page is gated like the first: ownership or 5 gold. If denied, the page stays
        // the same and CheckPermission closes the panel and opens the shop.
        if (CheckPermission(activeTipsID + 1))
        {
            activeTipsID++;
            UpdateTipsContent();
        }
        ShowAndHideNextLast();
    }

    private void ClickLastTipsButton()
    {
        // There is no lower-bound check here; this relies on the Last button being hidden at page
        // 0.
        activeTipsID--;
        UpdateTipsContent();
        ShowAndHideNextLast();
    }

    private void UpdateTipsContent()
    {
        ima_Tips.sprite = Resources.Load<Sprite>("Tips" + GameStart.level + "/T" + activeTipsID);
        string total = new TipsInfo(GameStart.level, activeTipsID + 1, Application.systemLanguage).total;
        if (ReadXml.tipsAll.ContainsKey(total))
        {
            text_Tips.text = ReadXml.tipsAll[total];
        }
        else
        {
            Debug.Log("not exist key__" + total);
        }
        // For example, activeTipsID 2 with 5 pages shows 3/5.
        text_TipsPage.text = (activeTipsID + 1) + "/" + totalPage;
    }

    /// <summary>
    /// 显示或者隐藏下一页按钮
    /// </summary>
    private void ShowAndHideNextLast()
    {
        if (activeTipsID == 0)
        {
            btn_Last.SetActive(false);
        }
        else
        {
            btn_Last.SetActive(true);
        }

        // With totalPage 0 this compares against -1, so Next stays visible.
        if (activeTipsID == totalPage - 1)
        {
            btn_Next.SetActive(false);
        }
        else
        {
            btn_Next.SetActive(true);
        }
    }

    private bool CheckPermission(int id)
    {
        // For example, level 3, page 0 gives TipsG3T0.
        string name = "TipsG" + GameStart.level + "T" + id;
        if (PlayerPrefs.GetInt(name) == 6 || PlayerPrefs.GetInt("TipsG" + GameStart.level) == 6)
        {
            return true;
        }
        // For example, 12 gold becomes 7; the page is marked owned and recorded in SaveBuy, so
        // reopening it later is free.
        if (PlayerPrefs.GetInt("Counts") >= 5)
        {
            PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") - 5);
            PlayerPrefs.SetInt(name, 6);
            SaveBuy.instance.Save(name);
            UIDO.UpdateGoldText();
            return true;
        }
        CloseTipsPanel();
        ShowBuyTipsPanel();
        return false;
    }

    private void BuyTips()
    {
        DoRotate.ShowRotate();
        // Buys the tips product for this level; PurchaseProcess hides the indicator if the store
        // isn't ready.
        PurchaseProcess.BuyLevelTips(GameStart.level);
    }

    private void ShowBuyTipsPanel()
    {
        SoundsManager.PlaySound_OpenTool();
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(true);
        tr = PanelManager.GetInstance().shopRoot.Find("TipsShop");
        // The shop panel is created once under shopRoot and found by name on later calls, so its
        // button listeners are attached only once.
        if(tr == null)
        {
            var obj = PanelManager.GetInstance().Load(string.Empty, "TipsShop", PanelManager.GetInstance().shopRoot);
            tr = obj.transform;
            tr.Find("Panel/BuyLevelTips").GetComponent<Button>().onClick.AddListener(() => { BuyTips(); });
            tr.Find("Panel/BuyAllTips").GetComponent<Button>().onClick.AddListener(() => { PurchaseProcess.BuyAllTips(); });
        }
        tr.gameObject.SetActive(true);
        tr.localScale = Vector3.zero;
        tr.DOScale(1, 0.8f).SetEase(Ease.OutBack);
    }
    #endregion
}
