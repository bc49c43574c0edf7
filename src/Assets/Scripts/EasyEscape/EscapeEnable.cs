/*
 * When its object is enabled, marks a level as escaped. It plays the congratulation sound, returns
 * to the main view and reveals the scene's DoorOpen node. It also bounces the Escape/Texts panel
 * into place and wires its Back and Next buttons.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EscapeEnable : MonoBehaviour
{
    public string sceneName = string.Empty;

    static UnityEngine.Events.UnityAction dd;

    private void OnEnable()
    {

        SoundsManager.PlaySound_Congratulation();

        //回到主界面
        gameObject.AddComponent<UIDO>().BackToMain();
        PanelManager.GetInstance().BackToMain.SetActive(false);

        if (PanelManager.mainRoot.Find(sceneName + "/DoorOpen") != null)
            PanelManager.mainRoot.Find(sceneName + "/DoorOpen").gameObject.SetActive(true);

        PanelManager.mainRoot.Find(sceneName + "/Escape/Texts").DOMoveY(0, 1).SetEase(Ease.OutBounce);

        // The listener is added on every enable, and the Back handler uses the UIDO this object
        // received above.
        PanelManager.mainRoot.Find(sceneName + "/Escape/Texts/Back").GetComponent<Button>().onClick.AddListener(() => {
            
            GetComponent<UIDO>().BackToMenu();
        });


        Transform next = PanelManager.mainRoot.Find(sceneName+"/Escape/Texts/Next");
        if (next != null)
            next.gameObject.AddComponent<UIDO>().GetComponent<Button>().onClick.AddListener(() =>
            {
            // Next moves to the following level and reloads scene index 1.
            GameStart.level++;
            SceneManager.LoadScene(1);

        });

        // Uses the level before any Next click, so level 2 writes key "LevelOpen3".
        PlayerPrefs.SetInt("LevelOpen" + (GameStart.level + 1), 6);
    }
}
