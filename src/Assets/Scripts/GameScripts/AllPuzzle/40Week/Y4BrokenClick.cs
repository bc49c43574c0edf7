/*
 * Opens a dialogue on click, depending on the selected tool and usingNameRight.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Y4BrokenClick : MonoBehaviour, IPointerClickHandler
{
    public string usingName;

    public List<string> diaIndexs;
    public List<int> orders;

    /// <summary>
    /// When false, the dialogue plays for any selected tool other than usingName, or none. When
    /// true, it plays only while usingName is selected.
    /// </summary>
    public bool usingNameRight;

    public void OnPointerClick(PointerEventData eventData)
    {
        ClickWithOutUsingRight();
    }

    private void ClickWithOutUsingRight()
    {
        if ((!usingNameRight && Tools.GetUsingName() != usingName) || (usingNameRight && Tools.GetUsingName()==usingName))
        {
            GameObject g = GameObject.Instantiate(Resources.Load<GameObject>("Em"), PanelManager.GetInstance().panel, false);
            g.AddComponent<ClickToShowDialogue>().autoStart = true;
            // The spawned object is given itself as close, and takes its dialogue keys and order
            // from the inspector lists.
            g.GetComponent<ClickToShowDialogue>().close = g;
            g.GetComponent<ClickToShowDialogue>().dialogueIndexes = diaIndexs;
            g.GetComponent<ClickToShowDialogue>().order = orders;
        }
    }
}
