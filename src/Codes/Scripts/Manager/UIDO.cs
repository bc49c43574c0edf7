/*
 * Button actions used by the scenes: refreshing the gold label from the saved "Counts", opening
 * the rating page, leaving a close-up and returning to the level menu in scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 界面上的按钮操作
/// </summary>
public class UIDO : MonoBehaviour
{
    public static string pjAddress;//评价地址
    public static string moreGameAddress;//更多游戏地址

    //更新金币数
    public static void UpdateGoldText()
    {
        // Looks up by full path from the scene root, so where that path doesn't exist, as in the
        // menu scene, the null check skips the update.
        GameObject count = GameObject.Find("/Canvas/Panel/Gold/Count");
        if (count != null)
            count.GetComponent<Text>().text = PlayerPrefs.GetInt("Counts").ToString();
    }

    //去评价
    public static void ToPJ()
    {
        Application.OpenURL(pjAddress);
        PlayerPrefs.SetInt("HavePJ", 6);
    }

    //从特写回到主场景
    public void BackToMain()
    {
        PanelManager.UnLoadScenes();
        if (PanelManager.GetInstance().BackToMain != null)
            PanelManager.GetInstance().BackToMain.SetActive(false);
        SoundsManager.PlaySound_Back();
    }

    //回到选关界面
    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }
}
