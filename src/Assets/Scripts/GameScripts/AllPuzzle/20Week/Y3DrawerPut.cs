/*
 * Runs a two-part drawer through four states, saving the state as an int under Y3Drawer and
 * restoring it in Start. A click first hands out the item shown in the current open state. It then
 * reads the selected tool: the key, the FaMa item or either bone opens the matching state and
 * spends a use, and any other tool or none sets Close. UpdateState then turns on only the parts
 * for the new state, toggles the two outside drawer objects under Y3 and saves the tools.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Y3DrawerPut : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// The declared order fixes the saved ints: UpOpen_Key is 0, Close is 1, UpOpen_Bone is 2 and
    /// DownOpen is 3.
    /// </summary>
    private enum DrawerState { UpOpen_Key, Close, UpOpen_Bone, DownOpen}

    [SerializeField] private DrawerState nowState;

    public GameObject up;
    public GameObject down;
    public GameObject keyIn;
    public GameObject boneIn;
    public GameObject head;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The item of the current open state is handed out before the tool check below. Close has
        // no case, so nothing is given then.
        switch (nowState)
        {
            case DrawerState.DownOpen:
                Tools.InitTools("Y3FaMa", "Y3FaMa");
                break;
            case DrawerState.UpOpen_Bone:
                Tools.InitTools("Y3Bone", "Y3Bone");
                break;
            case DrawerState.UpOpen_Key:
                Tools.InitTools("Y3Key", "Y3Key");
                break;
        }
        if (Tools.GetUsingName() == "Y3Key")
        {
            nowState = DrawerState.UpOpen_Key;
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        }else if (Tools.GetUsingName() == "Y3FaMa")
        {
            nowState = DrawerState.DownOpen;
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        }else if (Tools.GetUsingName() == "Y3Bone" || Tools.GetUsingName() == "Y3Bone2")
        {
            nowState = DrawerState.UpOpen_Bone;
            Tools.usingTool.GetComponent<ClickOnTools>().DecreaseUseTims();
        }
        else
        {
            nowState = DrawerState.Close;
        }
        UpdateState();
        // The state is saved after every click, including when the click closes the drawer.
        PlayerPrefs.SetInt("Y3Drawer", (int)nowState);
    }

    // Start is called before the first frame update
    void Start()
    {
        // With no saved key, GetInt returns 0, so a fresh game starts in UpOpen_Key.
        nowState = (DrawerState)PlayerPrefs.GetInt("Y3Drawer");
        UpdateState();
    }

    private void UpdateState()
    {
        // Everything is cleared first, so each case only has to turn on its own parts.
        SetAllFalse();
        switch (nowState)
        {
            case DrawerState.Close:
                head.SetActive(true);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutUp").gameObject.SetActive(false);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutDown").gameObject.SetActive(false);
                break;

            case DrawerState.DownOpen:
                down.SetActive(true);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutUp").gameObject.SetActive(false);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutDown").gameObject.SetActive(true);
                break;

            case DrawerState.UpOpen_Key:
                up.SetActive(true);
                keyIn.SetActive(true);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutDown").gameObject.SetActive(false);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutUp").gameObject.SetActive(true);
                break;

            case DrawerState.UpOpen_Bone:
                up.SetActive(true);
                boneIn.SetActive(true);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutDown").gameObject.SetActive(false);
                PanelManager.mainRoot.Find("Y3/Y3DrawerOutUp").gameObject.SetActive(true);
                break;
        }
        GameSave.instance.SaveTools();
    }

    private void SetAllFalse()
    {
        up.SetActive(false);
        down.SetActive(false);
        head.SetActive(false);
        keyIn.SetActive(false);
        boneIn.SetActive(false);
    }
}
