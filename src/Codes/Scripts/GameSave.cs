/*
 * Keeps one level's progress in a DataForSave and mirrors it to PlayerPrefs as JSON under "Y" plus
 * GameStart.level, with collected evidences under a separate "Evidences" key. Awake loads both
 * into the shared instance. Start then replays finished steps, rebuilds saved tools, reopens saved
 * objects and destroys deleted ones in the panel. Each Save method copies the stored array into a
 * list, appends the value only if missing, writes the array back and rewrites the JSON, so saving
 * the same value twice changes nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameSave : MonoBehaviour {
    public static GameSave instance;
    public DataForSave df =new DataForSave();
    private void Awake()
    {
        instance = this;
        // An empty string means this level has no save, so df keeps its blank defaults with every
        // array null.
        string _s = PlayerPrefs.GetString("Y" + GameStart.level.ToString());
        if (_s != string.Empty)
        {
            instance.df = JsonUtility.FromJson<DataForSave>(_s);
        }
        string _evidences = PlayerPrefs.GetString("Evidences");
        if (_evidences != string.Empty)
        {
            // The "Evidences" key holds a full DataForSave, but only its evidences field is taken.
            // It replaces whatever the level save held, and since the key has no level in it,
            // evidences are shared by all levels.
            instance.df.evidences = JsonUtility.FromJson<DataForSave>(_evidences).evidences;
        }
    }

    private void Start()
    {
        PanelManager.GetInstance();
        AddSteps();
        InitTools();
        // OpenOjs runs before DeletOjs and skips any path listed in deletePath, so an object that
        // was both opened and deleted is not reactivated before being destroyed.
        OpenOjs();
        DeletOjs();
    }
    public void SaveEvidences(string name)
    {
        List<string> _evidences = new List<string>();
        if (instance.df.evidences != null && instance.df.evidences.Length > 0)
        {
            foreach (string p in instance.df.evidences)
            {
                _evidences.Add(p);
            }
        }
        if (!_evidences.Contains(name))
        {
            _evidences.Add(name);
        }
        instance.df.evidences =_evidences.ToArray();
        SaveEvidencesToJson();
    }
    private void AddSteps()
    {
        if (instance.df.finishSteps != null && instance.df.finishSteps.Length > 0)
        {
            foreach (string _s in instance.df.finishSteps)
            {
                Steps.AddStep(_s);
                Debug.Log(_s);
            }
        }
    }
    private void InitTools()
    {
        if (instance.df.toolsHaving != null && instance.df.toolsHaving.Length > 0)
        {
            // toolsHaving, toolsTags, toolsTimes and toolsCombineName are parallel arrays read at
            // the same index tt. DelaySaveTools fills all four in one pass, so they share a
            // length.
            for (int tt = 0; tt < instance.df.toolsHaving.Length; tt++)
            {
                // A tool whose name is already under ToolRoot is not created again.
                if (Tools.ToolRoot.Find(instance.df.toolsHaving[tt]) == null)
                {
                    Tools.InitTools(instance.df.toolsHaving[tt], instance.df.toolsHaving[tt], instance.df.toolsTags[tt], instance.df.toolsTimes[tt],instance.df.toolsCombineName[tt]);
                }
            }
        }
    }
    public void OpenOjs()
    {
        if (instance.df.openPath != null && instance.df.openPath.Length > 0)
        {
            List<string> _s = new List<string>();
            if (instance.df.deletePath != null)
            for(int i=0;i< instance.df.deletePath.Length; i++)
            {
                _s.Add(instance.df.deletePath[i]);
            }
            foreach (string path in instance.df.openPath)
            {
                if (_s.Contains(path))
                {
                    continue;
                }
                Transform _a = PanelManager.GetInstance().panel.Find(path);
                if (_a != null)
                {
                    _a.gameObject.SetActive(true);
                    Image _i = _a.GetComponent<Image>();
                    if (_i != null)
                    {
                        // Reopened objects get a white Image color; objects without an Image are
                        // only activated.
                        _i.color = Color.white;
                    }
                }
            }
        }
    }
    public void DeletOjs()
    {
        if (instance.df.deletePath!=null&& instance.df.deletePath.Length > 0)
        {
            for(int i = 0; i < instance.df.deletePath.Length; i++)
            {
                Transform _a = PanelManager.GetInstance().panel.Find(instance.df.deletePath[i]);
                if (_a!=null)
                {
                    Destroy(_a.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Searches depth first. It checks the direct children, then each child's own children, then
    /// recurses into that child before moving to the next sibling. It returns null when nothing
    /// matches.
    /// </summary>
    Transform FindByName(string name,Transform parent)
    {
        Debug.Log(parent.name);
        Transform _tr = null;
        if (parent.childCount > 0)
        {
            _tr = parent.Find(name);
            if (_tr != null)
            {
                return _tr;
            }
            for(int i = 0; i < parent.childCount; i++)
            {
                Transform _a = parent.GetChild(i);
                _tr = _a.Find(name);
                if (_tr != null)
                {
                    return _tr;
                }
                else
                {
                    _tr = FindByName(name, _a);
                    if (_tr != null)
                    {
                        return _tr;
                    }
                }
            }
        }
        return _tr;
    }
    public void SaveStep(string strs)
    {
        List<string> _steps = new List<string>();
        if (instance.df.finishSteps != null && instance.df.finishSteps.Length>0)
        {
            foreach (string _s in instance.df.finishSteps)
            {
                _steps.Add(_s);
            }
        }
        if (!_steps.Contains(strs))
        {
            _steps.Add(strs);
        }
        instance.df.finishSteps = _steps.ToArray();
        SaveDataToJson();
    }
    public void SaveTools()
    {
        StartCoroutine(DelaySaveTools());
    }
    IEnumerator DelaySaveTools()
    {
        // WaitForSeconds resumes in a later frame, after objects passed to Destroy this frame have
        // left ToolRoot, so the snapshot matches the tools that remain.
        yield return new WaitForSeconds(0.1f);
        List<string> _tools = new List<string>();
        List<string> _toolsGot = new List<string>();
        List<string> _tags = new List<string>();
        List<int> _times = new List<int>();
        List<string> _combine = new List<string>();
        // toolsGot only grows and keeps every tool name ever held, while toolsHaving is rebuilt
        // from the current ToolRoot children.
        if (instance.df.toolsGot!=null)
        {
            _toolsGot.AddRange(instance.df.toolsGot);
        }
        foreach (Transform _tr in Tools.ToolRoot)
        {
            _tools.Add(_tr.name);
            if (!_toolsGot.Contains(_tr.name))
            {
                _toolsGot.Add(_tr.name);
            }
            // Only the tags "CanOpen" and "Evidence" are stored; any other tag is saved as an
            // empty string.
            if (_tr.tag == "CanOpen" || _tr.tag == "Evidence")
            {
                _tags.Add(_tr.tag);
            }
            else
            {
                _tags.Add(string.Empty);
            }
            // Every ToolRoot child needs a ClickOnTools component; its useTimes and combineName
            // are stored at the same index as its name.
            _times.Add(_tr.GetComponent<ClickOnTools>().useTimes);
            _combine.Add(_tr.GetComponent<ClickOnTools>().combineName);
        }
        instance.df.toolsGot = _toolsGot.ToArray();
        instance.df.toolsHaving = _tools.ToArray();
        instance.df.toolsTags = _tags.ToArray();
        instance.df.toolsTimes = _times.ToArray();
        instance.df.toolsCombineName = _combine.ToArray();
        SaveDataToJson();
    }
    public void SaveDeletePath(string path)
    {
        List<string> _paths = new List<string>();
        if (instance.df.deletePath != null)
        {
            foreach (string p in instance.df.deletePath)
            {
                _paths.Add(p);
            }
        }
        if (!_paths.Contains(path))
        {
            _paths.Add(path);
        }
        instance.df.deletePath = _paths.ToArray();
        SaveDataToJson();
    }
    public void SaveOpenPath(string path)
    {
        List<string> _paths = new List<string>();
        if (instance.df.openPath != null)
        {
            foreach (string p in instance.df.openPath)
            {
                _paths.Add(p);
            }
        }
        if (!_paths.Contains(path))
        {
            _paths.Add(path);
        }
        instance.df.openPath = _paths.ToArray();
        SaveDataToJson();
    }
    void SaveDataToJson()
    {
        PlayerPrefs.SetString("Y" + GameStart.level.ToString(), JsonUtility.ToJson(instance.df));
    }
    void SaveEvidencesToJson()
    {
        // Writes the whole df under "Evidences", though Awake reads back only its evidences field.
        PlayerPrefs.SetString("Evidences", JsonUtility.ToJson(instance.df));
    }
    public void DeletData(int l)
    {
        // Blanking the key makes Awake treat level l as having no save. Level 4 also resets the
        // "Y4Cat" int to 0, and Steps.ClearSteps runs for every level.
        PlayerPrefs.SetString("Y" + l, string.Empty);
        if (l == 4)
        {
            PlayerPrefs.SetInt("Y4Cat",0);
        }
        Steps.ClearSteps();
    }
    /// <summary>
    /// Builds a slash-separated path by prepending parent names until it reaches a parent named
    /// "Panel" or the root. For C under B under A under Panel it returns "A/B/C", the form OpenOjs
    /// and DeletOjs pass to panel.Find.
    /// </summary>
    public static string GetEntirePath(Transform _tr,string _s = "")
    {
        // The first call passes no _s, so the path starts from the transform's own name; recursive
        // calls pass the partly built path.
        if (_s == string.Empty)
        {
            _s = _tr.name;
        }
        if (_tr.parent != null && _tr.parent.name != "Panel")
        {
            _s = _s.Insert(0, _tr.parent.name + "/");
            _s=GetEntirePath(_tr.parent, _s);
        }
        return _s;
    }
}
public class DataForSave
{
    public static DataForSave instance;
    public string[] finishSteps;
    public string[] toolsHaving;
    public string[] toolsCombineName;
    public string[] toolsTags;
    public string[] toolsGot;
    public int[] toolsTimes;
    public string[] deletePath;
    public string[] openPath;
    public string[] evidences;
}
