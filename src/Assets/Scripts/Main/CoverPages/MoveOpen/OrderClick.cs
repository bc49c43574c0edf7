/*
 * Makes a list of images clickable one after another. Start turns off raycasts on all of them,
 * gives each an OrderClick_2 that reports clicks back to NextOpen, and then enables only the
 * first, so imas must not be empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
public class OrderClick : MonoBehaviour {

    public List<Image> imas;
    public bool destory;
    public bool lastSpecial = false;
	// Use this for initialization
	void Start () {
        for (int i = 0; i < imas.Count; i++)
        {
            imas[i].raycastTarget = false;
            imas[i].gameObject.AddComponent<OrderClick_2>().Sets(this);
        }
        imas[0].raycastTarget = true;
	}
    public void NextOpen(Transform tr)
    {
        for (int i = 0; i < imas.Count - 1; i++)
        {
            // Clicking imas[0] enables imas[1]; the last image enables nothing.
            if(tr.GetComponent<Image>() == imas[i])
            {
                imas[i + 1].raycastTarget = true;
            }
        }
        if (destory)
        {
            // The clicked image is destroyed, except the last one when lastSpecial is set.
            if (tr.GetComponent<Image>() != imas[imas.Count - 1] || !lastSpecial)
                Destroy(tr.gameObject);
        }
    }
}
public class OrderClick_2: MonoBehaviour,IPointerClickHandler
{
    OrderClick father = null;
    public void OnPointerClick(PointerEventData eventData)
    {
        father.NextOpen(transform);
    }
    public void Sets(OrderClick father)
    {
        this.father = father;
    }
}
