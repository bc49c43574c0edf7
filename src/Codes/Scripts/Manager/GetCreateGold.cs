/*
 * Runs a shop panel that offers rewarded video ads and a "PJ" button. The panel is built from a
 * prefab on its first open, when its button listeners are wired, and later opens reuse it. Each
 * open scales it in, refreshes its text, and uses PlayerPrefs flags and PJSwitch.switchOpen to
 * decide whether the "PJ" button and the second video button show. Closing scales it out, then
 * hides both the panel and shopRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Advertisements;

public class GetCreateGold : MonoBehaviour {
    Transform tr;
    Transform btn_videoPlayOut;
    Text countText;
    public void ShowCreateGoldPanel()
    {

        SoundsManager.PlaySound_OpenTool();
        UIDO.UpdateGoldText();
        PanelManager.GetInstance().shopRoot.gameObject.SetActive(true);
        tr = PanelManager.GetInstance().shopRoot.Find("CreateGoldPanel");
        if (tr == null)
        {
            GameObject _go = PanelManager.GetInstance().Load(string.Empty, "CreateGoldPanel", PanelManager.GetInstance().shopRoot);
            tr = _go.transform;
            countText = tr.Find("Getting/Count").GetComponent<Text>();
            // countText is only assigned here, so UpdateCountText needs the panel to have been
            // built at least once.
            countText.text = "2";
            UpdateCountText();
            tr.Find("Video").GetComponent<Button>().onClick.AddListener(() => {
                ClickWatchVedio(2);
            });
            tr.Find("Video2").GetComponent<Button>().onClick.AddListener(() => {
                ClickWatchVedio(3);
            });
            tr.Find("Video2").gameObject.SetActive(false);
            tr.Find("PJ").GetComponent<Button>().onClick.AddListener(() => {
                if (PJSwitch.switchOpen)
                {
                    // Adds 5 to "Counts" only when switchOpen is set. Setting "PJ" to 6 and
                    // destroying the button means it never shows again, which the null check
                    // further down relies on.
                    PlayerPrefs.SetInt("Counts", PlayerPrefs.GetInt("Counts") + 5);
                }
                UIDO.ToPJ();
                PlayerPrefs.SetInt("PJ", 6);
                Destroy(tr.Find("PJ").gameObject);
            });
            tr.Find("PJ").gameObject.SetActive(false);
            tr.Find("Panel/Close").GetComponent<Button>().onClick.AddListener(() => {
                CloseGoldPanel();
            });
        }
        tr.gameObject.SetActive(true);
        tr.localScale = Vector3.zero;
        tr.DOScale(1, 0.8f).SetEase(Ease.OutBack);
        UpdateExplainText();
        if (tr.Find("PJ")!=null)
        {
            Text _ad = tr.Find("PJ/Text").GetComponent<Text>();
            _ad.font = Resources.Load<Font>("AaWanWan");
            if (PJSwitch.switchOpen)
            {
                _ad.text = Language.PJToGetCoins();
            }
            else
            {
                _ad.text = Language.PJToIfYouLike();
            }
            // The button reappears on each open unless "PJ" has been set to 6.
            if (!tr.Find("PJ").gameObject.activeInHierarchy && PlayerPrefs.GetInt("PJ") != 6)
            {
                tr.Find("PJ").gameObject.SetActive(true);
            }
        }
        if (!tr.Find("Video2").gameObject.activeInHierarchy)
        {
            // Video2 shows when switchOpen is set and either no watch time is stored or more than
            // 15 minutes have passed since it. A watch 16 minutes ago qualifies; one 10 minutes
            // ago does not.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("WatchTime")) && PJSwitch.switchOpen)
            {
                tr.Find("Video2").gameObject.SetActive(true);
            }
            else if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WatchTime")))
            {
                if (System.DateTime.Now > System.Convert.ToDateTime(PlayerPrefs.GetString("WatchTime"), System.Globalization.CultureInfo.InvariantCulture).AddMinutes(15) && PJSwitch.switchOpen)
                {
                    tr.Find("Video2").gameObject.SetActive(true);
                }
            }
        }
    }
    void ClickWatchVedio(int counts)
    {
        SoundsManager.PLaySound_Bubble();
        // With no ad ready the click only plays the sound. Otherwise counts, either 2 or 3, is
        // passed on to ShowRewardedAd.
        if (!UnityAD.adReady)
        {
            return;
        }
        UnityAD.instance.ShowRewardedAd(counts);
        if (counts == 3)
        {
            tr.Find("Video2").gameObject.SetActive(false);
            // Written with the invariant culture so that the Convert.ToDateTime call in
            // ShowCreateGoldPanel parses it back the same way.
            PlayerPrefs.SetString("WatchTime", System.DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        UpdateCountText();
    }
    void CloseGoldPanel()
    {
        // Hiding waits for the 0.5-second scale-out, while the gold text updates at once.
        tr.DOScale(0, 0.5f).OnComplete(() => {
            PanelManager.GetInstance().shopRoot.gameObject.SetActive(false);
            tr.gameObject.SetActive(false);
        }).SetEase(Ease.InBack);
        UIDO.UpdateGoldText();
        Debug.Log("close");
    }
    void UpdateExplainText()
    {
        if (UnityAD.adReady)
        {
            tr.Find("Explain/Text").GetComponent<Text>().text = Language.GetEachTipsText();
        }
        else
        {
            tr.Find("Explain/Text").GetComponent<Text>().text = Language.ADNotReady();
        }
    }
    public void UpdateCountText()
    {
        if (PlayerPrefs.GetInt("WatchTimes") >= 2)
        {
            countText.text = "?";
        }
        else
        {
            countText.text = "2";
        }
    }
}
