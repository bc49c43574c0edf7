/*
 * Handles a click on a tool item. The click toggles Tools.usingTool between this item and null,
 * and the item's tag decides what follows. "CanOpen" and "Evidence" items open an enlarged view
 * under usingRoot when selected, and "CanOpen" items with a combineName share one combined prefab.
 * Any other tag only plays a sound. Finally every tool's color is reset and the selected one is
 * shown white.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class ClickOnTools : MonoBehaviour,IPointerClickHandler {
    public string combineName =string.Empty;
    /// <summary>
    /// Set on the item that loaded the combined prefab, which lets that item reopen it while the
    /// prefab is present.
    /// </summary>
    bool _combineMain=false;
    /// <summary>
    /// Hidden from the Inspector but read by GameSave when it saves tools.
    /// </summary>
    [HideInInspector]
    public int useTimes = 1;

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking the selected item again deselects it; clicking another item selects this one
        // instead.
        Tools.usingTool = Tools.usingTool == transform ? null : transform;
        if (tag == "CanOpen")
        {
            PanelManager.UnLoadUsingTools();
            // The loop starts at index 1, so tweens on child 0 of usingRoot are left running.
            for (int t = 1; t < PanelManager.GetInstance().usingRoot.childCount; t++)
            {
                PanelManager.GetInstance().usingRoot.GetChild(t).DOKill();
            }
            // _p is true when usingRoot has no child named combineName.
            bool _p = PanelManager.GetInstance().usingRoot.Find(combineName) == null;
            // Enters when the item has no combine partner or the combined prefab is absent.
            // Otherwise only the item flagged _combineMain reloads the prefab, and other partners
            // load nothing.
            if (combineName == string.Empty || _p)
            {
                if (Tools.usingTool == transform)
                {
                    if (combineName != string.Empty && _p)
                    {
                        _combineMain = true;
                        GameObject _go = PanelManager.GetInstance().Load("UsingThings", combineName, PanelManager.GetInstance().usingRoot);
                        Transform _b = PanelManager.GetInstance().usingRoot.Find("BG/OpeningTool");
                        _b.localScale = Vector3.zero;
                        _b.DOKill();
                        _go.transform.localScale = Vector3.zero;
                        _b.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack).OnComplete(() => {
                            // After the opening-tool background finishes scaling in, the child of
                            // the combined prefab named after this item is activated.
                            _go.transform.Find(name).gameObject.SetActive(true);
                        });
                        _go.transform.DOKill();
                        _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                    }
                    else if (Resources.Load("UsingThings/" + name) == null)
                    {
                        GameObject _go = PanelManager.GetInstance().Load("UsingThings", "Papers", PanelManager.GetInstance().usingRoot);
                        _go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + name);
                        _go.transform.localScale = Vector3.zero;
                        _go.transform.DOKill();
                        _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                    }
                    else
                    {
                        GameObject _go = PanelManager.GetInstance().Load("UsingThings", name, PanelManager.GetInstance().usingRoot);
                        _go.transform.localScale = Vector3.zero;
                        _go.transform.DOKill();
                        _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                    }
                    PanelManager.GetInstance().usingRoot.gameObject.SetActive(true);
                }
                else
                {
                    PanelManager.UnLoadUsingTools();
                }
                SoundsManager.PlaySound_OpenTool();
            }
            else if (_combineMain)
            {
                PanelManager.UnLoadUsingTools();
                if (Tools.usingTool == transform)
                {
                    GameObject _go = PanelManager.GetInstance().Load("UsingThings", combineName, PanelManager.GetInstance().usingRoot);
                    Transform _b = PanelManager.GetInstance().usingRoot.Find("BG/OpeningTool");
                    _b.localScale = Vector3.zero;
                    _b.DOKill();
                    _b.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                    PanelManager.GetInstance().usingRoot.gameObject.SetActive(true);
                    _go.transform.localScale = Vector3.zero;
                    _go.transform.DOKill();
                    _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                }
            }
        }
        else if (tag == "Evidence")
        {
            PanelManager.UnLoadUsingTools();
            for (int t = 1; t < PanelManager.GetInstance().usingRoot.childCount; t++)
            {
                PanelManager.GetInstance().usingRoot.GetChild(t).DOKill();
            }
            if (Tools.usingTool == transform)
            {
                if (Resources.Load("UsingThings/" + name) == null)
                {
                    GameObject _go = PanelManager.GetInstance().Load("UsingThings", "Papers", PanelManager.GetInstance().usingRoot);
                    _go.GetComponent<Image>().sprite = Resources.Load<Sprite>("Tools/" + name);
                    _go.transform.localScale = Vector3.zero;
                    _go.transform.DOKill();
                    _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                }
                else
                {
                    GameObject _go = PanelManager.GetInstance().Load("UsingThings", name, PanelManager.GetInstance().usingRoot);
                    _go.transform.localScale = Vector3.zero;
                    _go.transform.DOKill();
                    _go.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.OutBack);
                }
                PanelManager.GetInstance().usingRoot.gameObject.SetActive(true);
            }
            else
            {
                PanelManager.UnLoadUsingTools();
            }
        }
        else
        {
            // Tags other than "CanOpen" and "Evidence" only toggle selection and play the use
            // sound.
            SoundsManager.PlaySound_UseTool();
        }

        // CleanToolsColor runs first, then only the selected item is made white; a deselected item
        // gets unUsingColor.
        Tools.CleanToolsColor();
        if (Tools.usingTool == transform)
        {
            transform.GetComponent<Image>().color = Color.white;
        }
        else
        {
            transform.GetComponent<Image>().color = Tools.unUsingColor;
        }
    }
    
    public void DecreaseUseTims()
    {
        // useTimes starts at 1, so unless SetUseTimes gave more, one call destroys the item; if it
        // was set to 3, the third call does.
        useTimes--;
        if (useTimes < 1)
        {
            Destroy(gameObject);
        }
    }

    public void SetUseTimes(int times)
    {
        useTimes = times;
    }
}
