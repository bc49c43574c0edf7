/*
 * Makes a UI Image or Text fade out and then either destroy itself or deactivate. A click triggers
 * this, or with DisappearByMyself it happens as soon as the object is enabled. A click can also
 * require a selected tool, play a sound, add a step and open or destroy nodes under
 * PanelManager.mainRoot. Awake stores the starting colour and OnEnable puts it back, so an object
 * that was only deactivated is fully visible when shown again. The click flag is never cleared, so
 * only the first accepted click does anything.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 创建一个panel覆盖整个屏幕
/// 添加此脚本，设置想要消失的时间
/// 在想要消失的时候调用 Destroy（xxx.Gameobject）
/// </summary>
public class DisappearSeconds : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// When set, clicks are ignored unless Tools.GetUsingName() returns this name.
    /// </summary>
    public string UsingName = string.Empty;
    public float SecondsToDisappear = 1;//消失时长
    public bool DisappearByMyself = false;//正在自动消失
    public float DisappearMyselfTime = 3;//自动消失的时长
    /// <summary>
    /// When true, Start loops a 1-second fade towards alpha fadeNums for the life of the object.
    /// </summary>
    public bool FadeOrNot = false;
    public float fadeNums = .8f;
    public AudioClip ac;
    /// <summary>
    /// When true, ac plays on enable; when false, it plays on click.
    /// </summary>
    public bool acPlayOnEnable = true;
    public bool IsText=false;//是否是文字节点
    /// <summary>
    /// Chooses between Destroy and SetActive(false) once the fade ends.
    /// </summary>
    public bool IsDestory = true;

    public string stepAdd;
    public string sceneName;
    public string openPath;
    public string closePath;

    Color normalColor;//按钮初始颜色
    bool click = false;
    private void Awake()
    {
        if (!IsText)
            normalColor = GetComponent<Image>().color;
        else
            normalColor = GetComponent<Text>().color;
    }
    // Use this for initialization
    void Start()
    {
        if (FadeOrNot)
        {
            if (!IsText)
                GetComponent<Image>().DOFade(fadeNums, 1).SetLoops(-1);//渐变
            else
                GetComponent<Text>().DOFade(fadeNums, 1).SetLoops(-1);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (click)
            return;
        if (!string.IsNullOrEmpty(UsingName))
        {
            if (Tools.GetUsingName() != UsingName)
                return;
        }
        if (!acPlayOnEnable)
            SoundsManager.PlayAClicp(ac);
        // With DisappearByMyself the fade already started in OnEnable, so a click only runs the
        // step and path actions below.
        if (!DisappearByMyself)
        {
            if (IsDestory)
            {
                if (!IsText)
                    GetComponent<Image>().DOFade(0, SecondsToDisappear).OnComplete(() =>
                    {
                        // Destroy is skipped if the object was deactivated while fading.
                        if (gameObject.activeInHierarchy)
                            Destroy(gameObject);
                    });
                else
                    GetComponent<Text>().DOFade(0, SecondsToDisappear).OnComplete(() =>
                    {
                        if (gameObject.activeInHierarchy)
                            Destroy(gameObject);
                    });
            }
            else
            {
                if (!IsText)
                    GetComponent<Image>().DOFade(0, SecondsToDisappear).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                else
                    GetComponent<Text>().DOFade(0, SecondsToDisappear).OnComplete(() =>
                   {
                       gameObject.SetActive(false);
                   });
            }
        }
        if (!string.IsNullOrEmpty(stepAdd))
        {
            Steps.AddStep(stepAdd);
        }
        // Both paths are relative to sceneName under PanelManager.mainRoot; sceneName "A" with
        // openPath "B/C" looks up "A/B/C".
        if (!string.IsNullOrEmpty(sceneName))
        {
            if (!string.IsNullOrEmpty(openPath))
                PanelManager.mainRoot.Find(sceneName+"/"+openPath).gameObject.SetActive(true);
            if (!string.IsNullOrEmpty(closePath))
                Destroy(PanelManager.mainRoot.Find(sceneName + "/" + closePath).gameObject);
        }
        // Set only after a click passes the tool check, so a click with the wrong tool can be
        // retried.
        click = true;
    }

    private void OnEnable()
    {
        if (!IsText)
            GetComponent<Image>().color = normalColor;
        else
            GetComponent<Text>().color = normalColor;
        // The colour was reset just above, so the automatic fade always starts from the stored
        // colour.
        if (DisappearByMyself)
        {
            if (IsDestory)
            {
                if (!IsText)
                    GetComponent<Image>().DOFade(0, DisappearMyselfTime).OnComplete(() =>
                    {
                        if (gameObject.activeInHierarchy)
                            Destroy(gameObject);
                    });
                else
                    GetComponent<Text>().DOFade(0, DisappearMyselfTime).OnComplete(() =>
                    {
                        if (gameObject.activeInHierarchy)
                            Destroy(gameObject);
                    });
            }
            else
            {
                if (!IsText)
                    GetComponent<Image>().DOFade(0, DisappearMyselfTime).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
                else
                    GetComponent<Text>().DOFade(0, DisappearMyselfTime).OnComplete(() =>
                    {
                        gameObject.SetActive(false);
                    });
            }
        }
        if (ac != null && acPlayOnEnable)
            SoundsManager.PlayAClicp(ac);
    }
}
