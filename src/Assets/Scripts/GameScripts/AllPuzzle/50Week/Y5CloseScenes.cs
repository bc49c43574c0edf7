using UnityEngine;

public class Y5CloseScenes : MonoBehaviour
{
    public GameObject close;
    // Start is called before the first frame update
    void Start()
    {
        // Hides close and spawns "Catch" under the current panel as soon as this starts.
        close.SetActive(false);
        GameObject.Instantiate(Resources.Load<GameObject>("Catch"), PanelManager.GetInstance().panel, false);
    }
}
