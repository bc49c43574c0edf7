/*
 * A keypad key of an InputDoor: the static factory attaches the component with its door, input
 * string and two colours, and each click flashes the key and sends its input to the door.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 键盘上的一个按键
/// </summary>
public class ClickToInput : MonoBehaviour, IPointerClickHandler
{
    InputDoor door;
    string input;//这个键的输入
    Color normalColor;
    Color choosingColor;

    public static void AddClickToInput(InputDoor door, string input, GameObject key, Color normalColor, Color choosingColor)
    {
        ClickToInput c = key.AddComponent<ClickToInput>();
        c.door = door;
        c.input = input;
        c.normalColor = normalColor;
        c.choosingColor = choosingColor;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Image ima = GetComponent<Image>();
        // Stops a colour fade left over from an earlier click, so that fade can't overwrite the
        // choosing colour set next.
        ima.DOKill();
        ima.color = choosingColor;
        if (door.canRepeat)
            ima.DOColor(normalColor, 0.3f);//可以重复按，按完恢复
        else
            ima.raycastTarget = false;//选中后不能再按，直到清空
        door.InputAKey(input);
    }
}
