/*
 * Swappable sign in a MoveToOpen puzzle: the factory attaches it with its owner and current order,
 * and a click hands its transform to the owner.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 可以交换位置的牌子
/// </summary>
public class ClickToMove : MonoBehaviour, IPointerClickHandler {
    public string order;//当前的顺序
    MoveToOpen owner;

    public static void AddClickToMove(GameObject tar, MoveToOpen owner, string order)
    {
        ClickToMove c = tar.AddComponent<ClickToMove>();
        c.owner = owner;
        c.order = order;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        owner.ClickATarget(transform);
    }
}
