/*
 * Loads Tips.xml from StreamingAssets when the component starts and fills the static tipsAll
 * dictionary that Tips reads for hint text. The file is read as a spreadsheet saved as XML. Under
 * the root it finds the worksheet whose first attribute is Sheet1, and each row in that
 * worksheet's first child supplies a language label, level, page and the hint text. Keys are built
 * with TipsInfo.total, the same concatenation Tips uses for lookups, so the cell values must match
 * the labels and numbers Tips produces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class ReadXml : MonoBehaviour {

    public static Dictionary<string, string> tipsAll;

    void Start()
    {
        // Until the coroutine finishes, the dictionary is empty and tip lookups miss.
        tipsAll = new Dictionary<string, string>();
        StartRead();
    }

    void StartRead()
    {
        StartCoroutine(OpenXML());
    }

    IEnumerator OpenXML()
    {
        string path = Application.streamingAssetsPath + "/Tips.xml";
        XmlDocument doc = new XmlDocument();
        // With no resolver, external entities or DTDs referenced by the file are not fetched.
        doc.XmlResolver = null;
        // WWW is used because on Android streamingAssetsPath lies inside the package and cannot be
        // read with file APIs.
        WWW www = new WWW(path);
        yield return www;
        Debug.Log(www.error);
        doc.LoadXml(www.text);
        XmlNodeList nodes = null;
        // If several worksheets match, the last one wins.
        foreach (XmlNode node in doc.LastChild.ChildNodes)
        {
            if (node.Attributes.Count > 0 && node.Attributes[0].Value == "Sheet1")
            {
                nodes = node.FirstChild.ChildNodes;
            }
        }
        if (nodes != null)
        {
            foreach (XmlNode node in nodes)
            {
                // Rows with fewer than four cells are skipped. Cell 0 is the language label, cells
                // 1 and 2 are level and page, and cell 3 is the text; for example, level "2" and
                // page "3" give a key starting "23".
                if (node.ChildNodes.Count < 4)
                    continue;
                TipsInfo info = new TipsInfo(node.ChildNodes[1].InnerText, node.ChildNodes[2].InnerText, node.ChildNodes[0].InnerText);
                // Duplicate keys keep the text of the first row.
                if (tipsAll.ContainsKey(info.total))
                    continue;
                tipsAll.Add(info.total, node.ChildNodes[3].InnerText);
            }
        }
        Debug.Log(tipsAll.Count);
    }

    //对Excel表的每一行每一列遍历，方式一通过XmlNodeList遍历
    //该函数：通过节点集合遍历方法对所有数据进行保存
    void GetAllNodes(XmlNodeList xmlNodes, List<XmlNode> nodes)
    {
        // Adds each node before recursing into its children, so the list ends up in document
        // order.
        foreach (XmlNode node in xmlNodes)
        {
            nodes.Add(node);
            if (node.HasChildNodes)//递归方法
            {
                GetAllNodes(node.ChildNodes, nodes);
            }
        }
    }
}

/// <summary>
/// Holds a tip's level, page and language label and joins them into the lookup key shared by
/// ReadXml and Tips.
/// </summary>
public class TipsInfo
{
    public string gameID;
    public string page;
    public string language;

    public TipsInfo(string gameID, string page, string language)
    {
        this.gameID = gameID;
        this.page = page;
        this.language = language;
    }

    /// <summary>
    /// Maps the system language to the label used in Tips.xml. All three Chinese variants share one
    /// label. Any other language leaves language null, which adds nothing to total.
    /// </summary>
    public TipsInfo(int gameID, int page, SystemLanguage language)
    {
        this.gameID = gameID.ToString();
        this.page = page.ToString();
        switch (language)
        {
            case SystemLanguage.ChineseSimplified:
                this.language = "中国";
                break;
            case SystemLanguage.ChineseTraditional:
                this.language = "中国";
                break;
            case SystemLanguage.Chinese:
                this.language = "中国";
                break;
            case SystemLanguage.English:
                this.language = "美国";
                break;
            case SystemLanguage.Japanese:
                this.language = "日本";
                break;
        }
    }

    /// <summary>
    /// Plain concatenation with no separator; for example, level 2, page 3 gives "23" followed by
    /// the language label.
    /// </summary>
    public string total
    {
        get
        {
            return this.gameID + this.page + this.language;
        }
    }
}
