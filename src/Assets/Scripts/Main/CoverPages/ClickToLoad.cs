/*
 * Click handler that plays the load sound and has PanelManager load folderName/loadName, either
 * into the main root to replace the main scene or into the page root as a close-up over the
 * blurred main view.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// 点击载入界面：切换主场景或者打开特写
/// </summary>
public class ClickToLoad : MonoBehaviour, IPointerClickHandler
{
    public string folderName;//资源文件夹
    public string loadName;//载入的界面名
    public bool changeMain;//是否切换主场景，否则打开特写

    public void OnPointerClick(PointerEventData eventData)
    {
        LoadScene();
    }

    public void LoadScene()
    {
        SoundsManager.PlaySound_LoadPanel();
        if (changeMain)
        {
            PanelManager.GetInstance().Load(folderName, loadName, PanelManager.mainRoot);
            return;
        }
        //特写背后显示模糊的主界面
        Image vague = PanelManager.pageRoot.Find("VagueMain").GetComponent<Image>();
        // Kills any fade still running on the blur, so it fades in fresh to full alpha over 0.4 s.
        vague.DOKill();
        vague.gameObject.SetActive(true);
        vague.DOFade(1, 0.4f);
        PanelManager.GetInstance().Load(folderName, loadName, PanelManager.pageRoot);
    }
}
