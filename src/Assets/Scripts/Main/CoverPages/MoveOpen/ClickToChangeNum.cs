/*
 * Digit wheel of a NumKeyDoor: a click steps the label's number, rotates it and has the door
 * recompute its current key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 点击数字键，数字加一（9之后回到0）
/// </summary>
public class ClickToChangeNum : MonoBehaviour, IPointerClickHandler {
    NumKeyDoor door;

    public static void AddClickToChangeNum(GameObject key, NumKeyDoor door)
    {
        key.AddComponent<ClickToChangeNum>().door = door;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Text t = GetComponent<Text>();
        int num;
        // Text that isn't a number parses as 0 and becomes "1"; "9" wraps to "0".
        int.TryParse(t.text, out num);
        t.text = ((num + 1) % 10).ToString();
        door.RotatePanel(gameObject);
        door.UpdateNowKey();
    }
}
