/*
 * Scales tr up from zero over 0.4 s on start. The first click shrinks it with an InBack ease and
 * destroys this object, and the closing flag ignores any later clicks.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Y6ClickClose : MonoBehaviour, IPointerClickHandler
{
    private bool closing;
    public Transform tr;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!closing)
        {
            Close();
        }
    }

    private void Start()
    {
        tr.localScale = Vector3.zero;
        tr.DOScale(1, .4f);
    }

    void Close()
    {
        closing = true;
        // The opening tween is killed first, so closing can start from any scale. Destroy runs in
        // OnKill, which fires when the shrink ends.
        tr.DOKill();
        tr.DOScale(0, 0.4f).SetEase(Ease.InBack).OnKill(delegate ()
        {
            Destroy(gameObject);
        });
    }
}
