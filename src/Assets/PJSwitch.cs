/*
 * On start, copies the two inspector addresses into UIDO's static fields, then waits for the end
 * of the first frame and requests a config for switchID from the remote endpoint. The static
 * switchOpen flag is set from the returned JSON and stays false if the request fails, so code
 * reading it before the reply arrives sees false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PJSwitch : MonoBehaviour {

    public string switchID;
    public static bool switchOpen = false;
    public string pjAddress;
    public string moreGameAddress;

    void Start()
    {
        UIDO.pjAddress = pjAddress;
        UIDO.moreGameAddress = moreGameAddress;
        StartCoroutine(UploadConfig());
    }

    IEnumerator UploadConfig()
    {
        yield return new WaitForEndOfFrame();
        string url = "http://config.example/getgameinfo.php?gameid=";
        WWW www = new WWW(url + switchID);
        yield return www;
        if(!string.IsNullOrEmpty(www.error))
        {
            Debug.Log(www.error);
        }
        else
        {
            cofigInfo config = cofigInfo.CreateFromJSON(www.text);
            // Both fields must equal 1. A field missing from the JSON keeps its default of 0, so a
            // partial response turns the switch off.
            if (config.state == 1 && config.comment == 1)
            {
                switchOpen = true;
            }
            else
            {
                switchOpen = false;
            }
            Debug.Log("pj switch: " + config.state + " " + config.comment);
        }
    }
    /// <summary>
    /// Shape of the config reply; JsonUtility fills the two ints by matching field names.
    /// </summary>
    public class cofigInfo
    {
        public int state;
        public int comment;
        public static cofigInfo CreateFromJSON(string jsonString)
        {
            return JsonUtility.FromJson<cofigInfo>(jsonString);
        }
    }
}
