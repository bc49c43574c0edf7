/*
 * Letter wheel of a NumKeyDoor: a click replaces the label with the next entry of its list, then
 * rotates it and has the door recompute its current key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// 点击字母键，换成集合里的下一个（最后一个之后回到第一个）
/// </summary>
public class ClickToChangeText : MonoBehaviour, IPointerClickHandler {
    NumKeyDoor door;
    List<string> texts;

    public static void AddClickToChangeText(GameObject key, NumKeyDoor door, List<string> texts)
    {
        ClickToChangeText c = key.AddComponent<ClickToChangeText>();
        c.door = door;
        c.texts = texts;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Text t = GetComponent<Text>();
        // Text not in the list gives IndexOf -1, so the first entry follows; with ["A","B","C"],
        // "C" wraps back to "A".
        t.text = texts[(texts.IndexOf(t.text) + 1) % texts.Count];
        door.RotatePanel(gameObject);
        door.UpdateNowKey();
    }
}
