/*
 * A click while showGo is hidden fades its image and child text in over 0.4 s. After 2 s it fades
 * them out, and the object is deactivated in OnKill. Clicks while it is showing are ignored.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Y6PersonSpeak : MonoBehaviour, IPointerClickHandler
{
    public GameObject showGo;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!showGo.activeInHierarchy)
        {
            ShowGo();
        }
    }

    void ShowGo()
    {
        showGo.SetActive(true);
        Image ima = showGo.GetComponent<Image>();
        ima.color = new Color(ima.color.r, ima.color.g, ima.color.b, 0);
        ima.DOFade(1, 0.4f);
        Text text = showGo.GetComponentInChildren<Text>();
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
        text.DOFade(1, 0.4f);
        StartCoroutine(HideGo(ima, text));
    }

    IEnumerator HideGo(Image i, Text t)
    {
        // Measured from the click: fully shown at 0.4 s, fade-out starts at 2 s and it is gone at
        // about 2.4 s.
        yield return new WaitForSeconds(2);
        i.DOFade(0, 0.4f).OnKill(() =>
        {
            showGo.SetActive(false);
        });
        t.DOFade(0, 0.4f);
    }
}
