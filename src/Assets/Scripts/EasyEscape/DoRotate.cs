/*
 * Spins child 0 of a loading panel and loops its colour from white to clear each second. Static
 * ShowRotate reuses or instantiates the "Rotating" panel under Canvas/Panel, and HideRotate
 * deactivates it. Update hides the panel automatically 50 seconds after it was shown.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DoRotate : MonoBehaviour
{
    Transform tr;

    Tweener c;
    private void OnEnable()
    {
        tr = transform.GetChild(0);
        tr.GetComponent<Image>().color = Color.white;

        c = tr.GetComponent<Image>().DOColor(Color.clear, 1).SetLoops(-1);
    }

    /// <summary>
    /// These are static, so every instance shares them; if the panel is shown at 10 s, it hides
    /// once Time.time passes 60 s.
    /// </summary>
    static float endTime;//结束计数
    static bool showing;//正在展示
    void Update()
    {
        // Rotates at 50 degrees per second of game time.
        tr.rotation = Quaternion.Euler(new Vector3(0, 0, Time.time * 50));
        if (showing && Time.time - endTime > 50)
        {
            HideRotate();
        }
    }
    public static void ShowRotate()
    {
        Transform found = GameObject.Find("Canvas/Panel").transform.Find("Rotating");
        GameObject panel = found == null ? null : found.gameObject;
        if (panel == null)
            panel = Instantiate(Resources.Load<GameObject>("Rotating"), GameObject.Find("Canvas/Panel").transform, false);
        panel.gameObject.SetActive(true);
        panel.name = "Rotating";

        showing = true;
        endTime = Time.time;
    }
    public static void HideRotate()
    {
        GameObject panel = GameObject.Find("Canvas/Panel/Rotating");
        if (panel == null)
            return;
        panel.gameObject.SetActive(false);

        showing = false;
    }
    private void OnDisable()
    {
        // Kills the looping colour tween so the one started by the next OnEnable does not stack on
        // it.
        c.Kill();
    }
}
