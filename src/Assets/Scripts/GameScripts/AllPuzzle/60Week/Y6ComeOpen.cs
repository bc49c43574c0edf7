/*
 * On click, shows open once Steps.CheckStep passes for Y6NoteBookOpen and Y6FlowerBlack. After
 * that, opened makes clicks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Y6ComeOpen : MonoBehaviour,IPointerClickHandler
{
    bool opened;
    public GameObject open;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!opened)
        {
            if (Steps.CheckStep(new List<string>() { "Y6NoteBookOpen", "Y6FlowerBlack" }))
            {
                open.SetActive(true);
                opened = true;
            }
        }
    }
}
