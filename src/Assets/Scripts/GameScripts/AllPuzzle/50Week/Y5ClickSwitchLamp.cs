/*
 * Each click toggles a night overlay, and an optional hand-lamp image, with 0.3 s fades. The
 * lighting flag changes only in OnKill callbacks, which run when a fade completes or is killed by
 * the next click. Once the Y5HandLamp step is done, switching the light on destroys the switch and
 * the overlay and saves both as deleted.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Y5ClickSwitchLamp : MonoBehaviour, IPointerClickHandler
{
    public GameObject nightBG;
    public GameObject handLamp;
    private bool lighting = false;
    public void OnPointerClick(PointerEventData eventData)
    {
        if(nightBG != null)
        {
            Image ima = nightBG.GetComponent<Image>();
            Image han = null;
            if (handLamp != null)
            {
                han = handLamp.GetComponent<Image>();
                han.DOKill();
            }
            // Killing a running fade fires its OnKill, so a click during a fade first sets the
            // flag for the earlier toggle before choosing a direction.
            ima.DOKill();
            if (lighting && ima != null)
            {
                ima.gameObject.SetActive(true);
                ima.DOFade(1, .3f).OnKill(delegate ()
                {
                    lighting = false;
                });
                if (han != null)
                {
                    han.DOFade(1, .3f);
                }
            }
            else
            {
                // The overlay is deactivated only after it has faded to 0. The null check covers
                // it being destroyed first.
                ima.DOFade(0, .3f).OnKill(delegate ()
                {
                    lighting = true;
                    if (nightBG != null)
                        nightBG.SetActive(false);
                });
                if (han != null)
                {
                    han.DOFade(0, .3f);
                }
                // Unity's Destroy takes effect at the end of the frame, so the paths can still be
                // read from both transforms afterward.
                if (Steps.CheckStep("Y5HandLamp"))
                {
                    Destroy(gameObject);
                    Destroy(nightBG);
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(gameObject.transform));
                    GameSave.instance.SaveDeletePath(GameSave.GetEntirePath(nightBG.transform));
                }
            }
        }
    }
}
