/*
 * Keeps a persistent list of purchased item keys, stored as JSON under the SaveBuy PlayerPrefs
 * key. The first instance to start becomes the singleton and loads any saved list. Save appends
 * one name and rewrites the whole JSON, and GetBuys returns the list, or an empty array when
 * nothing is stored.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveBuy : MonoBehaviour {
    public static SaveBuy instance;

    class SaveBuyData
    {
        public string[] names;
    }

    private SaveBuyData data;

    void Start()
    {
        if (instance == null)
        {
            instance = this;
            if (PlayerPrefs.GetString("SaveBuy") != string.Empty)
            {
                instance.data = JsonUtility.FromJson<SaveBuyData>(PlayerPrefs.GetString("SaveBuy"));
            }
        }
    }

    public void Save(string str)
    {
        if (str == null)
            return;
        List<string> l = new List<string>();
        if (instance.data == null)
        {
            instance.data = new SaveBuyData();
        }
        else
        {
            if (instance.data.names != null && instance.data.names.Length > 0)
            {
                l.AddRange(instance.data.names);
            }
        }
        // Duplicates aren't filtered, so saving a key twice stores it twice.
        l.Add(str);
        instance.data.names = l.ToArray();
        PlayerPrefs.SetString("SaveBuy", JsonUtility.ToJson(instance.data));
    }

    public string[] GetBuys()
    {
        if(instance.data == null || instance.data.names == null)
        {
            return new string[0];
        }
        return instance.data.names;
    }
}
